/*
 * Serializes a message object field by field, with no padding or length prefixes and in
 * BitConverter's byte order, and reads it back the same way. A subclass overrides packMsgBody and
 * unpackMsgBody and calls packField and unpackField in field order. ToBytes and FromBytes create a
 * StreamCursor, and packWith and unpackWith place it in m_cursor for the length of the call.
 * Nested packers, arrays and enums recurse through writeValue and readValue on that same cursor,
 * so all nested objects advance one shared position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
    /// <summary>
    /// 消息流打包器: 按字段顺序把消息体打包成字节流(无填充, 小端), 或从字节流中依次拆出字段
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
    public class MsgStreamPacker
    {
        public const int MSG_PACK_SIZE = 1;

        /// <summary>
        /// 打包/拆包时的游标, 嵌套的消息对象与外层共用
        /// </summary>
        protected class StreamCursor
        {
            /// <summary>
            /// Packing uses only output; unpacking uses data, pos and end, where end is exclusive.
            /// </summary>
            public MemoryStream output;
            public byte[] data;
            public int pos;
            public int end;
        }

        [NonSerialized]
        protected StreamCursor m_cursor;

        /// <summary>
        /// Both hooks do nothing by default, so a subclass that overrides neither packs to an empty
        /// array and unpacks zero bytes.
        /// </summary>
        protected virtual void packMsgBody() { }

        protected virtual void unpackMsgBody() { }

        /// <summary>
        /// 运行本类的packMsgBody, 得到消息体
        /// </summary>
        public virtual byte[] ToBytes()
        {
            StreamCursor cursor = new StreamCursor { output = new MemoryStream() };
            packWith(cursor);
            return cursor.output.ToArray();
        }

        /// <summary>
        /// 从data[offset]开始拆出本对象的各字段, 返回用掉的字节数
        /// </summary>
        public int FromBytes(byte[] data, int offset, int length)
        {
            // end is clamped to the array: offset 10 with length 100 in a 50-byte array reads at
            // most 40 bytes, and a short read returns a count smaller than length.
            StreamCursor cursor = new StreamCursor { data = data, pos = offset, end = Math.Min(data.Length, offset + length) };
            unpackWith(cursor);
            return cursor.pos - offset;
        }

        private void packWith(StreamCursor cursor)
        {
            // Restoring the previous cursor in finally leaves this object as it was, even if the
            // body throws.
            StreamCursor saved = m_cursor;
            m_cursor = cursor;
            try { packMsgBody(); }
            finally { m_cursor = saved; }
        }

        private void unpackWith(StreamCursor cursor)
        {
            StreamCursor saved = m_cursor;
            m_cursor = cursor;
            try { unpackMsgBody(); }
            finally { m_cursor = saved; }
        }

        #region 写
        protected void writeValue(object v)
        {
            MemoryStream o = m_cursor.output;
            switch (v)
            {
                case null: return;
                case byte b: o.WriteByte(b); return;
                case sbyte sb: o.WriteByte((byte)sb); return;
                case bool bl: o.WriteByte((byte)(bl ? 1 : 0)); return;
                case char c: o.Write(BitConverter.GetBytes((ushort)c), 0, 2); return;
                case short s: o.Write(BitConverter.GetBytes(s), 0, 2); return;
                case ushort us: o.Write(BitConverter.GetBytes(us), 0, 2); return;
                case int i: o.Write(BitConverter.GetBytes(i), 0, 4); return;
                case uint ui: o.Write(BitConverter.GetBytes(ui), 0, 4); return;
                case long l: o.Write(BitConverter.GetBytes(l), 0, 8); return;
                case ulong ul: o.Write(BitConverter.GetBytes(ul), 0, 8); return;
                case float f: o.Write(BitConverter.GetBytes(f), 0, 4); return;
                case double d: o.Write(BitConverter.GetBytes(d), 0, 8); return;
                // Enums are written as their underlying integer type, so an enum based on byte
                // takes one byte.
                case Enum e: writeValue(Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()))); return;
                // Arrays carry no length here; the reader must already know how many elements to
                // expect.
                case byte[] ba: o.Write(ba, 0, ba.Length); return;
                case Array a:
                    foreach (object item in a) writeValue(item);
                    return;
                case MsgStreamPacker p: p.packWith(m_cursor); return;
            }
            // Strings and any other unlisted type end up here.
            throw new NotSupportedException("packField: " + v.GetType());
        }

        protected void packField<T>(T v)
        {
            writeValue(v);
        }

        /// <summary>
        /// 写出数组的前n个元素(0为全部); withLen时先写1字节的个数
        /// </summary>
        protected void packField(Array a, int n, bool withLen)
        {
            // The one-byte count keeps only the low 8 bits, so 300 elements are announced as 44
            // while all 300 are written.
            int count = n == 0 ? a.Length : Math.Min(n, a.Length);
            if (withLen) writeValue((byte)count);
            for (int i = 0; i < count; i++) writeValue(a.GetValue(i));
        }
        #endregion

        #region 读
        private bool canRead(int n)
        {
            // end is exclusive: with pos 8 and end 12, a 4-byte read fits and a 5-byte read does
            // not.
            return m_cursor.pos + n <= m_cursor.end;
        }

        protected object readValue(Type t, object existing)
        {
            StreamCursor c = m_cursor;
            if (t.IsEnum)
                return Enum.ToObject(t, readValue(Enum.GetUnderlyingType(t), null));
            if (t.IsArray)
            {
                Array a = existing as Array;
                // A null array field is returned as null without consuming any bytes.
                if (a == null) return existing;
                unpackArray(a);
                return a;
            }
            if (typeof(MsgStreamPacker).IsAssignableFrom(t))
            {
                // An existing nested object is refilled in place; otherwise a new one is created,
                // even through a non-public constructor.
                MsgStreamPacker p = (existing as MsgStreamPacker) ?? (MsgStreamPacker)Activator.CreateInstance(t, true);
                p.unpackWith(c);
                return p;
            }
            // Every type not listed as 1, 2 or 8 bytes is read as 4 bytes, which covers int, uint
            // and float.
            int size = t == typeof(byte) || t == typeof(sbyte) || t == typeof(bool) ? 1
                : t == typeof(short) || t == typeof(ushort) || t == typeof(char) ? 2
                : t == typeof(long) || t == typeof(ulong) || t == typeof(double) ? 8 : 4;
            // Once data runs out, pos jumps to end, so all later fields also come back as
            // defaults: an int with 3 bytes left yields the existing value or 0.
            if (!canRead(size))
            {
                c.pos = c.end;
                return existing ?? Activator.CreateInstance(t);
            }
            byte[] d = c.data;
            int at = c.pos;
            c.pos += size;
            if (t == typeof(byte)) return d[at];
            if (t == typeof(sbyte)) return (sbyte)d[at];
            if (t == typeof(bool)) return d[at] != 0;
            if (t == typeof(char)) return (char)BitConverter.ToUInt16(d, at);
            if (t == typeof(short)) return BitConverter.ToInt16(d, at);
            if (t == typeof(ushort)) return BitConverter.ToUInt16(d, at);
            if (t == typeof(int)) return BitConverter.ToInt32(d, at);
            if (t == typeof(uint)) return BitConverter.ToUInt32(d, at);
            if (t == typeof(long)) return BitConverter.ToInt64(d, at);
            if (t == typeof(ulong)) return BitConverter.ToUInt64(d, at);
            if (t == typeof(float)) return BitConverter.ToSingle(d, at);
            if (t == typeof(double)) return BitConverter.ToDouble(d, at);
            throw new NotSupportedException("unpackField: " + t);
        }

        /// <summary>
        /// 原地填充数组; 数据不足时只填到数据末尾
        /// </summary>
        private void unpackArray(Array a)
        {
            StreamCursor c = m_cursor;
            byte[] ba = a as byte[];
            if (ba != null)
            {
                // Copies what is left, up to the array length; elements past the end of the data
                // keep their previous contents.
                int n = Math.Max(0, Math.Min(ba.Length, c.end - c.pos));
                Buffer.BlockCopy(c.data, c.pos, ba, 0, n);
                c.pos += n;
                return;
            }
            Type et = a.GetType().GetElementType();
            for (int i = 0; i < a.Length; i++)
                a.SetValue(readValue(et, a.GetValue(i)), i);
        }

        protected void unpackField(Array a)
        {
            unpackArray(a);
        }

        protected void unpackField(out byte v) { v = (byte)readValue(typeof(byte), null); }
        protected void unpackField(out sbyte v) { v = (sbyte)readValue(typeof(sbyte), null); }
        protected void unpackField(out bool v) { v = (bool)readValue(typeof(bool), null); }
        protected void unpackField(out short v) { v = (short)readValue(typeof(short), null); }
        protected void unpackField(out ushort v) { v = (ushort)readValue(typeof(ushort), null); }
        protected void unpackField(out int v) { v = (int)readValue(typeof(int), null); }
        protected void unpackField(out uint v) { v = (uint)readValue(typeof(uint), null); }
        protected void unpackField(out long v) { v = (long)readValue(typeof(long), null); }
        protected void unpackField(out ulong v) { v = (ulong)readValue(typeof(ulong), null); }
        protected void unpackField(out float v) { v = (float)readValue(typeof(float), null); }

        /// <summary>
        /// 读出一个以'\0'结尾的字符串(含'\0')
        /// </summary>
        protected void unpackField(out byte[] v)
        {
            StreamCursor c = m_cursor;
            // The search covers [pos, end) and the terminator is kept: bytes 'a', 'b', 0, 'c' give
            // a 3-byte array. Without a zero byte the rest of the data is taken, and when no data
            // is left the result is an empty array.
            int stop = Array.IndexOf(c.data, (byte)0, c.pos, Math.Max(0, c.end - c.pos));
            int n = (stop < 0 ? c.end : stop + 1) - c.pos;
            v = new byte[Math.Max(0, n)];
            unpackArray(v);
        }
        #endregion
    }
}
