/*
 * Reversible char-by-char encoding driven by a repeating key string. EnCrypt adds each char's code
 * to the key char at the same position, cycling the key with i modulo its length. It writes the
 * low byte of that sum as two symbols from strCustomChrList, low nibble first. DeCrypt reads the
 * symbols in pairs, rebuilds the byte and subtracts the same key char. The two only invert each
 * other while char plus key code stays below 256, because higher bits are dropped.
 */
using System;

namespace Eldeto.Common
{
    class CWebCrypt
    {
        /// <summary>
        /// Symbol table indexed by nibble value 0 to 15; XtoStr and StrtoX both map through it, so
        /// both directions depend on this same order.
        /// </summary>
        private string strCustomChrList = "807Z6Y5W4V3U291T";

        public string EnCrypt(string strCryptThis, string g_Key)
        {
            string strReturnVal = "";
            for (int i = 0; i < strCryptThis.Length; i++)
            {
                char chrVal = strCryptThis[i];
                string g_strTemp = chrVal.ToString();
                // The key must be non-empty, since it is indexed by i modulo its length.
                string g_strKey = g_Key[i % g_Key.Length].ToString();
                strReturnVal += EnCharCrypt(g_strTemp, g_strKey);
            }
            return strReturnVal;
        }

        public string DeCrypt(string strCryptThis, string g_Key)
        {
            string strReturnVal = "";
            // Integer division drops a trailing odd char; each two-symbol pair yields one output
            // char.
            for (int i = 0; i < strCryptThis.Length / 2; i++)
            {
                char chrVal = strCryptThis[i * 2];
                string g_strTemp = chrVal.ToString();
                g_strTemp += strCryptThis[i * 2 + 1].ToString();
                string g_strKey = g_Key[i % g_Key.Length].ToString();
                strReturnVal += DeCharCrypt(g_strTemp, g_strKey);
            }
            return strReturnVal;
        }

        private char XtoStr(int nPosition)
        {
            return strCustomChrList[nPosition];
        }

        private int StrtoX(char str)
        {
            // Returns -1 for a symbol not in the table, and DeCharCrypt uses that -1 in its
            // arithmetic as is.
            return strCustomChrList.IndexOf(str);
        }

        private string EnCharCrypt(string EnCrChar, string KeyChar)
        {
            string strReturnValue = "";
            char char1 = EnCrChar[0];
            char char2 = KeyChar[0];
            // Example: char 97 plus key 98 gives 195, so nb = 3 and na = 12, and the symbols come
            // from indices 3 then 12. DeCharCrypt then rebuilds 12*16+3 = 195 and subtracts 98 to
            // get 97.
            int nValue = char1 + char2;
            int nb = nValue % 16;
            int na = (nValue - nb) / 16;
            strReturnValue = XtoStr(nb).ToString() + XtoStr(na % 16).ToString();
            return strReturnValue;
        }

        private string DeCharCrypt(string DeCrChar, string KeyChar)
        {
            string strReturnValue = "";

            strReturnValue = "";
            int c1 = StrtoX(DeCrChar[0]);
            int c2 = StrtoX(DeCrChar[1]);
            int nb = c2 * 16 + c1;
            char charAt = KeyChar[0];
            nb = nb - charAt;
            strReturnValue = ((char)nb).ToString();
            return strReturnValue;
        }
    }
}
