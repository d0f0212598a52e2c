/*
 * One step of a task run by MsgCmdManager: a connect step or a message step, with its ack handler,
 * its timeout and the replies collected so far.
 */
using System.Collections;

namespace Eldeto.Common
{
    /// <summary>
    /// 任务中的一条命令: 连接, 发送消息并等应答, 或只等应答(CmdNull)
    /// </summary>
    public class MsgCmdItem
    {
        public enum CmdType
        {
            MSG,
            CMD_CONNECT,
        }

        public int ID;
        public object msg;
        public CmdType cmdType;
        // 收到的应答; 失败时最后一个是CmdError
        public ArrayList msgRecvAry = new ArrayList();

        internal AckMsgHandler onAck;
        /// <summary>
        /// Zero or less means send only, without waiting for an ack.
        /// </summary>
        internal int timeoutMs;
        internal bool callOnCmdReady;

        /// <summary>
        /// Has no message and a zero timeout; MsgCmdManager fails such a step with SEND_FAILED.
        /// </summary>
        public MsgCmdItem(int id)
            : this(id, null, null, 0)
        {
        }

        public MsgCmdItem(int id, object msg, AckMsgHandler onAck, int timeoutMs, CmdType type = CmdType.MSG, bool callOnCmdReady = false)
        {
            this.ID = id;
            this.msg = msg;
            this.onAck = onAck;
            this.timeoutMs = timeoutMs;
            this.cmdType = type;
            this.callOnCmdReady = callOnCmdReady;
        }

        public override string ToString()
        {
            return string.Format("MsgCmdItem[{0}] {1} {2}, recv {3}", ID, cmdType, msg != null ? msg.GetType().Name : "null", msgRecvAry.Count);
        }
    }
}
