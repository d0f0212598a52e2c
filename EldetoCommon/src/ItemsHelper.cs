/*
 * Reads up to count packed elements from a byte array, moving one offset forward per element.
 * Types derived from MsgStreamPacker are created and filled by FromBytes, which returns the bytes
 * used; other types come from BasePacker.CreateObject at the offset. Reading stops after count
 * items or once the offset reaches the end.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 从字节数组中依次拆出count个元素
    /// </summary>
    public static class ItemsHelper
    {
        private static T getItem<T>(byte[] data, int dataLen, ref int offset)
        {
            T item;
            int used;
            if (typeof(MsgStreamPacker).IsAssignableFrom(typeof(T)))
            {
                MsgStreamPacker p = (MsgStreamPacker)Activator.CreateInstance(typeof(T), true);
                used = p.FromBytes(data, offset, dataLen - offset);
                item = (T)(object)p;
            }
            else
            {
                item = BasePacker.CreateObject<T>(data, offset);
                used = 0;
            }
            // ISelfSize takes precedence over FromBytes' count; a type with neither leaves offset
            // unchanged.
            ISelfSize sized = item as ISelfSize;
            offset += sized != null ? sized.GetSize() : used;
            return item;
        }

        public static List<T> GetItems<T>(byte[] data, int count)
        {
            int offset = 0;
            return GetItemsWithCntVar<T>(count, data, data.Length, ref offset);
        }

        public static List<T> GetItemsWithCntVar<T>(byte count, byte[] data)
        {
            return GetItems<T>(data, count);
        }

        /// <summary>
        /// 先读1字节个数, 再读元素
        /// </summary>
        public static List<T> GetItemsWithCntVar<T>(byte[] data, int dataLen, ref int offset)
        {
            // One count byte, so at most 255 items; offset moves past it before the elements are
            // read.
            byte count = data[offset++];
            return GetItemsWithCntVar<T>(count, data, dataLen, ref offset);
        }

        public static List<T> GetItemsWithCntVar<T>(int count, byte[] data, int dataLen, ref int offset)
        {
            List<T> items = new List<T>();
            // Clamps to the array, e.g. dataLen 100 on a 40-byte array reads only up to 40.
            dataLen = Math.Min(dataLen, data.Length);
            for (int i = 0; i < count && offset < dataLen; i++)
                items.Add(getItem<T>(data, dataLen, ref offset));
            return items;
        }
    }
}
