/*
 * Internal logger that writes lines to standard error. LogInfo is read once from the ELDETO_LOG
 * environment variable, where exactly "1" turns it on, and can be changed at runtime. While it is
 * false only LogTimeErr prints, since it is the one method that passes isError = true. The LogTime
 * variants prefix Utils.msNowString.
 */
using System;
using System.Text;

namespace Eldeto.Common
{
    /// <summary>
    /// 通信库内部日志, 写到标准错误输出; LogInfo为false时只写错误
    /// </summary>
    internal static class Debug
    {
        public static bool LogInfo = Environment.GetEnvironmentVariable("ELDETO_LOG") == "1";
        public static bool _alwaysCallUiMsgHandler = false;

        private static void write(bool isError, string text)
        {
            if (isError || LogInfo)
                Console.Error.WriteLine(text);
        }

        private static string format(string fmt, object[] args)
        {
            // With no arguments the text is printed as it is, so braces in a plain message cannot
            // make string.Format throw.
            return args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
        }

        public static void Log(object obj)
        {
            write(false, obj == null ? "null" : obj.ToString());
        }

        public static void Log(string fmt, params object[] args)
        {
            write(false, format(fmt, args));
        }

        public static void Log(byte[] data, int offset, int length)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = offset; i < offset + length && i < data.Length; i++)
                sb.AppendFormat("{0:X2} ", data[i]);
            write(false, sb.ToString());
        }

        public static void LogWarning(string fmt, params object[] args)
        {
            write(false, format(fmt, args));
        }

        public static void LogTime(string fmt, params object[] args)
        {
            write(false, Utils.msNowString + " " + format(fmt, args));
        }

        public static void LogTimeErr(string fmt, params object[] args)
        {
            write(true, Utils.msNowString + " " + format(fmt, args));
        }
    }
}
