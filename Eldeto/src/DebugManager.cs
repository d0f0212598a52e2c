/*
 * Wraps Unity's Debug log levels and applies string.Format only when arguments are passed. A
 * message containing braces but no arguments is therefore logged exactly as written. LogErr is an
 * alias of LogError.
 */
using UnityEngine;

/// <summary>
/// 游戏脚本的日志, 交给 Unity 的 Debug
/// </summary>
public static class DebugManager
{
    private static string format(string fmt, object[] args)
    {
        return args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
    }

    public static void Log(string fmt, params object[] args)
    {
        Debug.Log(format(fmt, args));
    }

    public static void LogWarning(string fmt, params object[] args)
    {
        Debug.LogWarning(format(fmt, args));
    }

    public static void LogError(string fmt, params object[] args)
    {
        Debug.LogError(format(fmt, args));
    }

    public static void LogErr(string fmt, params object[] args)
    {
        LogError(fmt, args);
    }
}
