/*
 * Plain carrier for a lost connection or missed heartbeats: the constructor stores its three
 * arguments unchanged, and Reason tells which of the two cases happened.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 断线或心跳丢失 (1, 255)
    /// </summary>
    public class SCMDisconnectOrHeartMissed
    {
        public enum FailReason
        {
            Disconnect,
            HeartBeatMissed,
        }

        public bool IsError;
        public int CountOfHeartBeatMissed;
        public FailReason Reason;

        public SCMDisconnectOrHeartMissed(bool isError, int count, FailReason reason)
        {
            IsError = isError;
            CountOfHeartBeatMissed = count;
            Reason = reason;
        }
    }
}
