// Stand-in for the game's servers: the wire codec (frames and message bodies), written from the
// client's field layouts in EldetoCommon/src, without referencing the client.
using System;
using System.IO;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// One message. On the wire: 4-byte head (bytes 0-1 total length with the head, little-endian,
    /// bit 0x80 of byte 1 set; byte 2 = idMain &lt;&lt; 2; byte 3 = idSub), then the body, each byte XOR 123.
    /// </summary>
    public class Frame
    {
        public const int HeadSize = 4;
        public const byte XorKey = 123;

        public readonly byte IdMain;
        public readonly byte IdSub;
        public readonly byte[] Body;    // plain (decoded) body

        public Frame(byte idMain, byte idSub, byte[] body)
        {
            IdMain = idMain;
            IdSub = idSub;
            Body = body ?? new byte[0];
        }

        /// <summary>Reads one frame; null when the stream ends between frames.</summary>
        public static Frame Read(Stream s)
        {
            byte[] head = new byte[HeadSize];
            int got = s.ReadAtLeast(head, HeadSize, false);
            if (got == 0)
                return null;
            if (got < HeadSize)
                throw new EndOfStreamException("stream ended inside a frame head");
            int size = (head[0] | head[1] << 8) & 0x7FFF;
            if (size < HeadSize)
                throw new InvalidDataException("bad frame length " + size);
            byte[] body = new byte[size - HeadSize];
            s.ReadExactly(body);
            for (int i = 0; i < body.Length; i++)
                body[i] ^= XorKey;
            return new Frame((byte)(head[2] >> 2), head[3], body);
        }

        public byte[] ToBytes()
        {
            int size = HeadSize + Body.Length;
            if (size > 0x7FFF)
                throw new InvalidOperationException("frame too long: " + size);
            byte[] data = new byte[size];
            data[0] = (byte)size;
            data[1] = (byte)((size >> 8) | 0x80);
            data[2] = (byte)(IdMain << 2);
            data[3] = IdSub;
            for (int i = 0; i < Body.Length; i++)
                data[HeadSize + i] = (byte)(Body[i] ^ XorKey);
            return data;
        }
    }

    /// <summary>
    /// Writes a body: the fields in the order of the class's pack/unpack, no padding, little-endian.
    /// </summary>
    public static class Body
    {
        public static byte[] Make(Action<BinaryWriter> fill)
        {
            MemoryStream ms = new MemoryStream();
            using (BinaryWriter w = new BinaryWriter(ms))
                fill(w);
            return ms.ToArray();
        }

        /// <summary>A fixed char[len] field: UTF-8, NUL-ended, padded with zeros.</summary>
        public static void WriteStr(this BinaryWriter w, string s, int len)
        {
            byte[] b = Encoding.UTF8.GetBytes(s ?? "");
            int n = Math.Min(b.Length, len - 1);
            while (n > 0 && n < b.Length && (b[n] & 0xC0) == 0x80)
                n--;    // do not cut a character in two
            w.Write(b, 0, n);
            w.WriteZeros(len - n);
        }

        public static void WriteZeros(this BinaryWriter w, int n)
        {
            w.Write(new byte[n]);
        }
    }

    /// <summary>
    /// Reads a body field by field; past the end it reads zeros (a short body is not an error).
    /// </summary>
    public class BodyReader
    {
        public readonly byte[] Data;
        private int m_pos;

        public BodyReader(byte[] data)
        {
            Data = data;
        }

        private byte[] take(int n)
        {
            byte[] b = new byte[n];
            int have = Math.Max(0, Math.Min(n, Data.Length - m_pos));
            Array.Copy(Data, Math.Min(m_pos, Data.Length), b, 0, have);
            m_pos += n;
            return b;
        }

        public byte U8() { return take(1)[0]; }
        public ushort U16() { return BitConverter.ToUInt16(take(2), 0); }
        public uint U32() { return BitConverter.ToUInt32(take(4), 0); }
        public int I32() { return BitConverter.ToInt32(take(4), 0); }

        /// <summary>A fixed char[len] field: UTF-8 up to the first NUL.</summary>
        public string Str(int len)
        {
            byte[] b = take(len);
            int end = Array.IndexOf(b, (byte)0);
            return Encoding.UTF8.GetString(b, 0, end < 0 ? len : end);
        }
    }
}
