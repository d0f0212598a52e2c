/*
 * Converts between strings and fixed-size byte fields in UTF-8 or GBK, formats bytes and IP values
 * for display, and turns message objects into bytes and back through MsgStreamPacker. The decoders
 * treat their input as a C string, ending at the first zero byte. The encoders can truncate their
 * output to a field length.
 */
using System;
using System.Text;

namespace Eldeto.Common
{
    /// <summary>
    /// 字符串, 字节与消息对象的转换
    /// </summary>
    public static class Utils
    {
        private static Encoding s_gbk;

        /// <summary>
        /// Created on first use. The code page provider is registered first, because code page 936
        /// cannot be loaded without it.
        /// </summary>
        private static Encoding GBK
        {
            get
            {
                if (s_gbk == null)
                {
                    Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                    s_gbk = Encoding.GetEncoding(936);
                }
                return s_gbk;
            }
        }

        /// <summary>
        /// Gives the index of the first zero byte, or the full length when there is none. For
        /// example, {0x41, 0x42, 0, 0x43} gives 2.
        /// </summary>
        private static int cStringLength(byte[] data)
        {
            int end = Array.IndexOf(data, (byte)0);
            return end < 0 ? data.Length : end;
        }

        /// <summary>
        /// 以'\0'结尾的UTF-8字节转为字符串
        /// </summary>
        public static string Utf8BytesToUtf8String(byte[] data)
        {
            if (data == null) return "";
            // Decodes only the bytes before the terminator, so {0x41, 0x42, 0, 0x43} decodes to
            // "AB". A null array gives "".
            return Encoding.UTF8.GetString(data, 0, cStringLength(data));
        }

        public static byte[] Utf8StringToUtf8Bytes(string str)
        {
            // A null string encodes as an empty array.
            return Encoding.UTF8.GetBytes(str ?? "");
        }

        /// <summary>
        /// 字符串转UTF-8字节; len大于0时截为len字节
        /// </summary>
        public static byte[] Utf8StringToUtf8Bytes(string str, int len)
        {
            byte[] res = Utf8StringToUtf8Bytes(str);
            // Truncation counts bytes, so a multi-byte character at the cut is split, and no
            // terminating zero is added. A len of 0 or less keeps the full length.
            if (len > 0 && res.Length > len)
                Array.Resize(ref res, len);
            return res;
        }

        public static string GBKBytesToUtf8String(byte[] data)
        {
            if (data == null) return "";
            // Decodes with GBK up to the first zero byte, and returns a normal .NET string.
            return GBK.GetString(data, 0, cStringLength(data));
        }

        /// <summary>
        /// 字符串转GBK字节; len大于0时截为len字节
        /// </summary>
        public static byte[] Utf8StringToGBKBytes(string str, int len)
        {
            byte[] res = GBK.GetBytes(str ?? "");
            if (len > 0 && res.Length > len)
                Array.Resize(ref res, len);
            return res;
        }

        /// <summary>
        /// Writes each byte as two hex digits or in decimal, separated by spaces. For example, {1,
        /// 255} gives "01 FF" in hex or "1 255" in decimal. Null or empty input gives "".
        /// </summary>
        public static string AryToString(byte[] data, bool hex)
        {
            if (data == null) return "";
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
                sb.Append(hex ? b.ToString("X2") : b.ToString()).Append(' ');
            return sb.ToString().TrimEnd();
        }

        public static string BytesToString(byte[] data)
        {
            return AryToString(data, true);
        }

        /// <summary>
        /// DWORD形式的IP(内存中的网络字节序, 小端读出)转为点分字符串
        /// </summary>
        public static string IpString(uint ip)
        {
            return string.Format("{0}.{1}.{2}.{3}", ip & 0xFF, (ip >> 8) & 0xFF, (ip >> 16) & 0xFF, (ip >> 24) & 0xFF);
        }

        public static void ArrayCopy(byte[] src, byte[] dst, int len)
        {
            Array.Copy(src, dst, len);
        }

        public static void ArrayCopy(byte[] src, int srcOffset, byte[] dst, int dstOffset, int len)
        {
            Array.Copy(src, srcOffset, dst, dstOffset, len);
        }

        /// <summary>
        /// 消息对象打包为消息体(不含消息头)
        /// </summary>
        public static byte[] StructToBytes(object obj)
        {
            // The cast throws if obj is not a MsgStreamPacker.
            return ((MsgStreamPacker)obj).ToBytes();
        }

        public static object BytesToStruct(byte[] data, Type type)
        {
            return BytesToStruct(data, type, 0);
        }

        /// <summary>
        /// 从data[offset]起的消息体拆出一个type对象
        /// </summary>
        public static object BytesToStruct(byte[] data, Type type, int offset)
        {
            // Passing true lets a non-public parameterless constructor be used. The type must
            // derive from MsgStreamPacker or the cast throws.
            MsgStreamPacker obj = (MsgStreamPacker)Activator.CreateInstance(type, true);
            // The whole rest of the array after offset is offered to the parser as the message
            // body.
            obj.FromBytes(data, offset, data.Length - offset);
            return obj;
        }

        public static string msNowString
        {
            get { return DateTime.Now.ToString("HH:mm:ss.fff"); }
        }
    }
}
