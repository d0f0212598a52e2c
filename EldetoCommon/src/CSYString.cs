/*
 * Static helpers copy a string's characters into a caller-supplied char array, left- or
 * right-aligned, or fill an array with one value. None of them allocates, so the target array must
 * already be large enough.
 */
namespace Eldeto.Common
{
    class CSYString
    {
        public static void toCharArray(char[] charArray, string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                charArray[i] = str[i];
            }
        }

        public static void toCharArray(char[] charArray, string str, int len)
        {
            // Copies only len - 1 characters, so the slot at index len - 1 is left unchanged;
            // initCharArray below uses the same bound.
            for (int i = 0; i < len - 1; i++)
            {
                charArray[i] = str[i];
            }
        }

        public static void toRCharArray(char[] charArray,
            string str, int charLen, int strlen)
        {
            // Copies right-aligned: with charLen 5, strlen 3 and "abc", slots 2, 3 and 4 get a, b
            // and c. When charLen < strlen, nothing is copied.
            for (int i = strlen - 1, j = charLen - 1; 
                i >= 0 && charLen >= strlen && j >= 0; i--, j--)
            {
                charArray[j] = str[i];
            }
        }

        public static void initCharArray(char[] charArray, char ch, int len)
        {
            for (int i = 0; i < len - 1; i++)
            {
                charArray[i] = ch;
            }
        }

        public static void initCharArray(sbyte[] charArray, sbyte ch, int len)
        {
            for (int i = 0; i < len - 1; i++)
            {
                charArray[i] = ch;
            }
        }
    }
}
