/*
 * Decodes the user record that arrives after login. It reads the fixed-width fields in declaration
 * order and exposes the 33-byte nickname as a string.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 登录后的用户数据 WP_MSG_ID_USERDATA: serverID 非0时表示还在该游戏服务器中(断线重回)
    /// </summary>
    [Serializable]
    public class WPServer_Login_UserData : BasePacker
    {
        /// <summary>
        /// 4+4+4 for the three IDs, 1+1+1 for logo, type and sex, 16 for the serial bytes, 2 for
        /// wSort and 33 for the nickname, giving 66.
        /// </summary>
        public const int _SIZE = 66;
        public uint _userID;
        public uint userID;
        public uint serverID;
        public byte userLogo;
        public byte bType;
        public byte bSex;
        public byte[] bySerialNumberJY = new byte[16];
        public ushort wSort;
        private byte[] strNickName = new byte[33];

        public string NickName { get { return Utils.Utf8BytesToUtf8String(strNickName); } }

        protected override void unpackMsgBody()
        {
            // The two user ID fields are separate values on the wire; both are kept, and ToString
            // prints both.
            unpackField(out _userID);
            unpackField(out userID);
            unpackField(out serverID);
            unpackField(out userLogo);
            unpackField(out bType);
            unpackField(out bSex);
            unpackField(bySerialNumberJY);
            unpackField(out wSort);
            unpackField(strNickName);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}/{2}, server={3}, {4}", base.ToString(), _userID, userID, serverID, NickName);
        }
    }
}
