/*
 * Message ids that the hall UI checks, kept as byte constants. The first three are client-internal
 * values not taken from WpMsgs. Every other value aliases a WpMsgs constant, so it stays equal to
 * the id Dicts registers. The Const name often differs from the WpMsgs name;
 * SUB_GS_USER_HALL_ENTER_FAILURE_2 is WP_MSG_ID_HALL_CUTUSER_RETURN, for example. Compare values,
 * not names.
 */
namespace Eldeto.Common.Config
{
    /// <summary>
    /// 大厅界面处理的消息号(与 WpMsgs 中的同名消息一致)
    /// </summary>
    public class Const
    {
        // 客户端内部消息
        public const byte WPClient_MAIN_TASK = 1;
        public const byte WPClient_SUB_TASK_RESULT = 252;           // SCMTaskResult
        public const byte WPClient_SUB_CONNECT_STATUS = 255;        // SCMDisconnectOrHeartMissed

        // 代理/大厅服务器
        public const byte MDM_GR_LOGIN = WpMsgs.WPS_SERVER_MSG;
        public const byte WP_MDM_LOGIN_HALL_LOGIN_RET = WpMsgs.WP_MSG_ID_HALL_LOGIN_RET;
        public const byte SUB_GS_USER_HALL_ENTER_FAILURE = WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL;
        public const byte SUB_WP_GS_USER_WATCHCHAIR_FIND_SEAT_FAIL = WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL21;
        public const byte SUB_GS_USER_HALL_ENTER_FAILURE_2 = WpMsgs.WP_MSG_ID_HALL_CUTUSER_RETURN;
        public const byte WP_MDM_LOGIN_PLATFORM_USER = WpMsgs.WP_MSG_ID_HALL_USERCOMEINROOM_EX;
        public const byte SUB_GP_OPTION_ROOM_FAILURE = WpMsgs.WP_MSG_ID_HALL_HINT_MSG;
        public const byte SUB_GP_OPTION_SYSTEM_MSG = WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX;
        public const byte WPServer_SUB_Cut_User = WpMsgs.WP_MSG_ID_SERVER_CUT;
        public const byte WP_MDM_LOGIN_SYSTEM_NOTICE_STRING = WpMsgs.WP_MSG_ID_PROXY_MESSAGE;
        public const byte WP_MDM_USE_ITEM_RESP = WpMsgs.WP_MSG_ID_USE_ITEM_RESP;
        public const byte WP_MDM_USER_ITEM_RESP = WpMsgs.WP_MSG_ID_USER_ITEM_RESP;
        public const byte WP_MDM_LOGIN_MOBILE_BIND_USERID = WpMsgs.WP_MSG_ID_MOBILE_BIND_USERID;
        public const byte WPServer_SUB_CommonInfo_Resp = WpMsgs.WP_MSG_ID_USER_COMMONINFO_RES;
        public const byte WPServer_SUB_UserData_Resp = WpMsgs.WP_MSG_ID_USERDATA_EX_RESP;
        /// <summary>
        /// Dicts registers these two ids to WP_WPServer_UpdateSpecial and
        /// WP_WPServer_RespExtraInfo, in that order.
        /// </summary>
        public const byte WPServer_Sub_Honor_Loss_Changed = WpMsgs.WP_MSG_ID_HALL_UPDATESPECIAL;
        public const byte WPServer_Sub_Honor_Win_Changed = WpMsgs.WP_MSG_ID_RESP_EXTRAINFO;
        public const byte WPServer_SUB_PerfectAwardInfo_Resp = WpMsgs.WP_MSG_ID_PERFECT_AWARDINFO_RESP;
    }
}
