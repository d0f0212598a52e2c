/*
 * Reads one VIP right: an int ID, a one-byte type and an int value, 9 bytes packed with no
 * padding.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP权益配置: rightType 3 道具折扣, 4 筹码折扣, valnum 为折扣值
    /// </summary>
    [Serializable]
    public class VIPRight : BasePacker, ISelfSize
    {
        public int rightID;
        public byte rightType;
        public int valnum;

        /// <summary>
        /// 9 is 4 + 1 + 4, because rightType takes a single byte.
        /// </summary>
        public const int _SIZE = 9;

        protected override void unpackMsgBody()
        {
            unpackField(out rightID);
            unpackField(out rightType);
            unpackField(out valnum);
        }

        public int GetSize() { return _SIZE; }
    }
}
