/*
 * Lists the one-byte message ids of the main message set, grouped by feature, plus a few internal
 * proxy settings. WPS_SERVER_MSG, the set's own id, shares 0x03 with CHECKHALL_VER, so set ids and
 * message ids must not be compared with each other. Many features pair a request with a reply one
 * above it. The declarations are not in numeric order, so check every value before adding one. All
 * values are const, so C# copies the numbers into any code compiled against them, and that code
 * must be rebuilt if a value changes.
 */
using System.Collections.Generic;
using Eldeto.Common;

namespace Eldeto.Common
{
    public class WpMsgs : BasePacker
    {
	#region GameMsgTypes

        /// <summary>
        /// WpMsgs2 uses 0x08 for its own set and starts its ids again at 0x01, the same value as
        /// CONNECT_MS here. An id only identifies a message together with its set.
        /// </summary>
        public const byte WPS_SERVER_MSG= 0x03;		///in-server msg
        //MS
        /*****************************
        * 	Login OR Register Msg 
        ******************************/

        /*
         *	Client request to connect Game Server
         */
        public const byte WP_MSG_ID_CONNECT_MS = 0x01;		///Connect_MS
        /// <summary>
        /// Each reply here is its request plus one: 0x01 is answered by 0x02, and CHECKHALL_VER
        /// 0x03 by 0x04.
        /// </summary>
        public const byte WP_MSG_ID_CONNECT_MS_RET = 0x02;	///Connect_MS_RET
        public const byte WP_MSG_ID_CHECKHALL_VER = 0x03;		///CHECKHALL_VER
        public const byte WP_MSG_ID_CHECKHALL_VER_RET = 0x04;	///CHECKHALL_VER_RET



        /*
         *	Client try to login
         */
        public const byte WP_MSG_ID_LOGIN = 0x05;		///Login				(WPClient.Login)
        /// <summary>
        /// LOGIN 5 is answered by 6. The values 8 and 9, between USERDATA 7 and the third-party ids
        /// at 10, belong to the jetton pair declared near the end of the file.
        /// </summary>
        public const byte WP_MSG_ID_LOGIN_RET = 0x06;	///Login_Ret				(WPClient.Login_Ret)
        public const byte WP_MSG_ID_USERDATA = 0x07;	///var.UserData

        /// <summary>
        /// From here the values are written in decimal rather than hex; 10 and 0x0A are the same
        /// byte. No constant takes 14, between this block and LOGIN_MD5 15.
        /// </summary>
        public const byte WP_MSG_ID_LOGIN_3RDPARTY = 10;  // 第三方登陆 
        public const byte WP_MSG_ID_3RDPARTYDATA_COMMON = 11;  // 通用第三方登陆
        public const byte WP_MSG_ID_3RDPARTYDATA_SPECIAL = 12; // 特殊第三方登陆，不能返回userdata 第三方数据采用的是1352MD5 
        public const byte WP_MSG_ID_3RDPARTYDATA_PROXY = 13;  // 外挂数据








        /*****************************
         *	手机可信任登陆 
         *****************************/
        public const byte WP_MSG_ID_LOGIN_MD5 = 15;


        /*****************************
         *	Bind Mobile 
         ******************************/

        //WP_MSG_ID_BIND_MOBILE_REQ -----> WP_MSG_ID_BIND_MOBILE_RESP 
        //WPServer_Bind_Mobile_Req -----> WPServer_Bind_Mobile_Resp
        //1. 绑定关系 bMsg->byOP == BIND_TYPE_BIND ------> radius数据库
        //2. 解绑 bMsg->byOP == BIND_TYPE_UNBIND
        //3. 修改 bMsg->byOP == BIND_TYPE_MODIFY

        public const byte WP_MSG_ID_BIND_MOBILE_REQ = 16;
        /// <summary>
        /// 16 to 21 form three request/reply pairs in a row, each reply one above its request. No
        /// constant in this class takes 22 to 29.
        /// </summary>
        public const byte WP_MSG_ID_BIND_MOBILE_RESP = 17;


        //WP_MSG_ID_BIND_MAC_REQ ------> WP_MSG_ID_BIND_MAC_RESP
        //WPServer_Bind_Mac_Req------>WPServer_Bind_Mac_Resp 
        public const byte WP_MSG_ID_BIND_MAC_REQ = 18;
        public const byte WP_MSG_ID_BIND_MAC_RESP = 19;


