/*
 * Builds two password messages. The first is an 8-byte change request of user ID and one int.
 * WPServer_ChangePSW sends the user ID followed by the login name, the new password and the old
 * password, each in a fixed UTF-8 buffer.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    /// <summary>
    /// 修改密码之后直接退到登录界面，重新登录
    /// </summary>
    [Serializable]
    public class WPServer_PSWChange_Req : BasePacker {
        public const int _SIZE = 4 + 4; // 8

        public int iUserID;
        public int iUserData;

        protected override void packMsgBody() {
            packField(iUserID);
            packField(iUserData);
        }

        public WPServer_PSWChange_Req(int userId, int userData) {
            iUserID = userId;
            iUserData = userData;
        }
    }

    [Serializable]
    public class WPServer_ChangePSW : BasePacker {
        public const int _SIZE = 12;

        public uint dwUserID;

        protected override void packMsgBody() {
            packField(dwUserID);
            packField(strLoginName);
            packField(strPassword);
            packField(strPasswordOld);
        }

        public string Name {
            // These properties only have setters. The text is encoded without a limit and copied
            // from index 0, so a value longer than the 49-byte buffer makes CopyTo throw.
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strLoginName, 0); }
        }
        public string PswNew {
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strPassword, 0); }
        }
        public string PswOld {
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strPasswordOld, 0); }
        }

        /// <summary>
        /// The sizes are 48, 32 and 32 plus one extra byte each. Bytes past the copied text keep
        /// their earlier value, zero on a new object, since the setters never clear the buffer.
        /// </summary>
        private byte[] strLoginName = new byte[48 + 1];
        private byte[] strPassword = new byte[32 + 1];
        private byte[] strPasswordOld = new byte[32 + 1];

        public WPServer_ChangePSW(uint userId, string name, string pswNew, string pswOld) {
            dwUserID = userId;
            Name = name;
            PswNew = pswNew;
            PswOld = pswOld;
        }
    }
}
