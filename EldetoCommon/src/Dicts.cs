/*
 * Two-way table between message classes and their (main id, sub id) pairs, built once in the
 * private constructor of the shared Singleton. m_byName, keyed by a class's full name, serves
 * GetMsgIds when sending. m_byIds, keyed by main<<8|sub, serves GetMsgType and tells which class
 * to build when bytes arrive. add fills the name map for every listed class, but the id map only
 * for classes that declare their own unpackMsgBody. AddItem is the only public writer and locks
 * m_byName; m_byIds does not change after construction.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.eldeto.Biying3;

namespace Eldeto.Common
{
    /// <summary>
    /// 消息类 &lt;-&gt; (主消息号, 子消息号) 对照表
    /// </summary>
    public class Dicts
    {
        /// <summary>
        /// Created during static initialization of the class. The constructor is private, so this
        /// is the only instance, and the whole table below is built once and shared by every
        /// caller.
        /// </summary>
        public static readonly Dicts Singleton = new Dicts();

        /// <summary>
        /// Value kept per class name. add always stores a null handler and null ackIds; only
        /// callers of the public AddItem can attach them, and GetMsgIds reads nothing but ids.
        /// </summary>
        private class DictItem
        {
            public Pub.TMsgIds ids;
            public AckMsgHandler handler;
            public Pub.TMsgIds[] ackIds;
        }

        // 类全名 -> 消息号
        private Dictionary<string, DictItem> m_byName = new Dictionary<string, DictItem>();
        // 消息号 -> 收到时生成的类
        private Dictionary<int, Type> m_byIds = new Dictionary<int, Type>();

        /// <summary>
        /// Short names for main ids used below: every proxy, hall, bank, user, item and task entry
        /// uses WP, and every match entry uses WM.
        /// </summary>
        private const byte WP = WpMsgs.WPS_SERVER_MSG;
        private const byte WM = WmMsgs.WMATCH_SERVER_MSG;
        private const byte WP2 = WpMsgs2.WPS_SERVER_MSG2;

        /// <summary>
        /// Runs in listing order. If two entries share a class name or an id pair, the later add
        /// wins in that map, since both maps are written by index rather than Add.
        /// </summary>
        private Dicts()
        {
            // 中心服务器
            add(typeof(WCServer_Client_Request_Proxy), network.WP_WSERVER_MSG, network.WP_WSERVER_REQUEST_PROXY);
            // The center server pair and the register server entries take their ids from network
            // rather than WpMsgs.
            add(typeof(WCServer_Client_Request_Proxy_Ret), network.WP_WSERVER_MSG, network.WP_WSERVER_REQUEST_PROXY_RET);

            // 注册服务器
            add(typeof(WRServer_Register_TGIDFast), network.SR_LOGON_MSG, network.SR_FAST_REGIST);
            add(typeof(WRServer_Register_TGIDFast_Res), network.SR_LOGON_MSG, network.SR_FAST_REGIST_RESULT);
            // These register sub ids are literals. In each request and result pair listed here the
            // result id is one more than the request id: 5/6, 9/10, 16/17.
            add(typeof(WRServer_GetCheckCode_Common), network.SR_LOGON_MSG, 5);
            add(typeof(WRServer_CheckCode_Common_Res), network.SR_LOGON_MSG, 6);
            add(typeof(WRServer_Register_Quickly), network.SR_LOGON_MSG, 9);
            add(typeof(WRServer_RegisterQuickly_Res), network.SR_LOGON_MSG, 10);
            add(typeof(WRServer_GetNewPassWord_Common), network.SR_LOGON_MSG, 16);
            add(typeof(WRServer_NewPassWord_Common_Res), network.SR_LOGON_MSG, 17);

            // 代理/大厅服务器: 登录
            add(typeof(WPServer_CONNECT_MS), WP, WpMsgs.WP_MSG_ID_CONNECT_MS);
            add(typeof(WPServer_ProxyReg_Ret), WP, WpMsgs.WP_MSG_ID_CONNECT_MS_RET);
            add(typeof(WPServer_CheckHallVer), WP, WpMsgs.WP_MSG_ID_CHECKHALL_VER);
            add(typeof(WPServer_CheckHallVer_Ret), WP, WpMsgs.WP_MSG_ID_CHECKHALL_VER_RET);
            add(typeof(WPServer_Login), WP, WpMsgs.WP_MSG_ID_LOGIN);
            add(typeof(WPServer_Login_Ret), WP, WpMsgs.WP_MSG_ID_LOGIN_RET);
            add(typeof(WPServer_Login_UserData), WP, WpMsgs.WP_MSG_ID_USERDATA);
            add(typeof(WPServer_Get_JettonMoney), WP, WpMsgs.WP_MSG_ID_GET_JETTONMONEY);
            add(typeof(WPServer_Res_JettonMoney), WP, WpMsgs.WP_MSG_ID_RES_JETTONMONEY);
            add(typeof(WPServer_Login_3rdParty), WP, WpMsgs.WP_MSG_ID_LOGIN_3RDPARTY);
            add(typeof(WPServer_3rdPartyData_Common), WP, WpMsgs.WP_MSG_ID_3RDPARTYDATA_COMMON);
            add(typeof(WPServer_3rdPartyData_Special), WP, WpMsgs.WP_MSG_ID_3RDPARTYDATA_SPECIAL);
            add(typeof(WPServer_3rdPartyData_Proxy), WP, WpMsgs.WP_MSG_ID_3RDPARTYDATA_PROXY);
            add(typeof(WPServer_Login_MD5), WP, WpMsgs.WP_MSG_ID_LOGIN_MD5);
            add(typeof(WPServer_Bind_Mobile_Req), WP, WpMsgs.WP_MSG_ID_BIND_MOBILE_REQ);
            add(typeof(WPServer_Bind_Mobile_Resp), WP, WpMsgs.WP_MSG_ID_BIND_MOBILE_RESP);
            add(typeof(WPServer_Bind_Mac_Req), WP, WpMsgs.WP_MSG_ID_BIND_MAC_REQ);
            add(typeof(WPServer_Bind_Mac_Resp), WP, WpMsgs.WP_MSG_ID_BIND_MAC_RESP);
            add(typeof(WPServer_Bind_Mac_GetCode), WP, WpMsgs.WP_MSG_ID_BIND_MAC_GETCODE);
            add(typeof(WPServer_Bind_Mac_GetCode_Res), WP, WpMsgs.WP_MSG_ID_BIND_MAX_GETCODE_RES);
            add(typeof(WPServer_ReqServerList), WP, WpMsgs.WP_MSG_ID_REQ_SERVERLIST);
            add(typeof(WPServer_ServerListRet), WP, WpMsgs.WP_MSG_ID_SERVERLIST_RET);
            add(typeof(WPServer_ServerListEXRet), WP, WpMsgs.WP_MSG_ID_SERVERLIST_EX_RET);

            // 游戏服务器(经代理)
            add(typeof(WPServer_CONNECT_GS_SIMPLE), WP, WpMsgs.WP_MSG_ID_CONNECT_GS_SIMPLE);
            add(typeof(WPServer_CONNECT_GS_Simple_Ret), WP, WpMsgs.WP_MSG_ID_CONNECT_GS_SIMPLE_RET);
            add(typeof(WPServer_CONNECT_GS), WP, WpMsgs.WP_MSG_ID_CONNECT_GS);
            add(typeof(WPServer_CONNECT_GS_Ret), WP, WpMsgs.WP_MSG_ID_CONNECT_GS_RET);
            add(typeof(WPServer_HallLogin), WP, WpMsgs.WP_MSG_ID_HALL_LOGIN);
            add(typeof(WPServer_HallLogin_Ret), WP, WpMsgs.WP_MSG_ID_HALL_LOGIN_RET);
            add(typeof(WPServer_HallLock), WP, WpMsgs.WP_MSG_ID_HALL_LOCK);
            add(typeof(WPServer_YourGameData22), WP, WpMsgs.WP_MSG_ID_HALL_YOURGAMEDATA22);
            add(typeof(WPServer_Hall_UserData22), WP, WpMsgs.WP_MSG_ID_HALL_USERDATA22);
            add(typeof(WPServer_Hal_PlayingRoomList), WP, WpMsgs.WP_MSG_ID_HALL_PLAYINGROOM);
            add(typeof(WPServer_Hal_ServerInfo21), WP, WpMsgs.WP_MSG_ID_HALL_SERVERINFO21);
            add(typeof(WPServer_Hall_LockRoom), WP, WpMsgs.WP_MSG_ID_HALL_LOCKROOM);
            add(typeof(WPServer_Hal_ServerInfoEX), WP, WpMsgs.WP_MSG_ID_HALL_SERVERINFOEX);
            add(typeof(WP_WPServe_User_CutGameServer), WP, WpMsgs.WP_MSG_ID_HALL_USER_CUTGAMESERVER);
            add(typeof(WP_WPServe_User_CutGameServer_Ret), WP, WpMsgs.WP_MSG_ID_HALL_USER_CUTGAMESERVER_RET);
            add(typeof(WPServer_Hal_RequestType), WP, WpMsgs.WP_MSG_ID_HALL_REQUESTTYPE);
            add(typeof(WPServer_Hal_RespondType), WP, WpMsgs.WP_MSG_ID_HALL_RESPONDTYPE);
            // Same id as WP_WPServer_HintIDMSG.WP_SUBID_HINT_MSG_EX and
            // Const.SUB_GP_OPTION_SYSTEM_MSG, so a received extended hint is unpacked as
            // WP_WPServer_Hint_Msg_Ex.
            add(typeof(WP_WPServer_Hint_Msg_Ex), WP, WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX);
            add(typeof(WP_WPServe_CutUser_Return), WP, WpMsgs.WP_MSG_ID_HALL_CUTUSER_RETURN);
            add(typeof(WP_WPServe_UserComeInRoom), WP, WpMsgs.WP_MSG_ID_HALL_USERCOMEINROOM);
            add(typeof(WP_WPServe_WatchUserComeInRoom), WP, WpMsgs.WP_MSG_ID_HALL_WATCHERCOMEIN);
            add(typeof(WP_WPServer_UserLeftRoom), WP, WpMsgs.WP_MSG_ID_HALL_USERLEFTROOM);
            add(typeof(WP_WPServer_UserLeft), WP, WpMsgs.WP_MSG_ID_HALL_USERLEFT);
            add(typeof(WP_WPServer_ComeInRoom), WP, WpMsgs.WP_MSG_ID_HALL_COMEIN_ROOM);
            add(typeof(WP_WPServer_ComeInRoom_PSW), WP, WpMsgs.WP_MSG_ID_HALL_COMEIN_ROOM_PSW);
            add(typeof(WPServer_RoomMaster), WP, WpMsgs.WP_MSG_ID_HALL_ROOMMASTER);
            // Const calls this id SUB_GS_USER_HALL_ENTER_FAILURE. The COMEINROOM_FAIL21 entry
            // further down is its SUB_WP_GS_USER_WATCHCHAIR_FIND_SEAT_FAIL.
            add(typeof(WPServer_ComeInRoomFail), WP, WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL);
            add(typeof(WPServer_RoomLeft), WP, WpMsgs.WP_MSG_ID_HALL_ROOM_LEFT);
            add(typeof(WPServer_YouLeftRoom), WP, WpMsgs.WP_MSG_ID_HALL_YOULEFTROOM);
            add(typeof(WPServer_YouLeftRoom_Score), WP, WpMsgs.WP_MSG_ID_HALL_YOULEFTROOM_SCORE);
            add(typeof(WPServer_Config29), WP, WpMsgs.WP_MSG_ID_HALL_CONFIG29);
            // The UI side knows this plain hint id as Const.SUB_GP_OPTION_ROOM_FAILURE.
            add(typeof(WP_WPServer_Hint_Msg), WP, WpMsgs.WP_MSG_ID_HALL_HINT_MSG);
            add(typeof(WPServer_ComeInRoomFail21), WP, WpMsgs.WP_MSG_ID_HALL_COMEINROOM_FAIL21);
            add(typeof(WPServer_UserCut), WP, WpMsgs.WP_MSG_ID_HALL_USERCUT);
            add(typeof(WPServer_CutUserLogin), WP, WpMsgs.WP_MSG_ID_HALL_CUTUSERLOGIN);
            add(typeof(WPServer_Hall_Invite), WP, WpMsgs.WP_MSG_ID_HALL_USERINVITE);
            add(typeof(WPServer_Hall_KickUser), WP, WpMsgs.WP_MSG_ID_HALL_KICKUSER);
            add(typeof(WP_WPServe_SelfComeInRoom), WP, WpMsgs.WP_MSG_ID_HALL_SELF_COMEIN_ROOM);
            add(typeof(WPServer_Special_LeftRoom), WP, WpMsgs.WP_MSG_ID_HALL_SPECIAL_LEFTROOM);
            add(typeof(WP_WPServerUpdateScoreMoney), WP, WpMsgs.WP_MSG_ID_HALL_UPDATEEMONEY);
            add(typeof(WP_WPServer_UpdateExperience), WP, WpMsgs.WP_MSG_ID_HALL_UPDATE_EXPERIENCE);
            add(typeof(WPServer_Room_IamReady), WP, WpMsgs.WP_MSG_ID_HALL_ROOM_IAMREADY);
            add(typeof(WPServer_HALL_UserReady), WP, WpMsgs.WP_MSG_ID_HALL_USERREADY);
            add(typeof(WPServer_HALL_GameBegin), WP, WpMsgs.WP_MSG_ID_HALL_GAMEBEGIN);
            add(typeof(WPServer_HALL_GameEnd), WP, WpMsgs.WP_MSG_ID_HALL_GAMEEND);
            add(typeof(WPServer_HALL_UserChat), WP, WpMsgs.WP_MSG_ID_ROOM_USERCHAT);
            add(typeof(WP_MSG_ID_Private_Chat), WP, WpMsgs.WP_MSG_ID_PRIVATE_CHAT);
            add(typeof(WP_MSG_ID_Request_UserMoney), WP, WpMsgs.WP_MSG_ID_HALL_REQUEST_USERMONEY);
            add(typeof(WP_MSG_ID_Resp_UserMoney), WP, WpMsgs.WP_MSG_ID_HALL_RESP_USERMONEY);
            add(typeof(WP_MSG_ID_TableUSer), WP, WpMsgs.WP_MSG_ID_HALL_TABLEUSER);
            add(typeof(WP_WPServerFindSeat), WP, WpMsgs.WP_MSG_ID_HALL_FINDSEAT);
            add(typeof(WP_WPServerFindSeatRes), WP, WpMsgs.WP_MSG_ID_HALL_FINDSEAT_RES);
            add(typeof(WP_WPServerFindSeatEx), WP, WpMsgs.WP_MSG_ID_HALL_FINDSEATEX);
            add(typeof(WPServer_Hal_PropertyEX), WP, WpMsgs.WP_MSG_ID_HALL_PORPERTYEX);
            add(typeof(WP_MSG_ID_TableUser_EX), WP, WpMsgs.WP_MSG_ID_HALL_TABLEUSER_EX);
            // Const.WP_MDM_LOGIN_PLATFORM_USER aliases this id, so the UI constant and this class
            // refer to the same message.
            add(typeof(WP_WPServe_UserComeInRoomEX), WP, WpMsgs.WP_MSG_ID_HALL_USERCOMEINROOM_EX);
            add(typeof(WP_WPServe_WatchUserComeInRoomEX), WP, WpMsgs.WP_MSG_ID_HALL_WATCHERCOMEIN_EX);
            add(typeof(WP_WPServer_UserLeftRoomEx), WP, WpMsgs.WP_MSG_ID_HALL_USERLEFTROOM_EX);
            add(typeof(WPServer_ClientRoomIndex), WP, WpMsgs.WP_MSG_ID_CLIENT_ROOM_INDEX);
            add(typeof(WPServer_UpdateRoomState), WP, WpMsgs.WP_MSG_ID_UPDATE_ROOMSTATE);
            add(typeof(WPServer_Req_GameUser_Num), WP, WpMsgs.WP_MSG_ID_REQ_GAMEUSER_NUM);
            add(typeof(WPServer_Resp_GameUser_Num), WP, WpMsgs.WP_MSG_ID_RESP_GAMEUSER_NUM);
            add(typeof(WPServer_GSLoginMsg), WP, WpMsgs.WP_MSG__HALL_GSLOGINMSG);
            add(typeof(WPServer_GSUser_Req), WP, WpMsgs.WP_MSG_ID_GS_USERS_REQ);
            add(typeof(WPServer_GSUser_Resp), WP, WpMsgs.WP_MSG_ID_GS_USERS_RESP);
            add(typeof(WPServer_HallQueneJoin), WP, WpMsgs.WP_MSG_ID_HALL_QUENE_JION);
            add(typeof(WPServer_HallQueneJoinResult), WP, WpMsgs.WP_MSG_ID_HALL_QUENE_JOIN_RESP);
            add(typeof(WPServer_HallQueneInfo), WP, WpMsgs.WP_MSG_ID_HALL_QUENE_INFO);
            add(typeof(WPServer_HallQuene_ConfirmReq), WP, WpMsgs.WP_MSG_ID_HALL_QUENE_CONFIRM_REQ);
            add(typeof(WPServer_HallQuene_Confirm), WP, WpMsgs.WP_MSG_ID_HALL_QUENE_CONFIRM);
            add(typeof(WPServer_EnterFinalMatch), WP, WpMsgs.WP_MSG_ID_ENTER_FINAL_MATCH);

            // 银行
            add(typeof(WP_Bank_Draw_Money), WP, WpMsgs.WP_MSG_ID_BANK_DRAW_MONEY_MSG);
            add(typeof(WP_Bank_Draw_Money_Res), WP, WpMsgs.WP_MSG_ID_BANK_DRAW_MONEY_RESULT);
            add(typeof(WP_Bank_Save_Money), WP, WpMsgs.WP_MSG_ID_BANK_SAVE_MONEY_MSG);
            add(typeof(WP_Bank_SaveMoney_Result), WP, WpMsgs.WP_MSG_ID_BANK_SAVE_MONEY_RESULT);
            add(typeof(WP_Bank_ChgPsw), WP, WpMsgs.WP_MSG_ID_BANK_CHANGE_PSW_MSG);
            add(typeof(WP_Bank_ChgPsw_Result), WP, WpMsgs.WP_MSG_ID_BANK_CHANGE_PSW_RESULT);
            add(typeof(WP_Bank_Server_Cut), WP, WpMsgs.WP_MSG_ID_SERVER_CUT);

            // 用户信息
            add(typeof(WPServer_Get_CommonInfo), WP, WpMsgs.WP_MSG_ID_GETUSER_COMMONINFO);
            add(typeof(WPServer_CommonInfo_Res), WP, WpMsgs.WP_MSG_ID_USER_COMMONINFO_RES);
            add(typeof(WPServer_Get_GameCustomerInfo), WP, WpMsgs.WP_MSG_ID_GET_GAMECUSTOMERINFO);
            add(typeof(WPServer_GameCustomerInfo_Resp), WP, WpMsgs.WP_MSG_ID_GAMECUSTOMERINFO_RES);
            add(typeof(WPServer_Broadcast_Msg), WP, WpMsgs.WP_MSG_ID_BROADCAST_MESSAGE);
            add(typeof(WPServer_BroadcastEX_Msg), WP, WpMsgs.WP_MSG_ID_BROADCASTEX_MESSAGE);
            add(typeof(WPServer_Notice_Req), WP, WpMsgs.WP_MSG_ID_NOTICE_REQ);
            add(typeof(WPServer_Notice_Resp), WP, WpMsgs.WP_MSG_ID_NOTICE_RESP);
            add(typeof(WPServer_PSWChange_Req), WP, WpMsgs.WP_MSG_ID_PSWCHANGE_REQ);
            add(typeof(WPServer_PSWChange_Resp), WP, WpMsgs.WP_MSG_ID_PSWCHANGE_RESP);
            add(typeof(WPServer_Modify_Info), WP, WpMsgs.WP_MSG_ID_MODIFY_INFO);
            add(typeof(WPServer_Modify_Info_Res), WP, WpMsgs.WP_MSG_ID_MODIFY_INFO_RES);
            add(typeof(WPServer_Message), WP, WpMsgs.WP_MSG_ID_PROXY_MESSAGE);
            add(typeof(WPServer_GetCheckCode), WP, WpMsgs.WP_MSG_ID_GETCHECKCODE);
            add(typeof(WPServer_GetCheckCode_Res), WP, WpMsgs.WP_MSG_ID_GETCHECKCODE_RES);
            add(typeof(WPServer_GetNewPassword), WP, WpMsgs.WP_MSG_ID_GETNEWPASSWORD);
            add(typeof(WPServer_GetNewPassword_Res), WP, WpMsgs.WP_MSG_ID_GETNEWPASSWORD_RES);
            add(typeof(WPServer_Get_BindInfo), WP, WpMsgs.WP_MSG_ID_GET_BINDINFO);
            add(typeof(WPServer_Get_BindInfo_Res_2), WP, WpMsgs.WP_MSG_ID_GET_BINDINFO_RES_2);
            add(typeof(WPServer_Mobile_Bind_UserID), WP, WpMsgs.WP_MSG_ID_MOBILE_BIND_USERID);
            // Const names this id WPServer_Sub_Honor_Loss_Changed, and the RESP_EXTRAINFO id two
            // lines below WPServer_Sub_Honor_Win_Changed. The names do not match, so go by the
            // value when tracing a handler.
            add(typeof(WP_WPServer_UpdateSpecial), WP, WpMsgs.WP_MSG_ID_HALL_UPDATESPECIAL);
            add(typeof(WP_WPServer_GetExtraInfo), WP, WpMsgs.WP_MSG_ID_GET_EXTRAINFO);
            add(typeof(WP_WPServer_RespExtraInfo), WP, WpMsgs.WP_MSG_ID_RESP_EXTRAINFO);
            add(typeof(WPServer_ScoreLimit), WP, WpMsgs.WP_MSG_ID_SCORELIMIT_LIST);
            add(typeof(WPServer_MatchRankReq), WP, WpMsgs.WP_MSG_ID_MATCH_RANK_REQ);
            add(typeof(WPServer_MatchRankList), WP, WpMsgs.WP_MSG_ID_MATCH_RANK_LIST);
            add(typeof(WPServer_ChangePSW), WP, WpMsgs.WP_MSG_ID_CHANGEPSW);
            add(typeof(WPServer_ChangePSW_Res), WP, WpMsgs.WP_MSG_ID_CHANGEPSW_RES);
            add(typeof(WPServer_Mail_Req), WP, WpMsgs.WP_MSG_ID_MAIL_REQ);
            add(typeof(WPServer_Mail_Resp), WP, WpMsgs.WP_MSG_ID_MAIL_RESP);
            add(typeof(WPServer_Heart_Rate), WP, WpMsgs.WP_MSG_ID_HEART_RATE);
            add(typeof(WPServer_Heart_RateEx), WP, WpMsgs.WP_MSG_ID_HEART_RATE_EX);
            add(typeof(WPServer_UserData_Req), WP, WpMsgs.WP_MSG_ID_USERDATA_EX_REQ);
            add(typeof(WPServer_UserData_Resp), WP, WpMsgs.WP_MSG_ID_USERDATA_EX_RESP);
            add(typeof(WPServer_ChangeLogo), WP, WpMsgs.WP_MSG_ID_CHANGE_LOGO_REQ);
            add(typeof(WPServer_ChangeLogo_Resp), WP, WpMsgs.WP_MSG_ID_CHANGE_LOGO_RESP);
            add(typeof(WPServer_PerfectAwardInfo_Req), WP, WpMsgs.WP_MSG_ID_PERFECT_AWARDINFO_REQ);
            add(typeof(WPServer_PerfectAwardInfo_Resp), WP, WpMsgs.WP_MSG_ID_PERFECT_AWARDINFO_RESP);
            add(typeof(WPServer_MatchServerList_Req), WP, WpMsgs.WP_MSG_ID_MATCH_SERVER_LIST_REQ);
            add(typeof(WPServer_RespLoginPriseInfo), WP, WpMsgs.WP_MSG_ID_RESP_LOGINPRISEINFO);
            add(typeof(WPServer_GameBegin_Resp), WP, WpMsgs.WP_MSG_ID_GAMEBEGIN_RESP);
            add(typeof(WPServer_ClickWealthBox), WP, WpMsgs.WP_MSG_ID_CLICKWEALTHBOX);
            add(typeof(WPServer_WealthBoxResp), WP, WpMsgs.WP_MSG_ID_WEALTHBOX_RESP);
            add(typeof(WPServer_FetchPrise), WP, WpMsgs.WP_MSG_ID_FETCH_PRISE);
            add(typeof(WPServer_FetchPriseResp), WP, WpMsgs.WP_MSG_ID_FETCH_PRISE_RESP);
            add(typeof(WPServer_RecoverCury), WP, WpMsgs.WP_MSG_ID_RECOVERCURY);
            add(typeof(WP_WPServer_ServerTime), WP, WpMsgs.WP_MSG_ID_SERVER_TIME);
            add(typeof(WP_WPServer_ServerTimeResp), WP, WpMsgs.WP_MSG_ID_SERVER_TIME_RESP);
            // Class names that begin with an underscore go under their full name like any other,
            // so GetMsgIds must be given that exact name.
            add(typeof(_WPServer_Activity_Req), WP, WpMsgs.WP_MSG_ID_ACTIVITY_REQ);
            add(typeof(WPServer_Activity_Resp), WP, WpMsgs.WP_MSG_ID_ACTIVITY_RESP);
            add(typeof(_WPServer_Dashifeng_Update), WP, WpMsgs.WP_MSG_ID_USER_DASHIFENG_UPDATE);

            // 道具, 商城, VIP
            add(typeof(WPServer_ShopStockReq), WP, WpMsgs.WP_MSG_ID_SHOP_STOCK_REQ);
            add(typeof(WPServer_ShopStockListResp), WP, WpMsgs.WP_MSG_ID_SHOP_STOCK_RESP);
            add(typeof(WPServer_ItemConfigInfo), WP, WpMsgs.WP_MSG_ID_ITEM_CONFIG_INFO);
            add(typeof(WPServer_ItemEffectConfigInfo), WP, WpMsgs.WP_MSG_ID_ITEMEFFECT_CONFIG_INFO);
            add(typeof(WPServer_UserItemReq), WP, WpMsgs.WP_MSG_ID_USER_ITEM_REQ);
            add(typeof(WPServer_UserItemResp), WP, WpMsgs.WP_MSG_ID_USER_ITEM_RESP);
            add(typeof(WPServer_UserEffectList_Req), WP, WpMsgs.WP_MSG_ID_USER_EFFECT_LIST_REQ);
            add(typeof(WPServer_UserEffectList), WP, WpMsgs.WP_MSG_ID_USER_EFFECT_LIST);
            add(typeof(WPServer_UseItemReq), WP, WpMsgs.WP_MSG_ID_USE_ITEM_REQ);
            add(typeof(WPServer_UseItemResp), WP, WpMsgs.WP_MSG_ID_USE_ITEM_RESP);
            add(typeof(WPServer_UseItemReqWithStr), WP, WpMsgs.WP_MSG_ID_USE_ITEM_STR_REQ);
            add(typeof(WPServer_SayIconReq), WP, WpMsgs.WP_MSG_ID_SAY_ICON_REQ);
            add(typeof(WPServer_SayIconResp), WP, WpMsgs.WP_MSG_ID_SAY_ICON_RESP);
            add(typeof(WPServer_SayIcon), WP, WpMsgs.WP_MSG_ID_SAY_ICON);
            add(typeof(WPServer_ItemKickUserReq), WP, WpMsgs.WP_MSG_ID_ITEM_KICK_USER_REQ);
            add(typeof(WPServer_ItemKickUserResp), WP, WpMsgs.WP_MSG_ID_ITEM_KICK_USER_RESP);
            add(typeof(WPServer_ItemActionResp), WP, WpMsgs.WP_MSG_ID_ITEM_ACTION_RESP);
            add(typeof(WPServer_ReqVIPPrise), WP, WpMsgs.WP_MSG_ID_REQ_VIP_PRISE);
            add(typeof(WPServer_ConfigVIPRightInfo), WP, WpMsgs.WP_MSG_ID_VIP_CONFIG_RIGHT_INFO);
            add(typeof(WPServer_ConfigVIPCardInfo), WP, WpMsgs.WP_MSG_ID_VIP_CONFIG_CARD_INFO);
            add(typeof(WPServer_ShopBuyReq), WP, WpMsgs.WP_MSG_ID_SHOP_BUY_REQ);
            add(typeof(WPServer_SayAction), WP, WpMsgs.WP_MSG_ID_SAY_ACTION);
            add(typeof(WPServer_UserVipUpdate), WP, WpMsgs.WP_MSG_ID_VIP_UPDATE);
            add(typeof(WPServer_UserGoldIngotsReq), WP, WpMsgs.WP_MSG_ID_USER_GOLDINGOTS_REQ);
            add(typeof(WPServer_UserGoldIngotsResp), WP, WpMsgs.WP_MSG_ID_USER_GOLDINGOTS_RESP);
            add(typeof(WPServer_UserGoldIngotsBackStatReq), WP, WpMsgs.WP_MSG_ID_USER_GOLDINGOTSBACK_STAT_REQ);
            add(typeof(WPServer_UserPickUpGoldIngotsBackReq), WP, WpMsgs.WP_MSG_ID_USER_PICKUP_GOLDINGOTSBACK_REQ);
            add(typeof(WPServer_VipModify_NickNameReq), WP, WpMsgs.WP_MSG_ID_VIP_MODIFY_NICKNAME_REQ);
            add(typeof(WPServer_VipModify_NickNameResp), WP, WpMsgs.WP_MSG_ID_VIP_MODIFY_NICKNAME_RESP);
            add(typeof(WPServer_ShopBuyWithStrReq), WP, WpMsgs.WP_MSG_ID_SHOP_BUY_WITH_STR_REQ);
            add(typeof(WPServer_ConfigVersionReq), WP, WpMsgs.WP_MSG_ID_CONFIGVERSION_REQ);
            add(typeof(WPServer_ConfigVersionResp), WP, WpMsgs.WP_MSG_ID_CONFIGVERSION_RESP);
            add(typeof(WPServer_ShopConfigReq), WP, WpMsgs.WP_MSG_ID_SHOP_CONFIG_REQ);
            add(typeof(WPServer_ShopConfigInfo), WP, WpMsgs.WP_MSG_ID_SHOP_CONFIG_INFO);
            add(typeof(WPServer_VIPConfigReq), WP, WpMsgs.WP_MSG_ID_VIP_CONFIG_REQ);
            add(typeof(WPServer_ConfigVIPClassRightInfo), WP, WpMsgs.WP_MSG_ID_VIP_CONFIG_CLASSRIGHT_INFO);
            add(typeof(WPServer_ShopBuyResult), WP, WpMsgs.WP_MSG_ID_SHOP_BUY_RESP);

            // 任务
            add(typeof(WPServer_Task_Single_Req), WP, WpMsgs.WP_MSG_ID_TASK_SINGLE_REQ);
            add(typeof(WPServer_Task_Single_Resp), WP, WpMsgs.WP_MSG_ID_TASK_SINGLE_RESP);
            add(typeof(WPServer_Task_Antetype_Req), WP, WpMsgs.WP_MSG_ID_TASK_ANTETYPE_REQ);
            add(typeof(WPServer_Task_Antetype_Resp), WP, WpMsgs.WP_MSG_ID_TASK_ANTETYPE_RESP);
            add(typeof(WPServer_Task_PriseInfo_Req), WP, WpMsgs.WP_MSG_ID_TASK_PRISEINFO_REQ);
            add(typeof(WPServer_Task_PriseInfo_Resp), WP, WpMsgs.WP_MSG_ID_TASK_PRISEINFO_RESP);
            add(typeof(WPServer_Task_Userinfo_Req), WP, WpMsgs.WP_MSG_ID_TASK_USERINFO_REQ);
            add(typeof(WPServer_Task_Userinfo_Resp), WP, WpMsgs.WP_MSG_ID_TASK_USERINFO_RESP);
            add(typeof(WPServer_Task_NoticeState), WP, WpMsgs.WP_MSG_ID_TASK_NOTICE_STATE);
            add(typeof(WPServer_Task_FetchPrise_Req), WP, WpMsgs.WP_MSG_ID_TASK_FETCHPRISE_REQ);
            add(typeof(WPServer_Task_FetchPrise_Resp), WP, WpMsgs.WP_MSG_ID_TASK_FETCHPRISE_RESP);
            add(typeof(WPServer_Task_Reward_Req), WP, WpMsgs.WP_MSG_ID_TASK_REWARD_REQ);

            // 比赛服务器
            add(typeof(MatchSvr_MatchEntryReq), WM, WmMsgs.MATCH_MSG_MATCHENTRY_REQ);
            add(typeof(MatchSvr_MatchEntryListResp), WM, WmMsgs.MATCH_MSG_MATCHENTRY_LIST_RESP);
            add(typeof(MatchSvr_MatchDetailReq), WM, WmMsgs.MATCH_MSG_MATCHENTRY_DETAIL_REQ);
            add(typeof(MatchSvr_MatchDetailResp), WM, WmMsgs.MATCH_MSG_MATCHENTRY_DETAIL_RESP);
            add(typeof(MatchSvr_MatchActReq), WM, WmMsgs.MATCH_MSG_MATCHENTRY_ACT_REQ);
            add(typeof(MatchSvr_MatchActResp), WM, WmMsgs.MATCH_MSG_MATCHENTRY_ACT_RESP);
            add(typeof(MatchSvr_MatchPushUIMsg), WM, WmMsgs.MATCH_MSG_PUSHUIMSG);
            add(typeof(MatchSvr_MatchPushUI_Update), WM, WmMsgs.MATCH_MSG_PUSHUIMSG_UPDATE);
            add(typeof(MatchSvr_MatchRank_Req), WM, WmMsgs.MATCH_MSG_RANK_REQ);
            add(typeof(MatchSvr_MatchRank_Resp), WM, WmMsgs.MATCH_MSG_RANK_RESP);
            add(typeof(MatchSvr_ReqClientLogin_GS), WM, WmMsgs.MATCH_MSG_REQ_CLIENT_LOGIN_GS);
            add(typeof(MatchSvr_AwardRoom_Req), WM, WmMsgs.MATCH_MSG_AWARDROOM_REQ);
            add(typeof(MatchSvr_AwardRoom_List_Resp), WM, WmMsgs.MATCH_MSG_AWARDROOM_LIST_RESP);
            add(typeof(MatchSvr_AwardRoom_PickUp), WM, WmMsgs.MATCH_MSG_AWARDROOM_PICKUP);
            add(typeof(MatchSvr_AwardRoom_PickUp_bag), WM, WmMsgs.MATCH_MSG_AWARDROOM_PICKUP_BAG);
            add(typeof(MatchSvr_AwardRoom_PickUp_Resp), WM, WmMsgs.MATCH_MSG_AWARDROOM_PICKUP_RESP);
            add(typeof(MatchSvr_MatchRankUpdate), WM, WmMsgs.MATCH_MSG_RANK_UPDATE);
            add(typeof(MatchSvr_Match_CutReturn), WM, WmMsgs.MATCH_MSG_MATCH_CUTRETURN);
            add(typeof(MatchSvr_MatchDetailRuleResp), WM, WmMsgs.MATCH_MSG_MATCHENTRY_RULE_RESP);
            add(typeof(MatchSvr_MatchEntrySubReq), WM, WmMsgs.MATCH_MSG_MATCHENTRY_SUB_REQ);
            add(typeof(MatchSvr_MatchEntrySubListResp), WM, WmMsgs.MATCH_MSG_MATCHENTRY_SUB_RESP);
            add(typeof(MatchSvr_AwardRoom_Req2), WM, WmMsgs.MATCH_MSG_AWARDROOM_REQ2);
            add(typeof(MatchSvr_AwardRoom_List_Resp2), WM, WmMsgs.MATCH_MSG_AWARDROOM_LIST_RESP2);
            add(typeof(MatchSvr_List_Picpass), WM, WmMsgs.MATCH_MSG_PICPASS_LIST);
            add(typeof(MatchSvr_MatchEntryTopReq), WM, WmMsgs.MATCH_MSG_MATCHENTRYTOP_REQ);
            add(typeof(MatchSvr_MatchDetailReq2), WM, WmMsgs.MATCH_MSG_MATCHENTRY_DETAIL_REQ2);
            add(typeof(MatchSvr_MatchEntryStatusQuery), WM, WmMsgs.MATCH_MSG_MATCHENTRYSTATS_QUERY);
        }

        /// <summary>
        /// Puts the main id in bits 8 to 15 and the sub id in bits 0 to 7, giving a separate int
        /// for each of the 65536 pairs. Example: main 3, sub 17 gives 3 * 256 + 17 = 785.
        /// </summary>
        private static int key(byte idMain, byte idSub)
        {
            return (idMain << 8) | idSub;
        }

        /// <summary>
        /// 登记一个类; 有拆包方法(unpackMsgBody)的类收到时按消息号生成
        /// </summary>
        private void add(Type type, byte idMain, byte idSub)
        {
            // The name entry is written for every type, so GetMsgIds also finds classes that are
            // never built from received data.
            AddItem(type.FullName, new Pub.TMsgIds(idMain, idSub), null, null);
            // Looks up the non-public instance unpackMsgBody that type exposes. It must resolve to
            // exactly one method; if GetMethod returns null, or throws on an overload, the next
            // line or the lookup fails and the Singleton cannot be built.
            MethodInfo unpack = type.GetMethod("unpackMsgBody", BindingFlags.Instance | BindingFlags.NonPublic);
            // DeclaringType is MsgStreamPacker when the class only inherits the base version. Such
            // classes stay out of m_byIds, so GetMsgType returns null for their ids. BasePacker
            // declares no unpackMsgBody itself, so its subclasses qualify only by overriding it.
            if (unpack.DeclaringType != typeof(MsgStreamPacker))
                m_byIds[key(idMain, idSub)] = type;
        }

        /// <summary>
        /// Public, so code outside this table can add or replace names at runtime. The lock keeps
        /// it from racing GetMsgIds. It always returns true, and an existing name is overwritten
        /// rather than rejected.
        /// </summary>
        public bool AddItem(string name, Pub.TMsgIds ids, AckMsgHandler handler, Pub.TMsgIds[] ackIds)
        {
            lock (m_byName)
            {
                // A new DictItem replaces the old one rather than being changed in place. That is
                // why GetMsgIds can read item.ids after it has left the lock.
                m_byName[name] = new DictItem { ids = ids, handler = handler, ackIds = ackIds };
            }
            return true;
        }

        /// <summary>
        /// Looks up a class by its full name (Type.FullName, namespace included). On a miss it sets
        /// ids to a default TMsgIds and returns false, so callers must check the result.
        /// </summary>
        public bool GetMsgIds(string typeFullName, out Pub.TMsgIds ids)
        {
            DictItem item;
            lock (m_byName)
            {
                if (!m_byName.TryGetValue(typeFullName, out item))
                {
                    ids = new Pub.TMsgIds();
                    return false;
                }
            }
            ids = item.ids;
            return true;
        }

        /// <summary>
        /// 收到(idMain, idSub)时生成的类, 没有时为null
        /// </summary>
        public Type GetMsgType(byte idMain, byte idSub)
        {
            // Reads m_byIds without a lock. Only add writes it, and only during construction, so
            // the map no longer changes once Singleton exists.
            Type type;
            // Example: main 3, sub 17 looks up key 785. An id that was never registered, or one
            // whose class only inherits unpackMsgBody, gives null.
            return m_byIds.TryGetValue(key(idMain, idSub), out type) ? type : null;
        }
    }
}
