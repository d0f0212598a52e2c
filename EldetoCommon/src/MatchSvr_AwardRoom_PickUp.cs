/*
 * Builds the two award pick-up requests and decodes the server's reply.
 * MatchSvr_AwardRoom_PickUp_bag adds contact details (phone, name, address) stored in fixed-size
 * UTF-8 buffers, while MatchSvr_AwardRoom_PickUp carries only one extra int; both send the user
 * ID, award ID and game ID first. MatchSvr_AwardRoom_PickUp_Resp reads back the user and award
 * IDs, a one-byte result code and two fixed 32-byte gift-card strings.
 */
using System;
using Eldeto.Common;

namespace Eldeto.Common {
    [Serializable]
    public class MatchSvr_AwardRoom_PickUp_bag : BasePacker {
        public const int _SIZE = 4 + 8 + 4 + 16 + 32 + 256; // 320

        public uint dwUserID;
        public long awardID;
        public int gameID;

        protected override void packMsgBody() {
            packField(dwUserID);
            packField(awardID);
            packField(gameID);
            // The buffers follow the three numbers in phone, name, address order; their sizes of
            // 16, 32 and 256 bytes make up the rest of _SIZE.
            packField(phoneNum);
            packField(name);
            packField(address);
        }

        private byte[] phoneNum = new byte[16]; // 手机号
        private byte[] name = new byte[32]; // 姓名
        private byte[] address = new byte[256]; // 详细地址

        public MatchSvr_AwardRoom_PickUp_bag(uint userId, long awardId, int gameId,
                string phoneNum, string name, string address) {
            dwUserID = userId;
            awardID = awardId;
            gameID = gameId;

                    // The setters below encode into the preallocated buffers, so the arrays must
                    // already exist at this point, which the field initializers ensure.
                    PhoneNum = phoneNum;
                    Name = name;
                    Address = address;
        }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}, {4}, {5}, {6}",
                base.ToString(), dwUserID, awardID, gameID, PhoneNum, Name, Address);
        }

                public string PhoneNum {
                    get { return Utils.Utf8BytesToUtf8String(phoneNum); }
                    // The encode limit is one less than the buffer, 15 bytes here. Copying starts
                    // at index 0 and leaves later bytes as they were, which are zero on a new
                    // object.
                    set { Utils.Utf8StringToUtf8Bytes(value, phoneNum.Length - 1).CopyTo(phoneNum, 0); }
                }
                public string Name {
                    get { return Utils.Utf8BytesToUtf8String(name); }
                    set { Utils.Utf8StringToUtf8Bytes(value, name.Length - 1).CopyTo(name, 0); }
                }
                public string Address {
                    get { return Utils.Utf8BytesToUtf8String(address); }
                    set { Utils.Utf8StringToUtf8Bytes(value, address.Length - 1).CopyTo(address, 0); }
                }
    }

    [Serializable]
    public class MatchSvr_AwardRoom_PickUp : BasePacker {
        public const int _SIZE = 20;

        public uint dwUserID;
        public long awardID;
        public int gameID;
        public int param1;

        public MatchSvr_AwardRoom_PickUp(uint userId, long awardId, int gameId, int param1) {
            dwUserID = userId;
            awardID = awardId;
            gameID = gameId;
            this.param1 = param1;
        }

        protected override void packMsgBody() {
            packField(dwUserID);
            packField(awardID);
            packField(gameID);
            // Sent as a 4-byte int after gameID, giving 4 + 8 + 4 + 4 = 20 bytes.
            packField(param1);
        }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}, {4}",
                base.ToString(), dwUserID, awardID, gameID, param1);
        }
    }

    [Serializable]
    public class MatchSvr_AwardRoom_PickUp_Resp : BasePacker {

        public enum eResult {
            /// <summary>
            /// Codes start at 1. A result byte of 0 or above 6 casts to an unnamed value, which
            /// Result and ToString show as the bare number.
            /// </summary>
            eAwardRoom_NotExit = 1,                             //!< 不存在
            eAwardRoom_HasPicked,                               //!< 已领取
            eAwardRoom_Expired,                                 //!< 已过期
            eAwardRoom_TypeError,                               //!< 奖品类型错误
            eAwardRoom_TimeOut,                                 //!< 领取超时
            eAwardRoom_StockOut,                                //!< 库存不足
        };

        public const int _SIZE = 4 + 8 + 1 + 32 + 32; // 77

        public uint dwUserID;
        public long id;
        public byte result; // eResult

        protected override void unpackMsgBody() {
            unpackField(out dwUserID);
            unpackField(out id);
            unpackField(out result);
            // The card number and password are read after result, 32 bytes each, completing 4 + 8
            // + 1 + 32 + 32 = 77 bytes.
            unpackField(strCardNum);
            unpackField(strPassword);
        }

        public eResult Result {
            get { return (eResult)result; }
        }
        public string CardNum { // 礼品卡
            get { return Utils.Utf8BytesToUtf8String(strCardNum); }
        }
        public string Password { // 礼品卡
            get { return Utils.Utf8BytesToUtf8String(strPassword); }
        }

        public override string ToString() {
            return string.Format("{0}: {1}, {2}, {3}({4}), {5}, {6}",
                base.ToString(), dwUserID, id, result, Result, CardNum, Password);
        }

        private byte[] strCardNum = new byte[32];
        private byte[] strPassword = new byte[32];
    }
}
