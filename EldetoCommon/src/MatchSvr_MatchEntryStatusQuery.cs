/*
 * Builds a match status query: user id, match id, version, game id and a 64-byte UTF-8 channel id,
 * packed in that order for 4+4+2+2+64 = 76 bytes. The constructor sets every field and encodes the
 * channel string into the fixed buffer through TGID.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 比赛状态查询 MATCH_MSG_MATCHENTRYSTATS_QUERY
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchEntryStatusQuery : BasePacker
    {
        public const int _SIZE = 4 + 4 + 2 + 2 + 64; // 76

        public uint dwUserID;       // 用户ID
        public uint entryID;        // 比赛ID
        public ushort wVersion;     // 版本号
        public ushort wGameID;      // 游戏ID

        /// <summary>
        /// Fixed at 64 bytes so the packed size stays constant; in a new instance, a shorter string
        /// leaves the remaining bytes zero.
        /// </summary>
        private byte[] strTGID = new byte[64];   // 渠道ID

        public string TGID
        {
            get { return Utils.Utf8BytesToUtf8String(strTGID); }
            // CopyTo throws if the encoded string is longer than 64 bytes.
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strTGID, 0); }
        }

        public MatchSvr_MatchEntryStatusQuery(uint userId, uint entryId, ushort versionCode, ushort gameId, string tgId)
        {
            dwUserID = userId;
            entryID = entryId;
            wVersion = versionCode;
            wGameID = gameId;

            TGID = tgId;
        }

        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(entryID);
            packField(wVersion);
            packField(wGameID);

            packField(strTGID);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, entryId={2}, versionCode={3}, gameId={4}, tgId={5}",
                base.ToString(), dwUserID, entryID, wVersion, wGameID, TGID);
        }
    }
}
