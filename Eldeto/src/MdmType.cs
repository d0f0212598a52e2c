/// <summary>
/// 主消息号
/// </summary>
public enum MdmType : byte
{
    // 客户端内部的连接状态消息
    MDM_ID_WP_CLIENT_NET_STATE = Eldeto.Common.Config.Const.WPClient_MAIN_TASK,
    // 大厅服务器
    MDM_ID_WP_LIBO_WPSERVER = Eldeto.Common.WpMsgs.WPS_SERVER_MSG,
}