        //WP_MSG_ID_BIND_MAC_GETCODE ------> WP_MSG_ID_BIND_MAX_GETCODE_RES 
        //WPServer_Bind_Mac_GetCode -----> WPServer_Bind_Mac_GetCode_Res
        public const byte WP_MSG_ID_BIND_MAC_GETCODE = 20;
        /// <summary>
        /// 21 closes the binding block. The next value in use, 30, is CONNECT_GS_SIMPLE, declared
        /// much further down.
        /// </summary>
        public const byte WP_MSG_ID_BIND_MAX_GETCODE_RES = 21;




        /*
         *	Request For Kind List
         */
        public const byte WP_MSG_ID_REQ_SERVERLIST = 32;		///Req_ServerList			(WPClient.Request_ServerList)
        /// <summary>
        /// 33 answers REQ_SERVERLIST 32. SERVERLIST_EX_RET uses the separate value 79 in the hall
        /// block.
        /// </summary>
        public const byte WP_MSG_ID_SERVERLIST_RET = 33;		///Ret_ServerList				(player.ServerList)

        /*
         *	Client request to connect Kind Server
         */
        public const byte WP_MSG_ID_CONNECT_GS = 34;			///Connect_GS				(WPClient.Connect_GS)
        /// <summary>
        /// 34/35 and the simple pair 30/31 are both answered one above. Both connect request
        /// classes pack the same fields: uint address, uint port and ushort game id, 10 bytes in
        /// all.
        /// </summary>
        public const byte WP_MSG_ID_CONNECT_GS_RET = 35;		///Connect_GS_RET			(WPClient.Connect_GS_Ret)
        public const byte WP_MSG_ID_HALL_LOGIN = 36;			///HALL_LOGIN		
        public const byte WP_MSG_ID_HALL_LOGIN_RET = 37;		///HALL_LOGIN_RET

