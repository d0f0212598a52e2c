/*
 * Decodes a 14-byte cut-return message of user ID, entry ID, entry type, rank and rank total, read
 * in that order.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    [Serializable]
    public class MatchSvr_Match_CutReturn : BasePacker {
        public const int _SIZE = 4 + 4 + 2 + 2 + 2; // 14

        public uint userID;
        public uint entryID;
        public ushort entryType;
        public ushort rank;
        public ushort rankTotal;

        protected override void unpackMsgBody() {
            unpackField(out userID);
            unpackField(out entryID);
            unpackField(out entryType);
            unpackField(out rank);
            unpackField(out rankTotal);
        }
        public emMatchType MatchType {
            // Only the low byte of entryType picks the match type, so the high byte is dropped;
            // for example, 0x0103 casts to 3.
            get { return (emMatchType)((byte)entryType); }
        }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}({4}), {5}, {6}",
                base.ToString(), userID, entryID, entryType, MatchType, rank, rankTotal);
        }
    }

}
