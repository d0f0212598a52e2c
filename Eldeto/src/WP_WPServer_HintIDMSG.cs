/// <summary>
/// 大厅提示消息的子消息号
/// </summary>
public enum WP_WPServer_HintIDMSG : byte
{
    /// <summary>
    /// The value follows the WpMsgs constant; the byte base type requires it to fit in a byte.
    /// </summary>
    WP_SUBID_HINT_MSG_EX = Eldeto.Common.WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX,
}
