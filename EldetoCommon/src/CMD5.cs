/*
 * Hashes the chars before the first '\0' (or all of them if there is none) as UTF-8 with MD5 and
 * returns lowercase hex. With b16 set it keeps hex chars 8 through 23, and it always returns true.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Eldeto.Common
{
    /// <summary>
    /// MD5: 字符数组('\0'结尾)的小写十六进制摘要, b16为true时取中间16位
    /// </summary>
    public class CMD5
    {
        public static bool Encode(char[] src, ref string dst, bool b16)
        {
            int len = Array.IndexOf(src, '\0');
            byte[] data = Encoding.UTF8.GetBytes(src, 0, len < 0 ? src.Length : len);
            StringBuilder sb = new StringBuilder();
            foreach (byte b in MD5.HashData(data))
                sb.Append(b.ToString("x2"));
            dst = b16 ? sb.ToString(8, 16) : sb.ToString();
            return true;
        }
    }
}
