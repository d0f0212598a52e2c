/*
 * Decodes one timed award entry: category and type ints, a one-byte count, then that many
 * PriseCfgValSpec tiers read field by field. The size is variable, so GetSize derives it from the
 * count that was read.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 特定时段奖励: 奖品类别(PRISE_CATEGORY), 奖品类型(PRISE_ITEM), 各档奖励
    /// </summary>
    [Serializable]
    public class SpecialTimeAwardRespUnit : BasePacker, ISelfSize
    {
        // 布局: int类别, int类型, 1字节个数, 然后个数个PriseCfgValSpec
        private const int SIZE_FIXED = 4 + 4 + 1; // 9

        public int category;
        public int atype;
        public byte bNum;
        public List<PriseCfgValSpec> Items = new List<PriseCfgValSpec>();

        protected override void unpackMsgBody()
        {
            unpackField(out category);
            unpackField(out atype);
            unpackField(out bNum);
            // The list is replaced before reading, so unpacking the same object again does not
            // keep tiers from an earlier message.
            Items = new List<PriseCfgValSpec>();
            // A count of 0 leaves Items empty; being a byte, the count is at most 255.
            for (int i = 0; i < bNum; i++)
            {
                PriseCfgValSpec item = new PriseCfgValSpec();
                unpackField(out item.bAccepted);
                unpackField(out item.iValue);
                Items.Add(item);
            }
        }

        /// <summary>
        /// For example, bNum 3 gives 9 + 3 * PriseCfgValSpec._SIZE bytes.
        /// </summary>
        public int GetSize() { return SIZE_FIXED + bNum * PriseCfgValSpec._SIZE; }

        public override string ToString()
        {
            return FmtHelper.ToString(string.Format("{0}: category={1}, type={2}, cnt={3}",
                base.ToString(), category, atype, bNum), Items);
        }
    }
}
