/*
 * Builds the 78-byte request for a match's sub-entries: user ID, 2-byte game ID, parent ID,
 * version code and a 64-byte UTF-8 tag buffer, packed in that order.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common
{
    [Serializable]
    public class MatchSvr_MatchEntrySubReq : BasePacker
    {
        public const int _SIZE = 4 + 2 + 4 + 4 + 64; // 78

        public uint wdUserID;
        public ushort wGameID;
        public uint wParentID;
        public int iVersionCode;

        public string TGID
        {
            get { return Utils.Utf8BytesToUtf8String(strTGID); }
            // No length limit is passed. If the encoded text exceeds 64 bytes, CopyTo throws, and
            // bytes past the copied text keep their earlier value.
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(strTGID, 0); }
        }
        protected override void packMsgBody()
        {
            packField(wdUserID);
            packField(wGameID);
            packField(wParentID);
            packField(iVersionCode);

            packField(strTGID);
        }

        private byte[] strTGID = new byte[64];

        /// <summary>
        /// versionCode defaults to 2 when the caller omits it, and the tag is encoded last, after
        /// the numeric fields are set.
        /// </summary>
        public MatchSvr_MatchEntrySubReq(uint userId, ushort gameId, uint parentId, string tgId, int versionCode = 2)
        {
            wdUserID = userId;
            wGameID = gameId;
            wParentID = parentId;
            iVersionCode = versionCode;

            TGID = tgId;
        }

        public override string ToString() {
            return string.Format("{0}: userId={1}, gameId={2}, parentId={3}, versionCode={4}, tgId={5}", 
                base.ToString(), wdUserID, wGameID, wParentID, iVersionCode, TGID);
        }
    }
}
