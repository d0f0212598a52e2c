/*
 * Decodes a list of picture entries. MatchSvr_List_Picpass reads a user ID and a picture type,
 * then the inherited flag and bNum, then the raw MPicPassUnit records in buff. Each MPicPassUnit
 * holds two ints, a 2-byte length and a picture name read into a 510-byte buffer.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    [Serializable]
    public class MPicPassUnit : BasePacker, ISelfSize {
        public const int _SIZE = 4 + 4 + 2 + 510; //520;

        public int p1; // CN 名次 EN 名次 Idx
        public int p2;
        public ushort picLen;
        public string PicName {
            get { return Utils.Utf8BytesToUtf8String(picName); }
        }
        protected override void unpackMsgBody() {
            unpackField(out p1);
            unpackField(out p2);
            unpackField(out picLen);
            unpackField(picName);
        }
        public int GetSize() {
            // Uses picLen rather than the 510-byte buffer size, so a 30-byte name gives 4 + 4 + 2
            // + 30 = 40 bytes instead of 520.
            return 4 + 4 + 2 + picLen;
        }
        public override string ToString() {
            return string.Format("{0}: p1={1}, p2={2}, [{3}]{4}",
                base.ToString(), p1, p2, picLen, PicName);
        }

        private byte[] picName = new byte[510];
    }

    [Serializable]
    public class MatchSvr_List_Picpass : HeadBodyTail<MPicPassUnit> {
        public const int _SIZE = 1024;

        public enum EM_PIC_TYPE {
            /// <summary>
            /// The values are implicit: 0, 1 and 2. PicType casts iPicType directly, so any other
            /// int becomes an unnamed value.
            /// </summary>
            NextRound_Failed, // 晋级失败
            EndRound_Rank, // 赛季名次
            MatchSubEntry_Rank, // 子赛名次
        };

        public uint dwUserID;
        public int iPicType; // EM_PIC_TYPE

        public EM_PIC_TYPE PicType {
            get { return (EM_PIC_TYPE)iPicType; }
        }

        protected override void unpackMsgBody() {
            unpackField(out dwUserID);
            unpackField(out iPicType);
            unpackField(out flag);
            unpackField(out bNum);
            unpackField(buff);
        }
        public override string ToString() {
            return string.Format("{0}: userId={1}, type={2}({3})", base.ToString(), dwUserID, iPicType, PicType);
        }
    }
}
