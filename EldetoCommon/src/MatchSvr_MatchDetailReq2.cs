/*
 * Builds a match-detail request carrying user id, match id and version; packMsgBody writes them in
 * that order, 4+4+2 = 10 bytes, matching _SIZE.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 比赛详情请求(带版本号) MATCH_MSG_MATCHENTRY_DETAIL_REQ2
    /// </summary>
    [Serializable]
    public class MatchSvr_MatchDetailReq2 : BasePacker
    {
        public MatchSvr_MatchDetailReq2(uint userId, uint entryId, ushort version)
        {
            this.dwUserID = userId;
            this.entryID = entryId;
            this.wVersion = version;
        }

        /// <summary>
        /// The call order is the wire layout; reordering these calls changes what the receiver
        /// reads.
        /// </summary>
        protected override void packMsgBody()
        {
            this.packField(this.dwUserID);
            this.packField(this.entryID);
            this.packField(this.wVersion);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, entryId={2}, version={3}",
                base.ToString(), this.dwUserID, this.entryID, this.wVersion);
        }

        public uint dwUserID;       //玩家id
        public uint entryID;        //比赛id
        public ushort wVersion;     //版本号

        /// <summary>
        /// Must equal the packed body length: two uints plus one ushort.
        /// </summary>
        public const int _SIZE = 10;
    }//MatchSvr_MatchDetailReq2
}
