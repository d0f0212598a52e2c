using System;

/// <summary>
/// 字符串工具
/// </summary>
public static class StringUtil
{
    private static readonly Random random = new Random();

    /// <summary>
    /// 快速注册用的随机密码: 6位数字
    /// </summary>
    public static string getRandomPassword()
    {
        // The upper bound of Next is exclusive, so the result is 100000..999999 and always has six
        // digits.
        return random.Next(100000, 1000000).ToString();
    }

    /// <summary>
    /// 字节数: 中文等非ASCII字符算2个
    /// </summary>
    public static int getStrBytesCount(string str)
    {
        int count = 0;
        // A null string counts as 0 bytes.
        foreach (char c in str ?? "")
            count += c < 128 ? 1 : 2;
        return count;
    }
}
