/*
 * Immutable failure record holding an EM_CMD_ERR_CODE, a text and the elapsed milliseconds. The
 * text has no getter; it shows only in ToString, which prints all three.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 命令失败时放进msgRecvAry的错误
    /// </summary>
    public class CmdError
    {
        private EM_CMD_ERR_CODE m_code;
        private string m_info;
        private int m_ms;

        public CmdError(EM_CMD_ERR_CODE code, string info, int ms)
        {
            m_code = code;
            m_info = info;
            m_ms = ms;
        }

        public EM_CMD_ERR_CODE ErrorCode { get { return m_code; } }

        // 出错时已用去的毫秒数
        public int MilliSeconds { get { return m_ms; } }

        public override string ToString()
        {
            return string.Format("CmdError: {0} {1} ({2}ms)", m_code, m_info, m_ms);
        }
    }
}
