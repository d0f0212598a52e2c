/*
 * Builds the 16-byte mail request of four ints and decodes the MailNode list reply.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    /// <summary>
    /// 注意和SYWPServer_Mail 区分开
    /// </summary>
    [Serializable]
    public class WPServer_Mail_Req : BasePacker {
        public const int _SIZE = 16; // 16

        public int iUserID;
        public int iGameID;
        public int iCurIndex;
        public int iUserData;

        protected override void packMsgBody() {
            packField(iUserID);
            packField(iGameID);
            packField(iCurIndex);
            packField(iUserData);
        }

        public WPServer_Mail_Req(int userID, int gameID, int curIndex, int userData) {
            iUserID = userID;
            iGameID = gameID;
            iCurIndex = curIndex;
            iUserData = userData;
        }
    }

    [Serializable]
    public class WPServer_Mail_Resp : HeadBodyTail<MailNode> {
        public const int _SIZE = 1024;

        /// <summary>
        /// Read only so that buff starts after it; nothing exposes this field.
        /// </summary>
        int iUserID;

        protected override void unpackMsgBody() {
            // Here flag and bNum come before the user ID, unlike the other list replies, where the
            // user ID is read first; the raw MailNode bytes follow.
            unpackField(out flag);
            unpackField(out bNum);
            unpackField(out iUserID);
            unpackField(buff);
        }
    }
}
