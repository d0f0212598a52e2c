/*
 * Builds a top-level match list request: user id, game id, version and a 64-byte UTF-8 channel id,
 * packed in that order for 4+2+2+64 = 72 bytes.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 请求顶层比赛列表 MATCH_MSG_MATCHENTRYTOP_REQ
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchEntryTopReq : BasePacker
    {
        public const int _SIZE = 4 + 2 + 2 + 64; // 72

        public uint dwUserID;       // 用户ID
        public ushort wGameID;      // 游戏ID
        public ushort wVersion;     // 版本号

        private byte[] strTGID = new byte[64];   // 渠道ID

        public string TGID
        {
            get { return Utils.Utf8BytesToUtf8String(strTGID); }
            // Copies the encoded bytes over the start of the buffer; an encoding over 64 bytes
            // makes CopyTo throw.
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strTGID, 0); }
        }

        public MatchSvr_MatchEntryTopReq(uint userId, ushort gameId, ushort version, string tgId)
        {
            dwUserID = userId;
            wGameID = gameId;
            wVersion = version;

            TGID = tgId;
        }

        /// <summary>
        /// Game id is written before version, the reverse of the status query's order.
        /// </summary>
        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(wGameID);
            packField(wVersion);

            packField(strTGID);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, gameId={2}, version={3}, tgId={4}",
                base.ToString(), dwUserID, wGameID, wVersion, TGID);
        }
    }
}
