/*
 * Decodes one award-room record: a fixed 20-byte head (id, award type, award id, count, status,
 * expiry) followed by a 258-byte blob holding two length-prefixed UTF-8 strings. AwardRoom_Unit
 * reads the head and copies the blob in unpackMsgBody. The name and description are parsed from
 * that blob by AwardRoom_UnitData only on first access through UnitData, and the parsed result is
 * cached. GetSize adds the parsed string lengths to the fixed head, so it reports the bytes the
 * record actually uses rather than the 278-byte maximum.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    [Serializable]
    class AwardRoom_UnitData : BasePacker, ISelfSize {

        /// <summary>
        /// Each length is a single byte, so one string holds at most 255 bytes, and GetSize counts
        /// one prefix byte per string.
        /// </summary>
        private byte nameLen;
        private byte[] sName;

        private byte descLen;
        private byte[] sDesc;

        public AwardRoom_UnitData(byte[] data, int dataLen) {
            int pos = 0;
            // Both calls share pos, so the description is read from wherever the name call leaves
            // it; swapping the two calls would misread the blob.
            UnpackLenAndData(data, ref pos, ref nameLen, ref sName);
            UnpackLenAndData(data, ref pos, ref descLen, ref sDesc);
        }

        public string AwardName {
            get { return Utils.Utf8BytesToUtf8String(sName); }
        }
        public string AwardDesc {
            get { return Utils.Utf8BytesToUtf8String(sDesc); }
        }

        public int GetSize() {
            // Example: a 5-byte name and a 10-byte description give 1 + 5 + 1 + 10 = 17.
            return 1 + nameLen + 1 + descLen;
        }

        public override string ToString() {
            return string.Format("{0}: [{1}]{2}, [{3}]{4}", base.ToString(),
                nameLen, AwardName, descLen, AwardDesc);
        }
    }

    [Serializable]
    public class AwardRoom_Unit : BasePacker, ISelfSize {
        /// <summary>
        /// Equals SIZE_FIXED (20) plus MAX_SIZE_DATA (258).
        /// </summary>
        public const int _SIZE = 278;

        private const int SIZE_FIXED = 8 + 1 + 2 + 4 + 1 + 4;
        private const int MAX_SIZE_DATA = 256 + 2; // 2Byte UINT8限制字符串的大小<256

        public long id;
        public byte aType; // GameUnitType
        public ushort aID;
        public int aNum;
        public byte status;
        public int expiredTime;

        private byte[] data = new byte[MAX_SIZE_DATA];
        private AwardRoom_UnitData mUnitData;

        public override string ToString() {
            return string.Format("{0}: id={1}, aType={2}({3}), aID={4}, aNum={5}, status={6}, expiredTime={7}s, AwardName={8}, AwardDesc={9}",
                base.ToString(), id, aType, GameUnitType, aID, aNum, status, expiredTime, AwardName, AwardDesc);
        }

        protected override void unpackMsgBody() {
            unpackField(out id);
            unpackField(out aType);
            unpackField(out aID);
            unpackField(out aNum);
            unpackField(out status);
            unpackField(out expiredTime);
            unpackField(data);
        }

        private AwardRoom_UnitData UnitData {
            get {
                // Parsed once from data, so read this only after unpackMsgBody has filled data;
                // the cached result is never rebuilt.
                if (mUnitData == null) {
                    mUnitData = new AwardRoom_UnitData(data, MAX_SIZE_DATA);
                }
                return mUnitData;
            }
        }
        public eGameUnitType GameUnitType {
            get { return (eGameUnitType)aType; }
        }
        public string AwardName {
            get { return UnitData.AwardName; }
        }
        public string AwardDesc {
            get { return UnitData.AwardDesc; }
        }

        public int GetSize() {
            return SIZE_FIXED + UnitData.GetSize();
        }
    }
}
