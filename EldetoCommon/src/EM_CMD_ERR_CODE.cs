namespace Eldeto.Common
{
    /// <summary>
    /// 任务中一条命令的错误
    /// </summary>
    public enum EM_CMD_ERR_CODE
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no named member.
        /// </summary>
        TIMEOUT = 1,        // 等应答超时
        CONNECT_FAILED,     // 连接失败
        SEND_FAILED,        // 发送失败(不在消息表中或连接已断)
        ACK_HANDLER_ERROR,  // 应答处理函数出错
    }
}
