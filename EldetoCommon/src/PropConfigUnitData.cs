/*
 * Keeps only the byte count passed in, which GetSize reports as this entry's size.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 道具/商品配置的变长数据
    /// </summary>
    [Serializable]
    public class PropConfigUnitData : ISelfSize
    {
        private int size;

        public PropConfigUnitData(byte[] data, int dataLen)
        {
            size = dataLen;
        }

        public int GetSize() { return size; }
    }
}
