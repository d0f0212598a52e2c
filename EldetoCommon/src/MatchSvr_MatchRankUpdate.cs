/*
 * Decodes a 20-byte rank update: the own and target user IDs, the target's rank and the rank total
 * as 4-byte values, then the current and total relive counts as 2-byte values. Fields are read in
 * declaration order, which must match the sender's layout.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    [Serializable]
    public class MatchSvr_MatchRankUpdate : BasePacker {
        public const int _SIZE = 4 + 4 + 4 + 4 + 2 + 2; // 20

        public uint dwSelfUserID;
        public uint dwTargetUserID;
        public uint dwTargetRank;
        public uint rankTotal;
        public ushort curRelive;
        public ushort reliveTotal;

        protected override void unpackMsgBody() {
            unpackField(out dwSelfUserID);
            unpackField(out dwTargetUserID);
            unpackField(out dwTargetRank);
            unpackField(out rankTotal);
            unpackField(out curRelive);
            unpackField(out reliveTotal);
        }
        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}, {4}, {5}, {6}",
                base.ToString(), dwSelfUserID, dwTargetUserID, dwTargetRank, rankTotal,
                curRelive, reliveTotal);
        }
    }
}
