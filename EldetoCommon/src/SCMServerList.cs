/*
 * A shared list of server nodes guarded by locking the list itself; GetServers returns a copy, so
 * callers can iterate it while other threads add or clear.
 */
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 登录时收到的本游戏积分房服务器
    /// </summary>
    public class SCMServerList
    {
        public static readonly SCMServerList Singleton = new SCMServerList();
        private List<ServerNode> m_nodes = new List<ServerNode>();

        public void Clear()
        {
            lock (m_nodes) m_nodes.Clear();
        }

        public void AddNode(ServerNode node)
        {
            lock (m_nodes) m_nodes.Add(node);
        }

        public List<ServerNode> GetServers()
        {
            lock (m_nodes) return new List<ServerNode>(m_nodes);
        }
    }
}
