/*
 * Command that sends nothing and only lists message ids to wait for. IsWaitingFor compares the
 * main and sub id against each listed pair. A null list becomes empty, so nothing matches.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 空命令: 不发送, 只等其中一个消息到达
    /// </summary>
    public class CmdNull
    {
        internal readonly Pub.TMsgIds[] waitFor;

        public CmdNull(params Pub.TMsgIds[] waitFor)
        {
            this.waitFor = waitFor ?? new Pub.TMsgIds[0];
        }

        internal bool IsWaitingFor(Pub.TMsgIds ids)
        {
            foreach (Pub.TMsgIds w in waitFor)
            {
                if (w.idMain == ids.idMain && w.idSub == ids.idSub)
                    return true;
            }
            return false;
        }

        public override string ToString()
        {
            return "CmdNull " + string.Join<Pub.TMsgIds>(" ", waitFor);
        }
    }
}
