/*
 * Parses the variable data of a VIP card as two lists, each a count byte followed by that many
 * 4-byte ints. offset moves forward as readInts is called, so the two lists must be read in this
 * order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP卡的变长数据: 1字节个数+int[]的等级权益, 1字节个数+int[]的VIP权益
    /// </summary>
    [Serializable]
    public class VIPCardData : ISelfSize
    {
        public int[] ClassRight;
        public int[] VipRight;
        private int offset;

        public VIPCardData(byte[] data, int dataLen)
        {
            ClassRight = readInts(data);
            VipRight = readInts(data);
        }

        private int[] readInts(byte[] data)
        {
            // The first byte is the count. The ints are read with BitConverter, in the machine's
            // byte order.
            int[] res = new int[data[offset++]];
            for (int i = 0; i < res.Length; i++, offset += 4)
                res[i] = BitConverter.ToInt32(data, offset);
            return res;
        }

        /// <summary>
        /// After construction this is the number of bytes used. For example, counts 2 and 1 give 1
        /// + 8 + 1 + 4 = 14.
        /// </summary>
        public int GetSize() { return offset; }
    }
}
