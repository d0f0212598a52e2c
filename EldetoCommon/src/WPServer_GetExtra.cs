/*
 * Builds the extra-info request and decodes its reply. WP_WPServer_GetExtraInfo packs a 2-byte
 * game ID, the user ID and two ints, 14 bytes in all. WP_WPServer_RespExtraInfo reads the user ID,
 * an 8-byte honour value and four ints, 28 bytes in all. HonourAll and HonourChanged simply return
 * i64Honour and iUserData0.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common
{
    /// <summary>
    /// 消息头更改
    /// </summary>
    [Serializable]
    public class WP_WPServer_GetExtraInfo : BasePacker
    {
        public const int _SIZE = 2 + 4 + 4 + 4; // 14

        public ushort wGameID;
        public uint userID;
        public int iUserData0;
        public int iUserData1;

        public WP_WPServer_GetExtraInfo(ushort gameId, uint userId, int userData0, int userData1)
        {
            wGameID = gameId;
            userID = userId;
            iUserData0 = userData0;
            iUserData1 = userData1;
        }
        protected override void packMsgBody()
        {
            // The game ID goes first here, before the user ID; in the reply, the user ID leads.
            packField(wGameID);
            packField(userID);
            packField(iUserData0);
            packField(iUserData1);
        }
         
        public override string ToString()
        {
            return string.Format("{0}: {1}, {2}, {3}, {4}",
                base.ToString(), wGameID, userID, iUserData0, iUserData1);
        }
    }

    [Serializable]
    public class WP_WPServer_RespExtraInfo : BasePacker
    {
        public const int _SIZE = 4 + 8 + 4+4+4+4; // 28

        public uint userID;
        public long i64Honour; // 通过RankGive给的当前荣耀值）
        public int iUserData0; // 改变的荣耀值
        public int iUserData1;
        public int iUserData2;
        public int iUserData3;

        protected override void unpackMsgBody()
        {
            unpackField(out userID);
            unpackField(out i64Honour);
            unpackField(out iUserData0);
            unpackField(out iUserData1);
            unpackField(out iUserData2);
            unpackField(out iUserData3);
        }
        /// <summary>
        /// iUserData1 to iUserData3 are read but have no named accessor; they appear only in
        /// ToString.
        /// </summary>
        public long HonourAll {
            get { return i64Honour; }
        }
        public int HonourChanged {
            get { return iUserData0; }
        }
        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}, {4}, {5}, {6}",
                base.ToString(), userID, i64Honour, iUserData0, iUserData1, iUserData2, iUserData3);
        }
    }
}
