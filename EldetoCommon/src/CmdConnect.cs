/*
 * Connect command holding a host text and a port. The uint overload turns the address into text
 * with Utils.IpString before storing it.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 连接命令: 任务中连接host:port
    /// </summary>
    public class CmdConnect
    {
        public string host;
        public int port;

        public CmdConnect(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public CmdConnect(uint ip, int port)
            : this(Utils.IpString(ip), port)
        {
        }

        public override string ToString()
        {
            return string.Format("CmdConnect {0}:{1}", host, port);
        }
    }
}
