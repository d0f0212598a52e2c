// Stand-in for the Unity engine, written from the project's callers (not Unity's code): Input, fed by the host's key presses.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Queue<KeyCode> queued = new Queue<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void Queue(KeyCode key) { lock (queued) queued.Enqueue(key); }

        // A queued key goes down in the next frame and up in the one after.
        internal static void NextFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            lock (queued)
            {
                var later = new List<KeyCode>();
                while (queued.Count > 0) { KeyCode k = queued.Dequeue(); if (up.Contains(k) || !down.Add(k)) later.Add(k); }
                foreach (KeyCode k in later) queued.Enqueue(k);
            }
        }
        internal static void Reset() { lock (queued) queued.Clear(); down.Clear(); up.Clear(); }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// A key here counts as released the frame after it goes down, while Unity waits for the
        /// real release.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }
}