        /// <summary>
        /// From 38 on, the hall ids mostly rise by one per line, but several are placed out of
        /// order, so search by value before picking a new id.
        /// </summary>
        public const byte WP_MSG_ID_HALL_LOCK = 38;			///WP_MSG_ID_HALL_LOCK
        public const byte WP_MSG_ID_HALL_YOURGAMEDATA22 = 39;		///my scoreinfo							(ScoreInfo22)
        public const byte WP_MSG_ID_HALL_USERDATA22 = 40;			///my  var22							(var22)
        public const byte WP_MSG_ID_HALL_PLAYINGROOM = 41;		///playing room
        public const byte WP_MSG_ID_HALL_SERVERINFO21 = 42;		///room info			(RoomInfo21)
        public const byte WP_MSG_ID_HALL_LOCKROOM = 43;		///Lock your seat	
        public const byte WP_MSG_ID_HALL_SERVERINFOEX = 44;		///room info			(RoomInfo21)
        public const byte WP_MSG_ID_HALL_USERCOMEINROOM_PSW = 45;		///room info			(RoomInfo21)
        public const byte WP_MSG_ID_HALL_USER_CUTGAMESERVER = 46;
        public const byte WP_MSG_ID_HALL_USER_CUTGAMESERVER_RET = 47;
        public const byte WP_MSG_ID_HALL_REQUESTTYPE = 48;
        public const byte WP_MSG_ID_HALL_RESPONDTYPE = 49;
        public const byte WP_MSG_ID_HALL_HINT_MSG_EX = 50;
        public const byte WP_MSG_ID_HALL_CUTUSER_RETURN = 51;
        public const byte WP_MSG_ID_HALL_USERCOMEINROOM = 52;
        /// <summary>
        /// 94 and 95 are declared next to 52 and 53, not in numeric order.
        /// </summary>
        public const byte WP_MSG_ID_HALL_USERCOMEINROOM_EX = 94;
        public const byte WP_MSG_ID_HALL_WATCHERCOMEIN_EX = 95;
        public const byte WP_MSG_ID_HALL_WATCHERCOMEIN = 53;
        public const byte WP_MSG_ID_HALL_USERLEFTROOM = 54;
        public const byte WP_MSG_ID_HALL_USERLEFT = 55;
        public const byte WP_MSG_ID_HALL_COMEIN_ROOM = 56;
        public const byte WP_MSG_ID_HALL_COMEIN_ROOM_PSW = 57;
        public const byte WP_MSG_ID_HALL_COMEINWATCHER = 58;
        public const byte WP_MSG_ID_HALL_COMEINWATCHER_PSW = 59;
        public const byte WP_MSG_ID_HALL_ROOMMASTER = 60;
        public const byte WP_MSG_ID_HALL_COMEINROOM_FAIL = 61;
        public const byte WP_MSG_ID_HALL_ROOM_LEFT = 62;
        public const byte WP_MSG_ID_HALL_YOULEFTROOM = 63;
        public const byte WP_MSG_ID_HALL_YOULEFTROOM_SCORE = 64;
        public const byte WP_MSG_ID_HALL_CONFIG29 = 65;
        public const byte WP_MSG_ID_HALL_HINT_MSG = 66;
        public const byte WP_MSG_ID_HALL_COMEINROOM_FAIL21 = 67;
        public const byte WP_MSG_ID_HALL_USERCUT = 68;
        public const byte WP_MSG_ID_HALL_CUTUSERLOGIN = 69;
        public const byte WP_MSG_ID_HALL_USERINVITE = 70;
        public const byte WP_MSG_ID_HALL_KICKUSER = 71;
        public const byte WP_MSG_ID_HALL_SELF_COMEIN_ROOM = 72;
        public const byte WP_MSG_ID_HALL_ROOMINFO_REQ = 73;
        public const byte WP_MSG_ID_HALL_USERINFO_RESP = 74;
        public const byte WP_MSG_ID_HALL_TABLE_RESP = 75;
        public const byte WP_MSG_ID_HALL_WATCHERUSER_RESP = 76;
        public const byte WP_MSG_ID_HALL_LOCKTABLE_RESP = 77;
        /// <summary>
        /// 79 follows 77 here because 78, HALL_SPECIAL_LEFTROOM, is declared near the end of the
        /// file.
        /// </summary>
        public const byte WP_MSG_ID_SERVERLIST_EX_RET = 79;
        public const byte WP_MSG_ID_HALL_UPDATEEMONEY = 80;
        public const byte WP_MSG_ID_HALL_UPDATE_EXPERIENCE = 81;
        public const byte WP_MSG_ID_HALL_ROOM_IAMREADY = 82;
        public const byte WP_MSG_ID_HALL_USERREADY = 83;
        public const byte WP_MSG_ID_HALL_GAMEBEGIN = 84;
        public const byte WP_MSG_ID_HALL_GAMEEND = 85;
        public const byte WP_MSG_ID_ROOM_USERCHAT = 86;
        public const byte WP_MSG_ID_PRIVATE_CHAT = 87;
        public const byte WP_MSG_ID_HALL_REQUEST_USERMONEY = 88;
        public const byte WP_MSG_ID_HALL_RESP_USERMONEY = 89;
        public const byte WP_MSG_ID_HALL_TABLEUSER = 90;
        /// <summary>
        /// 93 sits next to TABLEUSER 90. The find-seat pair 91/92 follows, and 94 and 95 are taken
        /// above.
        /// </summary>
        public const byte WP_MSG_ID_HALL_TABLEUSER_EX = 93;
        public const byte WP_MSG_ID_HALL_FINDSEAT = 91;
        public const byte WP_MSG_ID_HALL_FINDSEAT_RES = 92;

        /// <summary>
        /// 96 to 101 are three bank pairs for draw, save and password change, each result one above
        /// its message.
        /// </summary>
        public const byte WP_MSG_ID_BANK_DRAW_MONEY_MSG = 96;
        public const byte WP_MSG_ID_BANK_DRAW_MONEY_RESULT = 97;
        public const byte WP_MSG_ID_BANK_SAVE_MONEY_MSG = 98;
        public const byte WP_MSG_ID_BANK_SAVE_MONEY_RESULT = 99;
        public const byte WP_MSG_ID_BANK_CHANGE_PSW_MSG = 100;
        public const byte WP_MSG_ID_BANK_CHANGE_PSW_RESULT = 101;

