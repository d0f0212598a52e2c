/*
 * Static entry points for hashing and reversible encoding of passwords and strings, plus reading a
 * machine number. Each call builds a fresh CWebCrypt or CMachineNum, so no state is shared between
 * calls, and MD5 work goes straight to CMD5.Encode. The login path lowercases the password, copies
 * it into a char array and hashes that. The web and client-password paths encode with CWebCrypt
 * under a fixed key, which turns each input char into two output chars.
 */
using System;

namespace Eldeto.Common
{
    public class CSecurity
    {
        /// <summary>
        /// Returns CMD5.Encode's bool result unchanged; the digest is written into dest, and b16 is
        /// passed through as given.
        /// </summary>
        public static bool MD5Encrypt(char[] src, ref string dest, bool b16 = false)
        {
            return CMD5.Encode(src, ref dest, b16);
        }

        public static string WebEncrypt(string strCryptThis, string g_Key)
        {
            CWebCrypt webc = new CWebCrypt();
            return webc.EnCrypt(strCryptThis, g_Key);
        }

        public static string WebDecrypt(string strCryptThis, string g_Key)
        {
            CWebCrypt webc = new CWebCrypt();
            return webc.DeCrypt(strCryptThis, g_Key);
        }

        public static string GetEncodePassword(string password)
        {
            CWebCrypt webc = new CWebCrypt();
            return webc.EnCrypt(password, "ENCODE_PASSWORD_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// 加密登录的密码
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string GameLoginPwdEncode(string password)
        {
            //必须小写
            password = password.ToLower();
            string strRet = "";
            char[] chrData = new char[password.Length + 1];
            CSYString.toCharArray(chrData, password);
            // The bool result of MD5Encrypt is not checked; whatever Encode leaves in strRet is
            // what gets returned.
            MD5Encrypt(chrData, ref strRet, false);
            return strRet;
        }

        /// <summary>
        /// 从客户端到数盘中心的密码加密
        /// </summary>
        /// <param name="password"></param>
        /// <returns>数据中心的密码加密算法</returns>
        public static string EncryptClientPassword(string password)
        {
            // The output is twice the password's length and uses only the 16 symbols of
            // CWebCrypt's table.
            CWebCrypt webc = new CWebCrypt();
            return webc.EnCrypt(password, "CLIENT_PASSWORD_KEY_PLACEHOLDER");
        }

	    public static string DecryptClientPassword(string password)
        {
            return WebDecrypt(password, "");
        }


    //函数用于取机器码 字符缓冲区至少64字节；
    public static void GetMachineNum(sbyte[] sbyteMachineNum)
	{
	    CMachineNum MachineNum=new CMachineNum();
	    MachineNum.GetMachineNum(sbyteMachineNum);
    }
    };
}
