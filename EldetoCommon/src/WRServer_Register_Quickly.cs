/*
 * Builds the quick registration request. The constructor copies six strings as UTF-8 into fixed
 * arrays and turns the sex flag into 1 or 0. packMsgBody writes the fields in declaration order,
 * and ToString shows only the login name and nickname.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 注册服务器: 用指定的账号快速注册
    /// </summary>
    [Serializable]
    public class WRServer_Register_Quickly : BasePacker
    {
        /// <summary>
        /// Adds up to 179 bytes.
        /// </summary>
        public const int _SIZE = 50 + 33 + 33 + 33 + 1 + 20 + 9;
        private byte[] strTGID = new byte[50];
        private byte[] strLoginName = new byte[33];
        private byte[] strNickName = new byte[33];
        private byte[] strPassword = new byte[33];
        public byte bSex;
        private byte[] strIDNumber = new byte[20];
        private byte[] strRealName = new byte[9];

        public WRServer_Register_Quickly(string tgid, string loginName, string nickName, string password, bool sex, string idNumber, string realName)
        {
            Utils.Utf8StringToUtf8Bytes(tgid).CopyTo(strTGID, 0);
            Utils.Utf8StringToUtf8Bytes(loginName).CopyTo(strLoginName, 0);
            Utils.Utf8StringToUtf8Bytes(nickName).CopyTo(strNickName, 0);
            // Unlike WPServer_Login and WPServer_Modify_Info, this copies the password as given,
            // without GameLoginPwdEncode.
            Utils.Utf8StringToUtf8Bytes(password).CopyTo(strPassword, 0);
            bSex = (byte)(sex ? 1 : 0);
            Utils.Utf8StringToUtf8Bytes(idNumber).CopyTo(strIDNumber, 0);
            // Only the real name gets a length limit: 8 for the 9-byte array.
            Utils.Utf8StringToUtf8Bytes(realName, strRealName.Length - 1).CopyTo(strRealName, 0);
        }

        protected override void packMsgBody()
        {
            packField(strTGID);
            packField(strLoginName);
            packField(strNickName);
            packField(strPassword);
            packField(bSex);
            packField(strIDNumber);
            packField(strRealName);
        }

        public override string ToString()
        {
            // The password, ID number and real name are left out of the text.
            return string.Format("{0}: {1}, {2}", base.ToString(), Utils.Utf8BytesToUtf8String(strLoginName), Utils.Utf8BytesToUtf8String(strNickName));
        }
    }
}
