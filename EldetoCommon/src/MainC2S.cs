namespace Eldeto.Common
{
    /// <summary>
    /// 主消息号
    /// </summary>
    public class MainC2S
    {
        public const byte MSG_HALL = WpMsgs.WPS_SERVER_MSG;     // 代理/大厅服务器
    }
}
