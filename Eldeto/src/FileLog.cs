/*
 * Appends timestamped lines to log.txt in the app's persistent data folder and rotates it to
 * log_old.txt once it passes 1 MiB. The line is formatted outside the lock. The size check,
 * rotation and append all run under one shared lock, so threads in this process cannot interleave
 * them. Any file error is swallowed.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 写入本地日志文件(persistentDataPath/log.txt), 超过1M时换到 log_old.txt
/// </summary>
public static class FileLog
{
    public enum Level { D, I, W, E }

    const long MAX_SIZE = 1024 * 1024;
    static readonly object mLock = new object();

    public static void Log(string msg)
    {
        Log(string.Empty, Level.I, string.Empty, msg, string.Empty);
    }

    public static void Log(string tag, string msg)
    {
        Log(tag, Level.I, string.Empty, msg, string.Empty);
    }

    /// <param name="tag">模块</param>
    /// <param name="func">位置, 可为空</param>
    /// <param name="extra">附加信息, 可为空</param>
    public static void Log(string tag, Level level, string func, string msg, string extra)
    {
        // Example: tag "Net", level W, func "Send" and msg "timeout" give "<time> W/Net: Send
        // timeout". An empty func or extra adds nothing.
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}/{2}: {3}{4}{5}", DateTime.Now, level, tag,
            string.IsNullOrEmpty(func) ? string.Empty : func + " ", msg,
            string.IsNullOrEmpty(extra) ? string.Empty : " " + extra);
        try
        {
            lock (mLock)
            {
                string path = Path.Combine(Application.persistentDataPath, "log.txt");
                FileInfo fi = new FileInfo(path);
                // Rotation happens before the append, so the line that crosses the limit still
                // lands in log.txt and the next call moves it. Any earlier log_old.txt is
                // overwritten.
                if (fi.Exists && fi.Length > MAX_SIZE)
                {
                    File.Copy(path, Path.Combine(Application.persistentDataPath, "log_old.txt"), true);
                    File.Delete(path);
                }
                File.AppendAllText(path, line + Environment.NewLine);
            }
        }
        catch (Exception)
        {
            // 写日志失败不影响游戏
        }
    }
}