        //银行业务新接口
        /******************************************************************************
         * 修改银行密码
         * 		MSG_PSWCHANGE_REQ WPServer_PSWChange // 请求修改银行密码
         * 		MSG_PSWCHANGE_RESP WPServer_PSWChange_Result // WPServer_PSWChange_Resul
         ******************************************************************************/
        public const byte WP_MSG_ID_PSWCHANGE_REQ = 110;
        /// <summary>
        /// The newer password-change pair takes 110/111, apart from BANK_CHANGE_PSW 100/101. It is
        /// declared before 102 to 109 even though its values are higher.
        /// </summary>
        public const byte WP_MSG_ID_PSWCHANGE_RESP = 111;




        /// <summary>
        /// 102 to 105 are two request/reply pairs, each reply one above its request.
        /// </summary>
        public const byte WP_MSG_ID_GETUSER_COMMONINFO = 102;		///智慧的 s       获得玩家信息
        public const byte WP_MSG_ID_USER_COMMONINFO_RES = 103;		///智慧的 s      回应玩家信息

        public const byte WP_MSG_ID_GET_GAMECUSTOMERINFO = 104;		///智慧的 s       ,委拖查询老板信息
        public const byte WP_MSG_ID_GAMECUSTOMERINFO_RES = 105;		///智慧的 s       ,老板信息返回


        public const byte WP_MSG_ID_BROADCASTEX_MESSAGE = 107;		///喇叭
                                                                    //大厅公告协议
        public const byte WP_MSG_ID_NOTICE_REQ = 108;   //公告
        /// <summary>
        /// 108/109 is declared between 107 and 106, so a search by position misses 106, which
        /// appears only after 194.
        /// </summary>
        public const byte WP_MSG_ID_NOTICE_RESP = 109;

        // 普通物品使用请求 (步兵协议格式)
        public const byte WP_MSG_ID_USE_ITEM_STR_REQ = 194;
        /// <summary>
        /// 106 belongs between 105 and 107 by value but is declared here, after 194.
        /// </summary>
        public const byte WP_MSG_ID_BROADCAST_MESSAGE = 106;		///智慧的未使用

        /**********************
         * 玩家资料更换头像
         **********************/
        //请求修改用户信息
        public const byte WP_MSG_ID_USERDATA_EX_REQ = 151;
        //修改用户信息回应
        public const byte WP_MSG_ID_USERDATA_EX_RESP = 152;


        //更改头像
        public const byte WP_MSG_ID_CHANGE_LOGO_REQ = 153;
        /// <summary>
        /// 153 to 156 are two request/reply pairs that follow 151/152. 157 below has no reply
        /// constant in this class.
        /// </summary>
        public const byte WP_MSG_ID_CHANGE_LOGO_RESP = 154;

        //完善资料
        public const byte WP_MSG_ID_PERFECT_AWARDINFO_REQ = 155;
        public const byte WP_MSG_ID_PERFECT_AWARDINFO_RESP = 156;

        /**********************
         * 内部比赛服务器列表
         **********************/
        public const byte WP_MSG_ID_MATCH_SERVER_LIST_REQ = 157;

        //获取用户的特殊效果
        public const byte WP_MSG_ID_USER_EFFECT_LIST_REQ = 193;



        /// <summary>
        /// 112/113 and, later, 115 to 118 are pairs with each reply one above its request. 114
        /// between them stands alone.
        /// </summary>
        public const byte WP_MSG_ID_MODIFY_INFO = 112;		///修改玩家资料
        public const byte WP_MSG_ID_MODIFY_INFO_RES = 113;		///修改成功


        public const byte WP_MSG_ID_PROXY_MESSAGE = 114;			// proxy for MoreServer Message


        public const byte WP_MSG_ID_GETCHECKCODE = 115;			///获取验证码。
        public const byte WP_MSG_ID_GETCHECKCODE_RES = 116;		///返回获取验证码。

        public const byte WP_MSG_ID_GETNEWPASSWORD = 117;		///取回密码。
        public const byte WP_MSG_ID_GETNEWPASSWORD_RES = 118;		///返回取回密码。

        public const byte WP_MSG_ID_HALL_PORPERTYEX = 119;			///WPServerRoomInfo2
        public const byte WP_MSG_ID_HALL_FINDSEATEX = 120;			///找座位

