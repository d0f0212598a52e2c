/*
 * Wraps one static AutoResetEvent. Set releases a single WaitOne caller and then resets, and
 * WaitOne returns false on timeout.
 */
using System.Threading;

namespace Eldeto.Common
{
    public static class MsgConnEvent
    {
        private static AutoResetEvent arEvent = new AutoResetEvent(false);
        public static bool WaitOne(int timeout)
        {
            return arEvent.WaitOne(timeout);
        }
        public static void Set()
        {
            arEvent.Set();
        }
        public static void Reset()
        {
            arEvent.Reset();
        }
    }
}
