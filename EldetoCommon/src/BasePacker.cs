/*
 * Base for protocol message classes built on MsgStreamPacker, laid out with that class's packing
 * size. An instance can keep the main and sub id it was built with. The static helpers read or
 * write raw fields at a caller-held offset and advance it by the bytes used, so calls in sequence
 * walk a buffer field by field. CreateObject builds an object from the bytes that start at an
 * offset: a MsgStreamPacker type through Utils.BytesToStruct, and any other type through its
 * (byte[], int) constructor.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
    /// <summary>
    /// 消息基类: 子类在packMsgBody/unpackMsgBody中按协议顺序列出字段
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
    public class BasePacker : MsgStreamPacker
    {
        /// <summary>
        /// Kept out of serialization; it stays default when the parameterless constructor is used.
        /// </summary>
        [NonSerialized]
        private Pub.TMsgIds m_ids;

        public BasePacker() { }

        public BasePacker(byte idMain, byte idSub)
        {
            m_ids = new Pub.TMsgIds(idMain, idSub);
        }

        /// <summary>
        /// 构造时给出的消息号
        /// </summary>
        public Pub.TMsgIds Ids { get { return m_ids; } }

        protected void unpackField<T>(ref T v)
        {
            v = (T)readValue(typeof(T), v);
        }

        protected static void packInt(byte[] buf, int v, ref int offset)
        {
            BitConverter.GetBytes(v).CopyTo(buf, offset);
            offset += 4;
        }

        protected static int unpackInt(byte[] data, ref int offset)
        {
            int v = BitConverter.ToInt32(data, offset);
            offset += 4;
            return v;
        }

        protected static void unpackByteAry(byte[] data, byte[] dst, int len, ref int offset)
        {
            Array.Copy(data, offset, dst, 0, len);
            offset += len;
        }

        protected static void ArrayCopy<T>(T[] src, T[] dst)
        {
            Array.Copy(src, dst, Math.Min(src.Length, dst.Length));
        }

        /// <summary>
        /// 读出1字节长度和随后的数据
        /// </summary>
        public static void UnpackLenAndData(byte[] data, ref int pos, ref byte len, ref byte[] buf)
        {
            // Example: pos 10 with data[10] = 3 copies data[11..13] and leaves pos at 14. A zero
            // length gives an empty buffer and moves pos by one.
            len = data[pos++];
            buf = new byte[len];
            Array.Copy(data, pos, buf, 0, len);
            pos += len;
        }

        /// <summary>
        /// 读出2字节长度和随后的数据
        /// </summary>
        public static void UnpackLenAndData(byte[] data, ref int pos, ref ushort len, ref byte[] buf)
        {
            len = BitConverter.ToUInt16(data, pos);
            pos += 2;
            buf = new byte[len];
            Array.Copy(data, pos, buf, 0, len);
            pos += len;
        }

        /// <summary>
        /// 从data[offset]起生成一个T: 消息类拆包, 其它类用(byte[] data, int dataLen)构造
        /// </summary>
        public static T CreateObject<T>(byte[] data, int offset)
        {
            if (typeof(MsgStreamPacker).IsAssignableFrom(typeof(T)))
            {
                return (T)Utils.BytesToStruct(data, typeof(T), offset);
            }
            byte[] part = new byte[data.Length - offset];
            Array.Copy(data, offset, part, 0, part.Length);
            return (T)Activator.CreateInstance(typeof(T), part, part.Length);
        }
    }
}