        public const byte WP_MSG_ID_GET_BINDINFO = 121;			// 接口获取绑定信息
        /// <summary>
        /// 122 answers GET_BINDINFO 121. 123 and 124 after it have no partner constant.
        /// </summary>
        public const byte WP_MSG_ID_GET_BINDINFO_RES_2 = 122;

        public const byte WP_MSG_ID_MOBILE_BIND_USERID = 123;         // 手机绑定账号

        public const byte WP_MSG_ID_HALL_UPDATESPECIAL = 124;   // 更新除金币外的特殊货币

        public const byte WP_MSG_ID_GET_EXTRAINFO = 125;		// 请求附件信息
        /// <summary>
        /// 125/126 ends this run. No constant takes 127, and 128 to 136 are declared further down.
        /// </summary>
        public const byte WP_MSG_ID_RESP_EXTRAINFO = 126;		// 返回附件信息




        /// <summary>
        /// 144 to 147 form one block. No constant in this class takes 143, 148 or 149.
        /// </summary>
        public const byte WP_MSG_ID_SERVER_CUT = 144;  // server active cut client network
        public const byte WP_MSG_ID_HEART_RATE = 145;  // net heart package exchange 
        public const byte WP_MSG_ID_CLIENT_ROOM_INDEX = 146; // response select room index
        public const byte WP_MSG_ID_UPDATE_ROOMSTATE = 147;  // 更换房间状态



        /// <summary>
        /// 158 is declared here, away from 151 to 157. 159 stays free before the login-prize ids
        /// that start at 160.
        /// </summary>
        public const byte WP_MSG_ID_HEART_RATE_EX = 158; //增加对大厅的心跳. 
        /// <summary>
        /// 78 fills the gap between HALL_LOCKTABLE_RESP 77 and SERVERLIST_EX_RET 79, both declared
        /// in the hall block.
        /// </summary>
        public const byte WP_MSG_ID_HALL_SPECIAL_LEFTROOM = 78;   // 不管是否在游戏状态下均可牌桌上提起		

        /// <summary>
        /// 8 and 9 fill the gap between USERDATA 7 and the third-party ids that start at 10.
        /// </summary>
        public const byte WP_MSG_ID_GET_JETTONMONEY				= 8;	///add&chip
        public const byte WP_MSG_ID_RES_JETTONMONEY				= 9;
        
        /// for new server list and connection schema
        public const byte WP_MSG_ID_CONNECT_GS_SIMPLE           = 30;  	///WPServer_CONNECT_GS_SIMPLE		(WPClient.Connect_GS)
        /// <summary>
        /// The simple connect pair takes 30/31, just below REQ_SERVERLIST 32. Its request class
        /// packs 4 + 4 + 2 = 10 bytes.
        /// </summary>
        public const byte WP_MSG_ID_CONNECT_GS_SIMPLE_RET       = 31;   ///WPServer_CONNECT_GS_SIMPLE_RET	(WPClient.Connect_GS_Ret)

        
        /// <summary>
        /// 130 is declared before 128 and 129, so the order of declaration here does not follow the
        /// values.
        /// </summary>
        public const byte WP_MSG_ID_SCORELIMIT_LIST				= 130;	///to notifier the client send msg "130"
        public const byte WP_MSG_ID_GAMEFEE				        = 128;	///show the gamefee info
        public const byte WP_MSG_ID_ONLINEFEE				    = 129;	///show the gamefee info

        public const byte WP_MSG_ID_REQ_GAMEUSER_NUM            = 131;
        /// <summary>
        /// 131/132 and 133/134 keep the pattern of a reply one above its request.
        /// </summary>
        public const byte WP_MSG_ID_RESP_GAMEUSER_NUM           = 132;


        public const byte WP_MSG_ID_MATCH_RANK_REQ              = 133;  //比赛排名请求
        public const byte WP_MSG_ID_MATCH_RANK_LIST             = 134;  //比赛排名信息
                                                                        //玩家密码修改

        public const byte WP_MSG_ID_CHANGEPSW                   = 135;
        public const byte WP_MSG_ID_CHANGEPSW_RES               = 136;

