/*
 * Hall sub-message IDs as a byte enum, each value copied from the matching WpMsgs constant.
 */
using Eldeto.Common;

namespace ObnoRio
{
    /// <summary>
    /// 大厅子消息号
    /// </summary>
    public enum Sub : byte
    {
        BIND_MOBILE_RESP = WpMsgs.WP_MSG_ID_BIND_MOBILE_RESP,
        WPSERVER_HINT_MSG = WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX,
        MODIFY_INFO_RES = WpMsgs.WP_MSG_ID_MODIFY_INFO_RES,
        CHANGE_LOGO_RESP = WpMsgs.WP_MSG_ID_CHANGE_LOGO_RESP,
    }
}
