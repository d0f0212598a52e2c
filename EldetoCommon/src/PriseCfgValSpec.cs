/*
 * Reads one flag byte and then a 4-byte int from the shared cursor, in that order, and any nonzero
 * flag counts as accepted. GetSize reports the fixed five bytes those two reads consume, however
 * many bytes were actually available.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 特定时段奖励的一项: 是否已领取, 奖励数量 (SpecialTimeAwardRespUnit的元素)
    /// </summary>
    [Serializable]
    public class PriseCfgValSpec : BasePacker, ISelfSize
    {
        // 布局: 1字节已领标志, int数量
        public const int _SIZE = 1 + 4; // 5

        public byte bAccepted;  // 非0: 已领取
        public int iValue;      // 奖励数量

        public bool Accepted { get { return bAccepted != 0; } }

        protected override void unpackMsgBody()
        {
            unpackField(out bAccepted);
            unpackField(out iValue);
        }

        public int GetSize() { return _SIZE; }

        public override string ToString()
        {
            return string.Format("{0}: accepted={1}, value={2}", base.ToString(), Accepted, iValue);
        }
    }
}