        /// <summary>
        /// 150 is declared among the 135 to 142 ids. 143 stays free, and 151 onward is declared
        /// earlier in the file.
        /// </summary>
        public const byte WP_MSG__HALL_GSLOGINMSG               = 150;
        //玩家邮件功能
        //请求邮件内容

        public const byte WP_MSG_ID_MAIL_REQ                    = 137;


        //回应邮件列表或者要取得的邮件内容

        public const byte WP_MSG_ID_MAIL_RESP                   = 138;


        //请求信息头像
        public const byte WP_MSG_ID_REQ_PICTURE                 = 139;

        //回应头像

        public const byte WP_MSG_ID_RESP_PICTURE                = 140;

        //请求用户数量
        public const byte WP_MSG_ID_GS_USERS_REQ                = 141;

        //回应用户数量

        public const byte WP_MSG_ID_GS_USERS_RESP               = 142;

        /////////////////////////
        //转盘与每日登陆奖励


        public const byte WP_MSG_ID_ACTIVITY_REQ                = 204;
        /// <summary>
        /// 204/205 leaves 195 to 203 free. That is the longest run of values no constant here
        /// takes.
        /// </summary>
        public const byte WP_MSG_ID_ACTIVITY_RESP               = 205;

        //every login prise

        public const byte WP_MSG_ID_REQ_LOGINPRISEINFO          = 160;


        //when client login ,response prise config

        public const byte WP_MSG_ID_RESP_LOGINPRISEINFO         = 161;

        //游戏开始时的回应用于页面刷新
        public const byte WP_MSG_ID_GAMEBEGIN_RESP              = 162;
        //用于客户端告诉服务器已经点指宝箱
        public const byte WP_MSG_ID_CLICKWEALTHBOX              = 163;

        //告诉客户端宝箱内所指物品对应的CODE,物品数量，描述地址
        public const byte WP_MSG_ID_WEALTHBOX_RESP              = 164;


        //用于领取奖励.
        public const byte WP_MSG_ID_FETCH_PRISE                 = 165;
        //回应领取奖励.
        public const byte WP_MSG_ID_FETCH_PRISE_RESP            = 166;
        //确认领取物品
        public const byte WP_MSG_ID_FETCH_PRISE_ACK             = 167;


        //用于领取金钱复活.
        public const byte WP_MSG_ID_RECOVERCURY                 = 168;

        //请求vip礼金礼包及充值信息
        public const byte WP_MSG_ID_REQ_VIP_PRISE               = 169;

        //回应vip礼金礼包及充值信息
        public const byte WP_MSG_ID_RESP_VIP_PRISE              = 170;



        /////////////////////////
        //互动商店

        //商品起止条数请求
        public const byte WP_MSG_ID_SHOP_STOCK_REQ              = 171;
        //回应商品起止条数
        public const byte WP_MSG_ID_SHOP_STOCK_RESP             = 172;

        //前端商品缓存更新
        public const byte WP_MSG_ID_ITEMBAG_UPDATE              = 176;


        //道具配置缓存更新
        public const byte WP_MSG_ID_ITEM_CONFIG_INFO            = 177;

        //道具特效配置信息
        public const byte WP_MSG_ID_ITEMEFFECT_CONFIG_INFO      = 178;


        //玩家道具信息请求
        public const byte WP_MSG_ID_USER_ITEM_REQ               = 179;

        //玩家道具信息回应
        public const byte WP_MSG_ID_USER_ITEM_RESP              = 180;

        //玩家特效道具信息回应
        public const byte WP_MSG_ID_USER_EFFECT_LIST            = 181;

        //玩家道具使用请求
        public const byte WP_MSG_ID_USE_ITEM_REQ                = 182;

        //玩家道具使用回应
        public const byte WP_MSG_ID_USE_ITEM_RESP               = 183;


        //玩家表情请求
        public const byte WP_MSG_ID_SAY_ICON_REQ                = 184;

        //玩家表情回应
        public const byte WP_MSG_ID_SAY_ICON_RESP               = 185;

        //玩家表情发出, 各客户端接收
        public const byte WP_MSG_ID_SAY_ICON                    = 186;

        //踢人道具:请求
        public const byte WP_MSG_ID_ITEM_KICK_USER_REQ          = 187;

        //踢人道具:回应
        public const byte WP_MSG_ID_ITEM_KICK_USER_RESP         = 188;

