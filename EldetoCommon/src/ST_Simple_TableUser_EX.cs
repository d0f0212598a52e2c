/*
 * Decodes one table user from the shared cursor in the order of unpackMsgBody. The fields add up
 * to _SIZE: 4+1+1+1 bytes, five 4-byte values, one 8-byte value and the 49-byte name give 84.
 * HeadIndex and IsVip are not read here.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 桌上的玩家; HeadIndex, IsVip 由用户数据应答补上
    /// </summary>
    [Serializable]
    public class ST_Simple_TableUser_EX : BasePacker
    {
        public const int _SIZE = 84;
        public uint userID;
        public byte byRoomStation;
        public byte bSex;
        public byte byStates;
        public int Money;
        public int iScore;
        public uint dwWinNum;
        public uint dwLoseNum;
        public uint dwTotalNum;
        public long i64Honour;
        private byte[] strNickName = new byte[49];

        public int HeadIndex;
        public bool IsVip;

        public string NickName { get { return Utils.Utf8BytesToUtf8String(strNickName); } }

        protected override void unpackMsgBody()
        {
            unpackField(out userID);
            unpackField(out byRoomStation);
            unpackField(out bSex);
            unpackField(out byStates);
            unpackField(out Money);
            unpackField(out iScore);
            unpackField(out dwWinNum);
            unpackField(out dwLoseNum);
            unpackField(out dwTotalNum);
            unpackField(out i64Honour);
            // Filled in place; if the data ends early, the unread tail of the name keeps its
            // previous bytes, and NickName decodes from this buffer.
            unpackField(strNickName);
        }
    }
}
