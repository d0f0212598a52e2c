/*
 * Gives hall-function message numbers their GAMELOGON names by aliasing WpMsgs constants, so both
 * names always carry the same byte value.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 大厅功能消息号(与WpMsgs中的同名消息一致)
    /// </summary>
    public class GAMELOGON_COMMAND
    {
        /// <summary>
        /// Task and function requests share one main message number; only the SUB_ constants below
        /// tell them apart.
        /// </summary>
        public const byte MAIN_WPSERVER_TASK = WpMsgs.WPS_SERVER_MSG;
        public const byte MAIN_WPSERVER_FUNCTION = WpMsgs.WPS_SERVER_MSG;

        /// <summary>
        /// Being const byte, each referenced WpMsgs value must be a compile-time constant that fits
        /// in a byte.
        /// </summary>
        public const byte SUB_WPSERVER_TASK_SINGLE_REQ = WpMsgs.WP_MSG_ID_TASK_SINGLE_REQ;
        public const byte SUB_WPSERVER_TASK_ANTETYPE_REQ = WpMsgs.WP_MSG_ID_TASK_ANTETYPE_REQ;
        public const byte SUB_WPSERVER_TASK_PRISEINFO_REQ = WpMsgs.WP_MSG_ID_TASK_PRISEINFO_REQ;
        public const byte SUB_WPSERVER_TASK_USERINFO_REQ = WpMsgs.WP_MSG_ID_TASK_USERINFO_REQ;
        public const byte SUB_WPSERVER_TASK_FETCHPRISE_REQ = WpMsgs.WP_MSG_ID_TASK_FETCHPRISE_REQ;
        public const byte SUB_WPSERVER_GET_CHECKCODE = WpMsgs.WP_MSG_ID_GETCHECKCODE;
        public const byte SUB_WPSERVER_GET_NEWPASSWORD = WpMsgs.WP_MSG_ID_GETNEWPASSWORD;
        public const byte SUB_WPSERVER_SAYICON_REQ = WpMsgs.WP_MSG_ID_SAY_ICON_REQ;
        public const byte SUB_WPSERVER_ITEM_KICKUSER_REQ = WpMsgs.WP_MSG_ID_ITEM_KICK_USER_REQ;
    }
}