        //特效道具:回应
        public const byte WP_MSG_ID_ITEM_ACTION_RESP            = 189;



        public const byte WP_MSG_ID_HALL_USERLEFTROOM_EX         = 190;					//离开房间
        /// <summary>
        /// 191 is answered by 192, one above. 193 and 194 are declared earlier in the file.
        /// </summary>
        public const byte WP_MSG_ID_SERVER_TIME                 = 191;

        //查询服务器时间戳
        public const byte WP_MSG_ID_SERVER_TIME_RESP            =192;


        /////////////////////////
        //每日任务模块
        //单条记录查询
        public const byte WP_MSG_ID_TASK_SINGLE_REQ				= 206;
        /// <summary>
        /// The reply value is worked out at compile time: 206 + 1 = 207. Both are const byte, so a
        /// sum above 255 would stop the build instead of wrapping.
        /// </summary>
        public const byte WP_MSG_ID_TASK_SINGLE_RESP			= WP_MSG_ID_TASK_SINGLE_REQ+1;
        //任务完成度查询
        public const byte WP_MSG_ID_TASK_ANTETYPE_REQ			= 208;
        /// <summary>
        /// 208 + 1 = 209. With 210/211 and 212/213 below, 206 to 213 are four pairs in a row.
        /// </summary>
        public const byte WP_MSG_ID_TASK_ANTETYPE_RESP			= WP_MSG_ID_TASK_ANTETYPE_REQ+1;
        //任务奖励情况
        public const byte WP_MSG_ID_TASK_PRISEINFO_REQ			= 210;
        public const byte WP_MSG_ID_TASK_PRISEINFO_RESP			= WP_MSG_ID_TASK_PRISEINFO_REQ+1;
        //玩家基本资料查询
        public const byte WP_MSG_ID_TASK_USERINFO_REQ			= 212;
        public const byte WP_MSG_ID_TASK_USERINFO_RESP			= WP_MSG_ID_TASK_USERINFO_REQ+1;

        //登陆提示是否弹出每日任务的面版
        public const byte WP_MSG_ID_TASK_NOTICE_STATE			= 214;

        /////////////////////////
        //任务类型奖励领取

        //玩家领取奖励类型的请求
        public const byte WP_MSG_ID_TASK_FETCHPRISE_REQ			= 215;
        //返回玩家的领奖类型
        public const byte WP_MSG_ID_TASK_FETCHPRISE_RESP		= WP_MSG_ID_TASK_FETCHPRISE_REQ+1;

        /////////////////////////
        //中间LIST
        /////////////////////////
        public const byte WP_MSG_ID_TASK_REWARD_REQ			    = 217;
        /// <summary>
        /// 217/218 is written as plain numbers rather than request + 1. 219 and 222 stay free
        /// between here and the reward ids.
        /// </summary>
        public const byte WP_MSG_ID_TASK_REWARD_RESP		    = 218;

        /////////////////////////
        //请求领取奖励
        /////////////////////////
        //请求领取
        public const byte WP_MSG_ID_TASK_REWARD_PRISE		    = 220;
        //每个人的玩家领取后返回
        public const byte WP_MSG_ID_TASK_REWARD_UPDATE		    = 221;

        /////////////////////////
        //领取奖励成功后通知客户端刷新ICON
        public const byte WP_MSG_ID_TASK_REWARD_ICONURL		    = 223;



        /////////////////////////
        //玩家报名请求
        //玩家报名
        public const byte WP_MSG_ID_HALL_QUENE_JION			    = 224;
        //报名返回信息
        public const byte WP_MSG_ID_HALL_QUENE_JOIN_RESP	    = 225;
        //报名信息广播
        public const byte WP_MSG_ID_HALL_QUENE_INFO			    = 226;
        //玩家请示队列确认
        public const byte WP_MSG_ID_HALL_QUENE_CONFIRM_REQ	    = 227;
        //服务器端将队列信息发送到客户端，并且让玩家确认
        public const byte WP_MSG_ID_HALL_QUENE_CONFIRM		    = 228;

        /////////////////////////
        //报名成功进入游戏
        public const byte WP_MSG_ID_ENTER_FINAL_MATCH		    = 229;


