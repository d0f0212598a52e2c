/*
 * Decodes a second award-room record layout: a 22-byte head (id, award type, award id, count, two
 * pickup options, status, expiry) followed by the raw bytes of three length-prefixed UTF-8
 * strings. AwardRoom_Unit2 reads the head and then the inherited buff. Its Name, Desc, UrlPic and
 * GetSize all go through the inherited UnitData, whose strings AwardRoom_Unit2Data parses in name,
 * description, picture order. Unlike AwardRoom_Unit, each length prefix here takes two bytes.
 */
using System;
using Eldeto.Common;

    namespace Eldeto.Common {
        [Serializable]
    public class AwardRoom_Unit2Data : ISelfSize {
        public int GetSize() {
            // Each string has a 2-byte prefix; for example, lengths 4, 6 and 20 give 2 + 4 + 2 + 6
            // + 2 + 20 = 36.
            return 2 + nameLen + 2 + descLen + 2 + picLen;
        }
        public string Name {
            get { return Utils.Utf8BytesToUtf8String(sName); }
        }
        public string Desc {
            get { return Utils.Utf8BytesToUtf8String(sDesc); }
        }
        public string UrlPic {
            get { return Utils.Utf8BytesToUtf8String(sPic); }
        }

        public AwardRoom_Unit2Data(byte[] data, int dataLen) {
            int pos = 0;
            // The three reads share pos and must keep this order, since each string starts where
            // the previous one ends.
            BasePacker.UnpackLenAndData(data, ref pos, ref nameLen, ref sName);
            BasePacker.UnpackLenAndData(data, ref pos, ref descLen, ref sDesc);
            BasePacker.UnpackLenAndData(data, ref pos, ref picLen, ref sPic);
        }
        public override string ToString() {
            return string.Format("{0}: [{1}]{2}, [{3}]{4}, [{5}]{6}", base.ToString(), nameLen, Name, descLen, Desc,
                picLen, UrlPic);
        }

        private ushort nameLen;
        private byte[] sName;

        private ushort descLen;
        private byte[] sDesc;

        private ushort picLen;
        private byte[] sPic;
    } // AwardRoom_Unit2Data


    [Serializable]
    public class AwardRoom_Unit2 : VarUnitDataContainer<AwardRoom_Unit2Data>, ISelfSize {
        /// <summary>
        /// 22 + 768 = 790 bytes.
        /// </summary>
        public const int _SIZE = HEAD_SIZE + 256 * 3;

        /// <summary>
        /// Counts id 8, aType 1, aID 2, aNum 4, pickupval1 1, pickupval2 1, status 1 and
        /// expiredTime 4, in the same order that unpackMsgBody reads them.
        /// </summary>
        private const int HEAD_SIZE = 8 + 1 + 2 + 4 + 1 + 1 + 1 + 4;

        public long id;
        public byte aType; // GameUnitType
        public ushort aID;
        public int aNum;
        public byte pickupval1;
        public byte pickupval2; // 优先领取活动的方式, 2选1
        public byte status;
        public int expiredTime;
        public override int GetSize() {
            // Reports the bytes actually used, for example 22 + 36 = 58 for the string lengths in
            // the example above.
            return HEAD_SIZE + UnitData.GetSize();
        }
        protected override void unpackMsgBody() {
            unpackField(out id);
            unpackField(out aType);
            unpackField(out aID);
            unpackField(out aNum);
            unpackField(out pickupval1);
            unpackField(out pickupval2);
            unpackField(out status);
            unpackField(out expiredTime);

            unpackField(buff);
        }
        public eGameUnitType GameUnitType {
            get { return (eGameUnitType)aType; }
        }
        public string Name {
            get { return UnitData.Name; }
        }
        public string Desc {
            get { return UnitData.Desc; }
        }
        public string UrlPic {
            get { return UnitData.UrlPic; }
        }
        public override string ToString() {
            return string.Format("{0}: id={1}, award={2}({3})/{4}/{5}, pickup={6}/{7}, status={8}, expiredTime={9}, {10}",
                base.ToString(), id, aType, GameUnitType, aID, aNum, pickupval1, pickupval2, 
                status, expiredTime, UnitData);
        }
    }
}
