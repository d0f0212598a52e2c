using Eldeto.Common;

/// <summary>
/// 配置缓存协议的主消息号
/// </summary>
public enum ENUM_MSG_CONFIG
{
    /// <summary>
    /// ConfigVersionHelper checks this main id before it reads a version reply.
    /// </summary>
    WP_CONFIG_MAIN = WpMsgs.WPS_SERVER_MSG,  // 3
}
