/*
 * Reads a VIP card: a card ID, a ushort length, then that many bytes of variable data, which the
 * base class holds as VIPCardData. GetSize adds the fixed 6 bytes to the length read.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP卡配置: 卡ID, 变长数据为 VIPCardData
    /// </summary>
    [Serializable]
    public class VIPCard : VarUnitDataContainer<VIPCardData>, ISelfSize
    {
        public int cardID;
        public ushort buffLen;

        private const int SIZE_FIXED = 6;

        /// <summary>
        /// For example, buffLen 20 gives 6 + 20 = 26 bytes.
        /// </summary>
        public override int GetSize() { return SIZE_FIXED + buffLen; }

        protected override void unpackMsgBody()
        {
            unpackField(out cardID);
            unpackField(out buffLen);
            unpackField(buff);
        }
    }
}