        /////////////////////////
        //缓存相关协议
        /////////////////////////
        public const byte WP_MSG_ID_CONFIGVERSION_REQ	        = 230;
        //缓存文件版本信息
        public const byte WP_MSG_ID_CONFIGVERSION_RESP	        = 231;

        //玩家道具缓存请求
        public const byte WP_MSG_ID_PROP_CONFIG_REQ		        = 232;

        //玩家道具缓存回应
        public const byte WP_MSG_ID_PROP_CONFIG_INFO		    = 233;


        //玩家商店缓存请求
        public const byte WP_MSG_ID_SHOP_CONFIG_REQ		        = 234;

        //玩家商店缓存回应
        public const byte WP_MSG_ID_SHOP_CONFIG_INFO		    = 235;

        //玩家VIP等级缓存请求
        public const byte WP_MSG_ID_VIP_CONFIG_REQ		        = 236;

        //玩家VIP等级缓存回应
        public const byte WP_MSG_ID_VIP_CONFIG_CLASSRIGHT_INFO  = 237;

        //玩家权限缓存回应
        public const byte WP_MSG_ID_VIP_CONFIG_RIGHT_INFO       = 238;

        //玩家会员卡缓存回应
        public const byte WP_MSG_ID_VIP_CONFIG_CARD_INFO        = 239;
        /////////////////////////
        //商店相关协议
        //购买道具
        //商品购买请求
        public const byte WP_MSG_ID_SHOP_BUY_REQ                = 240;
        //请求结果
        public const byte WP_MSG_ID_SHOP_BUY_RESP               = 241;
        /////////////////////////
        //动作
        //玩家动作请求
        public const byte WP_MSG_ID_SAY_ACTION                  =242;
        //玩家动作回应
        public const byte WP_MSG_ID_SAY_ACTION_RESP             =243;
        //VIP信息更新

        public const byte WP_MSG_ID_VIP_UPDATE                  =244;
        /////////////////////////
        //黄金相关协议
        //请求领取黄金
        public const byte WP_MSG_ID_USER_GOLDINGOTS_REQ         =245;
        //返回领取黄金
        public const byte WP_MSG_ID_USER_GOLDINGOTS_RESP        =246;
        //黄金斧头返还状态请求
        public const byte WP_MSG_ID_USER_GOLDINGOTSBACK_STAT_REQ=247;
        //返回黄金斧头返还状态请求
        public const byte WP_MSG_ID_USER_GOLDINGOTSBACK_STAT_RESP=248;
        //领取金斧头返还奖励
        public const byte WP_MSG_ID_USER_PICKUP_GOLDINGOTSBACK_REQ=249;
        //返回领取金斧头返还奖励
        public const byte WP_MSG_ID_USER_PICKUP_GOLDINGOTSBACK_RESP=250;
        /////////////////////////
        //VIP相关协议
        //vip 修改昵称请求
        public const byte WP_MSG_ID_VIP_MODIFY_NICKNAME_REQ =251;
        //VIP 修改请求返回
        public const byte WP_MSG_ID_VIP_MODIFY_NICKNAME_RESP=252;
        /////////////////////////
        //大风车相关协议
        //大风车金额更新
        public const byte WP_MSG_ID_USER_DASHIFENG_UPDATE   =253;
        //功能送(步兵物品购买流程,步兵工会协议增强版)
        public const byte WP_MSG_ID_SHOP_BUY_WITH_STR_REQ   =254;

        #endregion

        #region internal variable
        /// <summary>
        /// These internal static fields are shared by every caller in this assembly rather than
        /// held per instance. The string starts as null and the numbers as 0 until something
        /// assigns them.
        /// </summary>
        internal  static string PROXY_SERVER_IP;
        /// <summary>
        /// Keeps the address as a 32-bit number next to the text form above. Nothing in this class
        /// keeps the two in step.
        /// </summary>
        internal  static uint PROXY_SERVER_IP_DW;
        /// <summary>
        /// The port is an int here, while both connect request classes carry the port as a uint.
        /// </summary>
        internal  static int PROXY_SERVER_PORT;

        /// <summary>
        /// Set to false explicitly, which is also the default a static bool would get.
        /// </summary>
        internal static bool PROXY_IP_PORT_FIXED = false;
        #endregion

    }

}
