using System;
using System.Text;

namespace Eldeto.Common
{
	class CMachineNum
	{
		/// <summary>
		/// Builds the ASCII text from the hardware hash, the IP in hex, a fixed key string and a
		/// random hex value, then encrypts it into sbyteResMachineNum with a length of 64.
		/// </summary>
		public void GetMachineNum(SByte[] sbyteResMachineNum)
		{
			String szTr = "";
			GetHardWareMD5(ref szTr);

			// 添加IP地址信息
			UInt32 ip = (192u << 24) | (168u << 16) | (0u << 8) | (152u);
			
			// 默认使用的ip地址值
			Char[] szIP = new Char[9];
			szIP[0] = (Char)0;

			// BitConverter uses host byte order, so on a little-endian machine the low byte comes
			// first: 152 (0x98) gives "98" at the start.
			Byte[] temp = BitConverter.GetBytes(ip);
			Char[] charIP = new Char[temp.Length * 2];
			// Each byte becomes two lowercase hex digits, so the 4 IP bytes give 8 chars.
			Bytes2Str(charIP, temp, temp.Length * 2);
			System.String strIP = new string(charIP);

			szTr += strIP;	      // ip 地址信息
			String szKey = "SALT_PLACEHOLDER";
			szTr += szKey;

			Char[] szTimestamp = new Char[8];
			CSYString.initCharArray(szTimestamp, '0', 9);

			System.Random objRandom = new System.Random();
			Random objRand = new Random(objRandom.Next(0, int.MaxValue));
			// Next() is below int.MaxValue, so the uppercase hex has at most 8 digits and fits
			// szTimestamp.
			string strts = String.Format("{0:X000}", objRand.Next());		// 加入随机数
			CSYString.toRCharArray(szTimestamp, strts, szTimestamp.Length, strts.Length);
			System.String sztimestamp = new string(szTimestamp);

			szTr += sztimestamp;

			// 生成机器码结构MachineNum
			Byte[] btResMachineNum = System.Text.Encoding.ASCII.GetBytes(szTr);

			// 对结构体数据进行加密
			CRijndael ciph = new CRijndael();

			// 定义加密key
			String str_enKey = "KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_KEY_PLACEHOLDER_";

			// 转换成byte数组
			Byte[] dataEnKey = new Byte[65];
			dataEnKey = System.Text.Encoding.ASCII.GetBytes(str_enKey);

			SByte[] sbyte_enKey = new SByte[dataEnKey.Length];
			CMemOpt.memcpy(sbyte_enKey, dataEnKey, dataEnKey.Length, 0, 0);

			ciph.MakeKey(sbyte_enKey, sbyte_enKey, 32, 16, 32);

			ciph.ResetChain();

			SByte[] enSrc = new SByte[64];
			CMemOpt.memcpy(enSrc, btResMachineNum, dataEnKey.Length, 0, 0);
			ciph.Encrypt(enSrc, sbyteResMachineNum, 64, 1);
		}

		/// <summary>
		/// Writes len chars from len/2 bytes, for example 0xAB to "ab". len must be even and no
		/// larger than dst.Length.
		/// </summary>
		protected void Bytes2Str(Char[] dst, Byte[] src, Int32 len)
		{
			for (int i = 0; i < len; i += 2)
			{
				if ((src[i / 2] & 0xF0) < 0xA0)
				{
					dst[i] = (Char)(((src[i / 2] & 0xF0) >> 4) + 48);
				}
				else
				{
					dst[i] = (Char)(((src[i / 2] & 0xF0) >> 4) - 10 + 97);
				}

				if ((src[i / 2] & 0x0F) < 10)
				{
					dst[i + 1] = (Char)((src[i / 2] & 0x0F) + 48);
				}
				else
				{
					dst[i + 1] = (Char)((src[i / 2] & 0x0F) - 10 + 97);
				}
			}
		}

		/// <summary>
		/// Always returns false. The hash reaches the caller only through lpszIdentify.
		/// </summary>
		protected bool GetHardWareMD5(ref String lpszIdentify)
		{
			String szTmp = "";
			String szTmpHash = "";
			IpadIdentifier.GetIpadIdentifier(ref szTmp);
			Char[] chrIdentify = new Char[szTmp.Length + 1];
			CSYString.toCharArray(chrIdentify, szTmp);

			CSecurity.MD5Encrypt(chrIdentify, ref szTmpHash, false);
			lpszIdentify = szTmpHash;
			return false;
		}
	}
}
