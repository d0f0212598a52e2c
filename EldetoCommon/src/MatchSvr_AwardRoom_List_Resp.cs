/*
 * Decodes the award-room list reply: a user ID, then the inherited flag and bNum fields, then the
 * raw bytes of AwardRoom_Unit records in buff. The order of these four reads fixes the wire
 * layout.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    [Serializable]
    public class MatchSvr_AwardRoom_List_Resp : HeadBodyTail<AwardRoom_Unit> {
        public const int _SIZE = 1024; // 预留1024字节

        public uint dwUserID;

        protected override void unpackMsgBody() {
            unpackField(out dwUserID);
            unpackField(out flag);
            unpackField(out bNum);
            unpackField(buff);
        }
        public override string ToString() {
            return string.Format("{0}: userId={1}", base.ToString(), dwUserID);
        }
    }

}
