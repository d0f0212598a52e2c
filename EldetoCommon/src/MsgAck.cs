/*
 * Pairs a received message with its ids as one queue entry for the task thread.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 任务执行中收到的应答
    /// </summary>
    public class MsgAck
    {
        public Pub.TMsgIds ids;
        public object msg;

        public MsgAck(Pub.TMsgIds ids, object msg)
        {
            this.ids = ids;
            this.msg = msg;
        }
    }
}
