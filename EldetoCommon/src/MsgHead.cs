/*
 * Pack writes the header that the constructor parses back, so the two must stay mirror images:
 * size 16 with main id 5 packs to bytes 0x10, 0x80, 0x14 and the sub id, and reading those bytes
 * gives 16 and 5 again.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 4字节消息头: [0-1]总长度(含头, 小端, 0x8000为同步标志), [2]主消息号&lt;&lt;2, [3]子消息号
    /// </summary>
    public class MsgHead
    {
        public const int SIZE = 4;
        public ushort size;
        public byte idMain;
        public byte idSub;

        public MsgHead(byte[] data, int offset)
        {
            size = (ushort)((data[offset] | (data[offset + 1] << 8)) & 0x7FFF);
            idMain = (byte)(data[offset + 2] >> 2);
            idSub = data[offset + 3];
        }

        public static void Pack(Pub.TMsgIds ids, ushort sizeAll, byte[] data, int offset)
        {
            data[offset] = (byte)(sizeAll & 0xFF);
            data[offset + 1] = (byte)(((sizeAll >> 8) & 0xFF) | 0x80);
            // The two-bit shift means main ids above 63 lose their top bits.
            data[offset + 2] = (byte)((ids.idMain << 2) & 0xFF);
            data[offset + 3] = ids.idSub;
        }
    }
}
