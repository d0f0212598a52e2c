/*
 * Names the message numbers the hall handles, each group led by its main number with sub numbers
 * under it: the central server's proxy request and reply under 2, the plaza server's messages
 * under WpMsgs.WPS_SERVER_MSG, and the registration server's register and fast-register pairs
 * under 5. The plaza names alias WpMsgs constants, so a received number compares equal under
 * either name.
 */
using Eldeto.Common;

namespace com.eldeto.Biying3
{
    /// <summary>
    /// 大厅模块处理的消息号: 中心服务器(2), 代理/大厅服务器(3, 同 WpMsgs), 注册服务器(5)
    /// </summary>
    public class network
    {
        // 中心服务器
        public const byte WP_WSERVER_MSG = 2;
        /// <summary>
        /// The same sub numbers recur under SR_LOGON_MSG (1 and 2 there too), so a sub number has
        /// meaning only together with its main number.
        /// </summary>
        public const byte WP_WSERVER_REQUEST_PROXY = 1;
        public const byte WP_WSERVER_REQUEST_PROXY_RET = 2;

        // 代理/大厅服务器
        public const byte WP_PLAZA_MSG = WpMsgs.WPS_SERVER_MSG;
        /// <summary>
        /// Each alias takes its WpMsgs value when this compiles, so the two names cannot drift
        /// apart; every aliased value must fit in a byte or the declaration does not compile.
        /// </summary>
        public const byte WP_WPSERVER_MAINSERVER_RET = WpMsgs.WP_MSG_ID_CONNECT_MS_RET;
        public const byte WP_WPSERVER_CHECK_HALL_VER_RET = WpMsgs.WP_MSG_ID_CHECKHALL_VER_RET;
        public const byte WP_WPSERVER_LOGIN_RET = WpMsgs.WP_MSG_ID_LOGIN_RET;
        public const byte WP_WPSERVER_LOGIN_USERDATA = WpMsgs.WP_MSG_ID_USERDATA;
        public const byte WP_WSERVER_3rdPartyData_Proxy = WpMsgs.WP_MSG_ID_3RDPARTYDATA_PROXY;
        public const byte WP_WPSERVER_CONNECTGS_SIMPLE_RET = WpMsgs.WP_MSG_ID_CONNECT_GS_SIMPLE_RET;
        public const byte WP_WPSERVER_SERVERLIST = WpMsgs.WP_MSG_ID_SERVERLIST_RET;
        public const byte WP_WPSERVER_HALLLOGIN_RET = WpMsgs.WP_MSG_ID_HALL_LOGIN_RET;
        public const byte WP_WPSERVER_HALLLOCK = WpMsgs.WP_MSG_ID_HALL_LOCK;
        public const byte WP_WPSERVER_YOURGAMEDATA22 = WpMsgs.WP_MSG_ID_HALL_YOURGAMEDATA22;
        public const byte WP_WPSERVER_HALLUSERDATA22 = WpMsgs.WP_MSG_ID_HALL_USERDATA22;
        public const byte WP_WPSERVER_HALLSERVERINFO21 = WpMsgs.WP_MSG_ID_HALL_SERVERINFO21;
        public const byte WP_WPSERVER_HALLSERVERINFOEX = WpMsgs.WP_MSG_ID_HALL_SERVERINFOEX;
        public const byte WP_WPSERVER_HALLREQUESTTYPE = WpMsgs.WP_MSG_ID_HALL_REQUESTTYPE;
        public const byte WP_WPSERVER_HALLMSGEX = WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX;
        public const byte WP_BANK_USER_LEFT = WpMsgs.WP_MSG_ID_HALL_USERLEFT;
        public const byte WP_WPSERVER_HALLMSG = WpMsgs.WP_MSG_ID_HALL_HINT_MSG;
        public const byte WP_WPSERVER_SERVERLISTEX = WpMsgs.WP_MSG_ID_SERVERLIST_EX_RET;
        public const byte WP_WSERVER_USER_COMMON_INFO_RES = WpMsgs.WP_MSG_ID_USER_COMMONINFO_RES;
        public const byte WP_WSERVER_GAME_CUSTOMER_INFO_RES = WpMsgs.WP_MSG_ID_GAMECUSTOMERINFO_RES;
        public const byte WP_WSERVER_CHANGE_PSW_RESP = WpMsgs.WP_MSG_ID_PSWCHANGE_RESP;
        public const byte WP_WSERVER_MODIFY_INFO_ERS = WpMsgs.WP_MSG_ID_MODIFY_INFO_RES;
        public const byte WP_WSERVER_UPDATE_SPECIAL = WpMsgs.WP_MSG_ID_HALL_UPDATESPECIAL;
        public const byte WP_WPSERVER_RESP_EXTRA_INFO = WpMsgs.WP_MSG_ID_RESP_EXTRAINFO;
        public const byte WP_WPSERVER_SCORE_LIMIT_LIST = WpMsgs.WP_MSG_ID_SCORELIMIT_LIST;
        public const byte WP_WPSERVER_GSUSER_RESP = WpMsgs.WP_MSG_ID_GS_USERS_RESP;
        public const byte WP_BANK_ASK_REQUEST_CUT_SERVER = WpMsgs.WP_MSG_ID_SERVER_CUT;
        public const byte WP_WSERVER_USER_DATA_EX_RESP = WpMsgs.WP_MSG_ID_USERDATA_EX_RESP;
        public const byte WP_WSERVER_LOGIN_PRISE_IFNO_RESP = WpMsgs.WP_MSG_ID_RESP_LOGINPRISEINFO;
        public const byte WP_WPSERVER_HALLQUENE_CONFIRM = WpMsgs.WP_MSG_ID_HALL_QUENE_CONFIRM;
        public const byte WP_WP_USER_VIP_UPDATE = WpMsgs.WP_MSG_ID_VIP_UPDATE;
        public const byte WP_WP_GOLD_INGOTS_RESP = WpMsgs.WP_MSG_ID_USER_GOLDINGOTS_RESP;
        /// <summary>
        /// The number behind _WPServer_Dashifeng_Update, whose summary names
        /// WP_MSG_ID_USER_DASHIFENG_UPDATE.
        /// </summary>
        public const byte WP_WPSERVER_DASHIFEN_UPDATE = WpMsgs.WP_MSG_ID_USER_DASHIFENG_UPDATE;

        // 注册服务器
        public const byte SR_LOGON_MSG = 5;
        /// <summary>
        /// Register and fast-register each pair a request with a result one higher under
        /// SR_LOGON_MSG: 1 and 2, 3 and 4.
        /// </summary>
        public const byte SR_REGISTER = 1;
        public const byte SR_REGISTER_RESULT = 2;
        public const byte SR_FAST_REGIST = 3;
        public const byte SR_FAST_REGIST_RESULT = 4;
    }
}
