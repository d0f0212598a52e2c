// Stand-in for the Unity engine, written from the project's callers (not Unity's code): Application and Debug.
using System;
using System.Threading;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static volatile LogCallback logCallback;
        internal static volatile bool quitting;

        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; } = -1;
        /// <summary>
        /// Always Android, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Always true; in the Unity editor it is false outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        /// <summary>The app's own folder: the one PlayerPrefs keeps its file in (created when asked for).</summary>
        public static string persistentDataPath { get { return System.IO.Directory.CreateDirectory(PlayerPrefs.Folder).FullName; } }

        public static void LoadLevel(string name) { Host.RequestLevel(name); }
        public static void LoadLevel(int index) { Host.RequestLevel(Host.Levels[index]); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLevel(name); }

        /// <summary>Calls OnApplicationQuit on the scripts and tells the host (Host.QuitRequested) to stop.</summary>
        public static void Quit() { Host.Quit(); }

        /// <summary>
        /// Only logs the address; Unity hands it to the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
    }

    /// <summary>Writes to standard error (standard output is the host's screen) and to the registered log callback.</summary>
    public static class Debug
    {
        static readonly object gate = new object();
        [ThreadStatic] static bool inCallback;

        public static void Log(object message) { Write(LogType.Log, Text(message), null); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
        public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        static void Write(LogType type, string condition, string stack)
        {
            if (stack == null) stack = type == LogType.Error ? Environment.StackTrace : "";
            lock (gate)
            {
                Console.Error.WriteLine("[" + type + "] " + condition);
                if (type == LogType.Exception && stack.Length > 0) Console.Error.WriteLine(stack);
            }
            Application.LogCallback cb = Application.logCallback;
            if (cb == null || inCallback) return;
            inCallback = true;
            try { cb(condition, stack, type); }
            catch (Exception e) { lock (gate) Console.Error.WriteLine("[Exception] in log callback: " + e); }
            finally { inCallback = false; }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 854 by 480 here; Unity gives the current screen or window
        /// size.
        /// </summary>
        public static int width { get { return 854; } }
        public static int height { get { return 480; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
