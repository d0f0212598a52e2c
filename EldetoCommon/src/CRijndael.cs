/*
 * AES wrapper with no padding. MakeKey must run first: it zero-pads or cuts the key and the chain
 * to the given lengths. Mode 0 encrypts as ECB. Any other mode uses CBC and carries the last
 * ciphertext block into m_chain, so successive Encrypt calls continue one chain until ResetChain
 * restores the first one.
 */
using System;
using System.Security.Cryptography;

namespace Eldeto.Common
{
    /// <summary>
    /// Rijndael(AES)加密: MakeKey(key, chain, keyLength, blockSize), Encrypt按块加密, mode 0为ECB, 1为CBC
    /// </summary>
    public class CRijndael
    {
        private Aes m_aes;
        private byte[] m_chain0;
        private byte[] m_chain;

        public void MakeKey(sbyte[] key, sbyte[] chain, int keyLength, int blockSize, int blockSizeBits)
        {
            m_aes = Aes.Create();
            m_aes.Key = toBytes(key, keyLength);
            m_chain0 = toBytes(chain, blockSize);
            ResetChain();
        }

        public void ResetChain()
        {
            m_chain = (byte[])m_chain0.Clone();
        }

        public void Encrypt(sbyte[] src, sbyte[] dst, int n, int mode)
        {
            byte[] data = toBytes(src, n);
            byte[] res = mode == 0
                ? m_aes.EncryptEcb(data, PaddingMode.None)
                : m_aes.EncryptCbc(data, m_chain, PaddingMode.None);
            if (mode != 0)
                Array.Copy(res, res.Length - m_chain.Length, m_chain, 0, m_chain.Length);
            // Output longer than dst is cut to dst's length.
            Buffer.BlockCopy(res, 0, dst, 0, Math.Min(res.Length, dst.Length));
        }

        private static byte[] toBytes(sbyte[] src, int len)
        {
            byte[] res = new byte[len];
            Buffer.BlockCopy(src, 0, res, 0, Math.Min(len, src.Length));
            return res;
        }
    }
}
