/*
 * Defines the sub-message ids for config messages. Each value is taken directly from a WpMsgs
 * constant, so it follows that table. CHILD_SERVERVER is the id ConfigVersionHelper matches for
 * version replies.
 */
using Eldeto.Common;

/// <summary>
/// 配置缓存协议的子消息号
/// </summary>
public enum ENUM_CFG_CHILD_MSG
{
    CHILD_SERVERVER = WpMsgs.WP_MSG_ID_CONFIGVERSION_RESP,          // 231 服务器版本
    CHILD_SHOP = WpMsgs.WP_MSG_ID_SHOP_CONFIG_INFO,                 // 235 商店
    CHILD_CLASSRIGHT = WpMsgs.WP_MSG_ID_VIP_CONFIG_CLASSRIGHT_INFO, // 237 VIP等级权益
    CHILD_VIPRIGHT = WpMsgs.WP_MSG_ID_VIP_CONFIG_RIGHT_INFO,        // 238 VIP权益
    CHILD_VIPCARD = WpMsgs.WP_MSG_ID_VIP_CONFIG_CARD_INFO,          // 239 VIP卡
}
