/*
 * Decodes the sub-match entry list reply: a user ID, then the inherited flag and bNum, then the
 * raw MatchEntry records in buff, read in that order.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    [Serializable]
    public class MatchSvr_MatchEntrySubListResp : HeadBodyTail<MatchEntry> {
        public const int _SIZE = 1024;

        public uint wdUserID;

        protected override void unpackMsgBody() {
            unpackField(out wdUserID);
            unpackField(out flag);
            unpackField(out bNum);
            unpackField(buff);
        }
        public override string ToString() {
            return string.Format("{0}: userId={1}", base.ToString(), wdUserID);
        }
    }
}
