/*
 * Builds the profile change request. The user ID and sex go in as numbers, the names go into fixed
 * UTF-8 arrays, and both passwords are encoded by CSecurity.GameLoginPwdEncode before they are
 * copied in. This class defines packing only.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 修改资料 WP_MSG_ID_MODIFY_INFO: 密码为空时不修改
    /// </summary>
    [Serializable]
    public class WPServer_Modify_Info : BasePacker
    {
        /// <summary>
        /// Sums to 169 bytes, in the order packMsgBody writes them.
        /// </summary>
        public const int _SIZE = 4 + 1 + 49 + 49 + 33 + 33;
        public uint dwUserID;
        public byte bySex;
        private byte[] strLoginName = new byte[49];
        private byte[] strNickName = new byte[49];
        private byte[] strPassword = new byte[33];
        private byte[] strPasswordOld = new byte[33];

        public WPServer_Modify_Info(uint uid, byte sex, string loginName, string nickName, string password, string oldPassword)
        {
            dwUserID = uid;
            bySex = sex;
            Utils.Utf8StringToUtf8Bytes(loginName).CopyTo(strLoginName, 0);
            Utils.Utf8StringToUtf8Bytes(nickName).CopyTo(strNickName, 0);
            // A null or empty password skips the encoder, and an empty string is copied instead.
            Utils.Utf8StringToUtf8Bytes(string.IsNullOrEmpty(password) ? "" : CSecurity.GameLoginPwdEncode(password)).CopyTo(strPassword, 0);
            // The old password follows the same rule.
            Utils.Utf8StringToUtf8Bytes(string.IsNullOrEmpty(oldPassword) ? "" : CSecurity.GameLoginPwdEncode(oldPassword)).CopyTo(strPasswordOld, 0);
        }

        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(bySex);
            packField(strLoginName);
            packField(strNickName);
            packField(strPassword);
            packField(strPasswordOld);
        }
    }
}
