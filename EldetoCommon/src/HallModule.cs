/*
 * Routes incoming hall, match-server and logon messages to per-message handlers, and sends hall
 * requests such as login, game-server connection, queue joining and rank queries through the
 * shared SyComPacker. Most handlers copy payload fields into static HallLogic state: the player's
 * own record in m_selfinfo, room lists built from server-list packets and grouped by level, and
 * extended user data. Entering a game server takes three steps: EnterRoom or a match-server push
 * calls SendConnetGS, which sets mReqLoginGS; the next HallServerInfo21 message clears that flag
 * and calls SendLoginGS, which reads the credentials saved by UserLogin and the ids stored by
 * OnMsgUserData. The plain server list must be handled before the extended list and user-count
 * updates, because those only touch rooms already present in HallLogic.serverlistex or the level
 * lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using com.eldeto.Biying3;

namespace Eldeto.Common
{
    /// <summary>
    /// 大厅模块类，完成大厅的基本功能
    /// </summary>
    public class HallModule : BaseModule
    {
        /// <summary>
        /// 负责目前大厅所有类型信息数据包的发送和接收处理工作
        /// </summary>
        private static SyComPacker packer = SyComPacker.Singleton;

        /// <summary>
        /// Each login type is a distinct power of two (1 through 1024), so several can be combined
        /// with bitwise OR into one ushort and tested with AND; the LOGIN_FLAG values below form a
        /// separate uint set built the same way.
        /// </summary>
        private const ushort LOGIN_TYPE_VER29 = 1;
        private const ushort LOGIN_TYPE_PASSPOD = 2;
        private const ushort LOGIN_TYPE_MOBILE = 4;
        private const ushort LOGIN_TYPE_ID = 8;
        private const ushort LOGIN_TYPE_MD5 = 16;
        private const ushort LOGIN_TYPE_NOLIST = 32;
        private const ushort LOGIN_TYPE_VISITOR = 64;
        private const ushort LOGIN_TYPE_CLIENTIP = 128;
        private const ushort LOGIN_TYPE_ACS_PTID = 256;
        private const ushort LOGIN_TYPE_ACS_USERID = 512;
        private const ushort LOGIN_TYPE_MB_CK_CODE = 1024;
        private const uint LOGIN_FLAG_MD5_PSW = 1u;
        private const uint LOGIN_FLAG_ACS_AUTHEN = 2u;
        private const uint LOGIN_FLAG_NEED_REGISTER = 4u;

        /// <summary>
        /// The private constructor below makes this field the only instance, so per-session fields
        /// such as mReqLoginGS live on it, while packer is static and shared in any case.
        /// </summary>
        public static readonly HallModule Singleton = new HallModule();
        private HallModule()
        {
        }

        /// <summary>
        /// Dispatches first on idMain, then on idSub, and returns the negation of bProcessed:
        /// messages marked processed give false, while unknown ids and cases that leave the flag
        /// false, such as the login result or the server lists, give true.
        /// </summary>
        protected override bool HandleMessages(ref byte idMain, ref byte idSub, ref object obj)
        {
            // The base handler sees every message first; its return value is discarded, so it
            // cannot stop the dispatch that follows.
            base.HandleMessages(ref idMain, ref idSub, ref obj);
            bool bProcessed = false;

            if (idMain == network.WP_WSERVER_MSG)
            {
                switch (idSub)
                {
                    case network.WP_WSERVER_REQUEST_PROXY_RET:
                        OnMsgRequestProxyRet(obj);
                        break;
                }
            }
            else if (idMain == network.WP_PLAZA_MSG)
            {
                switch (idSub)
                {
                    case network.WP_WPSERVER_MAINSERVER_RET:
                        OnMsgMainServerRet(obj);
                        break;

                    case network.WP_WPSERVER_CHECK_HALL_VER_RET:
                        OnMsgCheckHallVerionRet(obj);
                        break;

                    case network.WP_WPSERVER_LOGIN_RET:
                        OnMsgLoginRet(obj);
                        break;

                    case network.WP_WPSERVER_LOGIN_USERDATA:
                        OnMsgUserData(obj);
                        break;

                    case network.WP_WPSERVER_SERVERLIST:
                        OnMsgServerList(obj);
                        break;

                    case network.WP_WPSERVER_SERVERLISTEX:
                        OnMsgServerListEx(obj);
                        break;

                    case network.WP_WPSERVER_CONNECTGS_SIMPLE_RET:
                        OnMsgConnectGSSimpleRet(obj);
                        break;

                    case network.WP_WPSERVER_HALLLOGIN_RET:
                        OnMsgHallLoginRet(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_HALLSERVERINFO21:
                        OnMsgHallServerInfo21(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_HALLUSERDATA22:
                        // Passed by ref because the handler replaces obj with a Hashtable; since
                        // HandleMessages also takes obj by ref, its caller receives that table
                        // instead of the original packet.
                        OnMsgHallUserData22(ref obj);
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_HALLLOCK:
                        OnMsgHallLock(obj);
                        break;

                    case network.WP_WPSERVER_YOURGAMEDATA22:
                        OnMsgYourGameData22(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_HALLSERVERINFOEX:
                        OnMsgHallServerInfoEx(obj);
                        break;

                    case network.WP_WPSERVER_HALLREQUESTTYPE:
                        OnMsgHallRequestType(obj);
                        break;

                    case network.WP_WPSERVER_HALLMSGEX:
                        OnMsgHallHintMsgEx(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_HALLMSG:
                        OnMsgHallHintMsg(obj);
                        bProcessed = true;
                        break;

                    case network.WP_BANK_ASK_REQUEST_CUT_SERVER:
                        OnMsgServerCut(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WSERVER_MODIFY_INFO_ERS:
                        OnMsgModifyInfo(obj);
                        bProcessed = true;
                        break;

                    // 玩家踢出
                    case network.WP_BANK_USER_LEFT:
                        OnMsgUserLeft(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_SCORE_LIMIT_LIST:
                        OnScoreLimitList(obj);
                        break;

                    // Every sub id in this group is marked processed without calling a handler, so
                    // the payload is not read here.
                    case WpMsgs.WP_MSG_ID_RES_JETTONMONEY:
                    case WpMsgs.WP_MSG_ID_3RDPARTYDATA_COMMON:
                    case WpMsgs.WP_MSG_ID_3RDPARTYDATA_SPECIAL:
                    case WpMsgs.WP_MSG_ID_HALL_USER_CUTGAMESERVER_RET:
                    case WpMsgs.WP_MSG_ID_BROADCAST_MESSAGE:
                    case WpMsgs.WP_MSG_ID_BROADCASTEX_MESSAGE:
                    case WpMsgs.WP_MSG_ID_PROXY_MESSAGE:
                    case WpMsgs.WP_MSG_ID_GETCHECKCODE_RES:
                    case WpMsgs.WP_MSG_ID_GETNEWPASSWORD_RES:
                    case WpMsgs.WP_MSG_ID_HALL_PORPERTYEX:
                    case WpMsgs.WP_MSG_ID_MOBILE_BIND_USERID:
                    case WpMsgs.WP_MSG_ID_GAMEFEE:
                    case WpMsgs.WP_MSG_ID_ONLINEFEE:
                    case WpMsgs.WP_MSG_ID_RESP_GAMEUSER_NUM:
                    case WpMsgs.WP_MSG_ID_MATCH_RANK_LIST:
                    case WpMsgs.WP_MSG_ID_CHANGEPSW_RES:
                    case WpMsgs.WP_MSG_ID_RESP_PICTURE:
                    case WpMsgs.WP_MSG__HALL_GSLOGINMSG:
                    case WpMsgs.WP_MSG_ID_PERFECT_AWARDINFO_RESP:
                    case WpMsgs.WP_MSG_ID_GAMEBEGIN_RESP:
                    case WpMsgs.WP_MSG_ID_WEALTHBOX_RESP:
                    case WpMsgs.WP_MSG_ID_FETCH_PRISE_RESP:
                    case WpMsgs.WP_MSG_ID_FETCH_PRISE_ACK:
                    case WpMsgs.WP_MSG_ID_RECOVERCURY:
                    case WpMsgs.WP_MSG_ID_RESP_VIP_PRISE:
                    case WpMsgs.WP_MSG_ID_SHOP_STOCK_RESP:
                    case WpMsgs.WP_MSG_ID_ITEMBAG_UPDATE:
                    case WpMsgs.WP_MSG_ID_USER_ITEM_RESP:
                    case WpMsgs.WP_MSG_ID_USER_EFFECT_LIST:
                    case WpMsgs.WP_MSG_ID_USE_ITEM_RESP:
                    case WpMsgs.WP_MSG_ID_SAY_ICON_RESP:
                    case WpMsgs.WP_MSG_ID_SAY_ICON:
                    case WpMsgs.WP_MSG_ID_ITEM_KICK_USER_RESP:
                    case WpMsgs.WP_MSG_ID_ITEM_ACTION_RESP:
                    case WpMsgs.WP_MSG_ID_HALL_USERLEFTROOM_EX:
                    case WpMsgs.WP_MSG_ID_SERVER_TIME_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_SINGLE_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_NOTICE_STATE:
                    case WpMsgs.WP_MSG_ID_TASK_FETCHPRISE_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_REWARD_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_REWARD_UPDATE:
                    case WpMsgs.WP_MSG_ID_TASK_REWARD_ICONURL:
                    case WpMsgs.WP_MSG_ID_HALL_QUENE_JOIN_RESP:
                    case WpMsgs.WP_MSG_ID_HALL_QUENE_INFO:
                    case WpMsgs.WP_MSG_ID_ENTER_FINAL_MATCH:
                    case WpMsgs.WP_MSG_ID_CONFIGVERSION_REQ:
                    case WpMsgs.WP_MSG_ID_CONFIGVERSION_RESP:
                    case WpMsgs.WP_MSG_ID_PROP_CONFIG_REQ:
                    case WpMsgs.WP_MSG_ID_SHOP_CONFIG_REQ:
                    case WpMsgs.WP_MSG_ID_VIP_CONFIG_REQ:
                    case WpMsgs.WP_MSG_ID_SHOP_BUY_REQ:
                    case WpMsgs.WP_MSG_ID_SHOP_BUY_RESP:
                    case WpMsgs.WP_MSG_ID_SAY_ACTION:
                    case WpMsgs.WP_MSG_ID_SAY_ACTION_RESP:
                    case WpMsgs.WP_MSG_ID_USER_GOLDINGOTSBACK_STAT_RESP:
                    case WpMsgs.WP_MSG_ID_USER_PICKUP_GOLDINGOTSBACK_RESP:
                    case WpMsgs.WP_MSG_ID_VIP_MODIFY_NICKNAME_RESP:
                    case WpMsgs.WP_MSG_ID_SHOP_BUY_WITH_STR_REQ:
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_DASHIFEN_UPDATE:
                        OnDashifenUpdate(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WPSERVER_GSUSER_RESP:
                        OnGsUserResp(obj);
                        break;

                    // These responses arrive as multi-part packets: RefreshItems runs on every
                    // part, but the message only counts as processed on the tail, so head and body
                    // parts make HandleMessages return true.
                    case WpMsgs.WP_MSG_ID_NOTICE_RESP:
                    case WpMsgs.WP_MSG_ID_MAIL_RESP:
                    case WpMsgs.WP_MSG_ID_ITEM_CONFIG_INFO:
                    case WpMsgs.WP_MSG_ID_ITEMEFFECT_CONFIG_INFO:
                    case WpMsgs.WP_MSG_ID_ACTIVITY_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_ANTETYPE_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_PRISEINFO_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_USERINFO_RESP:
                    case WpMsgs.WP_MSG_ID_TASK_REWARD_PRISE:
                    case WpMsgs.WP_MSG_ID_PROP_CONFIG_INFO:
                    case WpMsgs.WP_MSG_ID_SHOP_CONFIG_INFO:
                    case WpMsgs.WP_MSG_ID_VIP_CONFIG_CLASSRIGHT_INFO:
                    case WpMsgs.WP_MSG_ID_VIP_CONFIG_RIGHT_INFO:
                    case WpMsgs.WP_MSG_ID_VIP_CONFIG_CARD_INFO:
                        {
                            CHeadBodyTail packet = (CHeadBodyTail)obj;
                            bProcessed = packet.isTail;
                            packet.RefreshItems();
                        }
                        break;

                    // 更新特殊道具
                    case network.WP_WSERVER_UPDATE_SPECIAL:
                        onUpdateSpecial(obj);
                        bProcessed = true;
                        break;

                    //游戏额外数据，需要响应
                    case network.WP_WPSERVER_RESP_EXTRA_INFO:
                        onRespExtraInfo(obj);
                        bProcessed = true;
                        break;

                    case WpMsgs.WP_MSG_ID_BIND_MOBILE_RESP:
                    case WpMsgs.WP_MSG_ID_CHANGE_LOGO_RESP:
                        // After a bind-mobile or change-logo response, the player's data is
                        // requested again for m_userId, the id saved by OnMsgUserData, with a
                        // second argument of 0.
                        SendUserDataReq(m_userId, 0);
                        bProcessed = true;
                        break;

                    case network.WP_WSERVER_USER_COMMON_INFO_RES:
                        OnUserCommonInfoRes(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WSERVER_USER_DATA_EX_RESP:
                        OnUserDataExResp(obj);
                        bProcessed = true;
                        break;

                    // 游戏简洁信息响应
                    case network.WP_WSERVER_GAME_CUSTOMER_INFO_RES:
                        OnGameCustomerInfoRes(obj);
                        bProcessed = true;
                        break;

                    // 第三方用户数据代理
                    case network.WP_WSERVER_3rdPartyData_Proxy:
                        On3rdPartyDataProxy(obj);
                        bProcessed = true;
                        break;

                    // 登录奖励弹出信息响应
                    case network.WP_WSERVER_LOGIN_PRISE_IFNO_RESP:
                        OnLoginPriseInfo(obj);
                        bProcessed = true;
                        break;

                    //请求客人队列确认
                    case network.WP_WPSERVER_HALLQUENE_CONFIRM:
                        // The queue confirmation is answered automatically, yet bProcessed stays
                        // false, so HandleMessages still returns true for it.
                        OnHallQueneConfirm(obj);
                        break;

                    // 密码修改响应
                    case network.WP_WSERVER_CHANGE_PSW_RESP:
                        onPswChangeResp(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WP_USER_VIP_UPDATE:
                        OnVIPUpdate(obj);
                        bProcessed = true;
                        break;

                    case network.WP_WP_GOLD_INGOTS_RESP:
                        OnGoldIngotsResp(obj);
                        bProcessed = true;
                        break;
                }
            }
            else if (idMain == WpMsgs2.WPS_SERVER_MSG2)
            {
                switch (idSub)
                {
                    // Same head/body/tail rule as above: only the tail part of a rank response
                    // counts as processed.
                    case WpMsgs2.WP_MSG_ID_RANK_TREASURE_RESP:
                    case WpMsgs2.WP_MSG_ID_RANK_GRADE_RESP:
                        {
                            CHeadBodyTail packet = (CHeadBodyTail)obj;
                            bProcessed = packet.isTail;
                            packet.RefreshItems();
                        }
                        break;
                }
            }
            else if (idMain == network.SR_LOGON_MSG)
            {
                switch (idSub)
                {
                    case network.SR_FAST_REGIST_RESULT:
                        OnMsgFastRegistResult(obj);
                        bProcessed = true;
                        break;

                    case network.SR_REGISTER_RESULT:
                        OnMsgRegistResult(obj);
                        bProcessed = true;
                        break;

                    // These numeric sub ids under the logon main id are consumed with no handler.
                    case 6:
                    case 10:
                    case 17:
                    case 19:
                        bProcessed = true;
                        break;
                }
            }
            else if (idMain == Config.Const.WPClient_MAIN_TASK)
            {
                // Every sub id under this main id is consumed without inspecting the payload.
                bProcessed = true;
            }
            else if (idMain == WmMsgs.WMATCH_SERVER_MSG)
            {
                switch (idSub)
                {
                    // Match list, rank and award-room responses follow the multi-part rule: items
                    // are refreshed on each part, and the message counts as processed only when
                    // the tail arrives.
                    case WmMsgs.MATCH_MSG_MATCHENTRY_LIST_RESP:
                    case WmMsgs.MATCH_MSG_RANK_RESP:
                    case WmMsgs.MATCH_MSG_AWARDROOM_LIST_RESP:
                    case WmMsgs.MATCH_MSG_AWARDROOM_LIST_RESP2:
                    case WmMsgs.MATCH_MSG_PICPASS_LIST:
                    case WmMsgs.MATCH_MSG_MATCHENTRYTOP_LIST_RESP:
                    case WmMsgs.MATCH_MSG_MATCHENTRYSUB_LIST_RESP2:
                    case WmMsgs.MATCH_MSG_MATCHENTRYSTATS_LIST_RESP:
                        {
                            CHeadBodyTail packet = (CHeadBodyTail)obj;
                            bProcessed = packet.isTail;
                            packet.RefreshItems();
                        }
                        break;

                    case WmMsgs.MATCH_MSG_REQ_CLIENT_LOGIN_GS:
                        // The match server names the game server to log into; handling it starts
                        // the same connect-then-login sequence as EnterRoom.
                        onSvrReqClientLoginGS(obj);
                        bProcessed = true;
                        break;

                    // The remaining match notifications are consumed without a handler.
                    case WmMsgs.MATCH_MSG_MATCHENTRY_DETAIL_RESP:
                    case WmMsgs.MATCH_MSG_MATCHENTRY_ACT_RESP:
                    case WmMsgs.MATCH_MSG_PUSHUIMSG:
                    case WmMsgs.MATCH_MSG_PUSHUIMSG_UPDATE:
                    case WmMsgs.MATCH_MSG_AWARDROOM_PICKUP_RESP:
                    case WmMsgs.MATCH_MSG_RANK_UPDATE:
                    case WmMsgs.MATCH_MSG_MATCH_CUTRETURN:
                    case WmMsgs.MATCH_MSG_MATCHENTRY_RULE_RESP:
                    case WmMsgs.MATCH_MSG_MATCHENTRY_SUB_RESP:
                    case WmMsgs.MATCH_MSG_MATCHENTRY_RULE_RESP2:
                        bProcessed = true;
                        break;
                }
            }

            return !bProcessed;
        }

        /// <summary>
        /// Both game-server ids are set to the pushed server id before connecting, so a later
        /// successful hall login in OnMsgHallLoginRet copies the same value. The connection uses
        /// the pushed address and port with the current GameId, and the login itself follows when
        /// OnMsgHallServerInfo21 sees mReqLoginGS.
        /// </summary>
        void onSvrReqClientLoginGS(object obj)
        {
            MatchSvr_ReqClientLogin_GS req = (MatchSvr_ReqClientLogin_GS)obj;
            m_GameSvrId = m_GameSvrId_OK = req.wServerid;
            SendConnetGS(req.dwIP, req.wPort, GameId);
        }

        /// <summary>
        /// 用户登录的具体操作
        /// </summary>
        /// <param name="username">用户登录名</param>
        /// <param name="password">用户登录密码</param>
        /// <param name="gameId">进入的游戏ID</param>
        public bool UserLogin(string username, string password, ushort gameId, string bindcode = "", bool pswEncrypted = false)
        {

            // The credentials and game id are kept in fields that SendLoginGS and ReLogin read
            // later; UserLogin does not set m_password_md5.
            m_username = username;
            m_password = password;
            m_bindcode = bindcode;
            GameId = gameId;

            // The login outcome is handled when the server's replies reach OnMsgLoginRet and
            // OnMsgUserData; this method returns true regardless of what DoTaskLogin does.
            DoTaskLogin(username, password, gameId, false, bindcode, pswEncrypted);
            // Resets the shared HallLogic.login_with_mobile flag once the login task has been
            // started.
            HallLogic.login_with_mobile = false;

            return true;
        }

        private void OnMsgRequestProxyRet(object obj)
        {
            WCServer_Client_Request_Proxy_Ret pdu = (WCServer_Client_Request_Proxy_Ret)obj;
            // A failed proxy request is only logged, and the method returns before reading the
            // local IP.
            if (!pdu.Success)
            {
                Debug.Log("请求代理时，网络异常!");
                return;
            }
            Utils.IpString(pdu.localIP);
        }

        /// <summary>
        /// 向主服务器发请求
        /// </summary>
        /// <returns>成功返回true，否则返回false</returns>
        private bool RequestMainServer()
        {
            return true;
        }

        private void OnMsgMainServerRet(object obj)
        {
            WPServer_ProxyReg_Ret res = (WPServer_ProxyReg_Ret)obj;
            _ = res.iRes;
        }

        /// <summary>
        /// 发送大厅版本号
        /// </summary>
        private bool SendHallVersion()
        {
            return true;
        }
        private void OnMsgCheckHallVerionRet(object obj)
        {
            WPServer_CheckHallVer_Ret req = (WPServer_CheckHallVer_Ret)obj;
            // A nonzero result is only logged; nothing else here reacts to a failed version check.
            if (req.iRes != 0)
            {
                Debug.Log("客户端版本校验失败!");
            }
        }

        /// <summary>
        /// 发送登录请求
        /// </summary>
        private bool SendLogin()
        {
            return true;
        }

        /// <summary>
        /// 处理登录服务器返回的登录信息
        /// </summary>
        private void OnMsgLoginRet(object obj)
        {
            WPServer_Login_Ret login = (WPServer_Login_Ret)obj;

            // Only a result of 0 starts the heartbeat. Any other value is logged, and that log
            // reports login.Success, a field separate from iRes.
            if (login.iRes == 0)
            {
                packer.StartHeartBeat(15000);
            }
            else
            {
                Debug.Log("login {0}", login.Success ? "Success" : "Fail");
                if (!login.Success)
                {
                    Debug.Log(login.FailInfo);
                }
            }
        }

        /// <summary>
        /// 处理登录返回的用户数据
        /// </summary>
        private void OnMsgUserData(object obj)
        {
            WPServer_Login_UserData login = (WPServer_Login_UserData)obj;
            // The id saved here is the one OnUserDataExResp compares against and the one
            // SendUserDataReq uses after bind-mobile or logo responses.
            m_userId = login._userID;
            HallLogic.m_selfinfo.dwUserID = login._userID;
            HallLogic.m_selfinfo.dwDynamicUserID = login.userID;
            HallLogic.m_selfinfo.byUserLogo = login.userLogo;
            // Copies exactly 16 bytes into the array already held by m_selfinfo; Array.Copy throws
            // ArgumentException if either array is shorter.
            Array.Copy(login.bySerialNumberJY, HallLogic.m_selfinfo.bySerialNumberJY, 16);
            HallLogic.m_selfinfo.wSort = login.wSort;
            HallLogic.m_selfinfo.byType = login.bType;
            HallLogic.m_selfinfo.bySex = login.bSex;
            HallLogic.m_selfinfo.nickname = login.NickName;
            HallLogic.m_selfinfo.dwServerID = login.serverID;

            // Both game-server ids start at the login server's id, and SendLoginGS later sends
            // dwServerID from m_selfinfo.
            m_GameSvrId = m_GameSvrId_OK = login.serverID;
            // The heartbeat is started here too, with the same argument as in OnMsgLoginRet.
            packer.StartHeartBeat(15000);
        }

        private void OnMsgServerList(object obj)
        {
            WPServer_ServerListRet pnode = (WPServer_ServerListRet)obj;
            _ = pnode.count;
            foreach (ServerNode item in pnode.Items)
            {
                // Only nodes for the game set by UserLogin are kept; nodes for other games are
                // skipped.
                if (item.wGameID == GameId)
                {
                    // The lookup table used by EnterRoom keeps the first node for each wActID, and
                    // a repeated id does not replace it.
                    if (HallLogic.m_serverlist.ContainsKey(item.wActID) == false)
                        HallLogic.m_serverlist.Add(item.wActID, item);


                    // Match rooms go only to raceserverlist, and all other rooms go to both
                    // serverlist and serverlistex. These appends happen even when the wActID was
                    // already in m_serverlist, so a repeated packet adds duplicate entries.
                    if (item.isMatchRoom)
                    {
                        HallLogic.raceserverlist.Add(new ServerRoom(item.wActID, item.ServerName, item.wUsers, item.wMaxUsers, item.GetMoneyType(item.wFlagId),
                            item.dwIP, item.dwPort));
                    }
                    else
                    {
                        // Each row holds id, name, current users, maximum users and money type,
                        // all converted to strings.
                        HallLogic.serverlist.Add(new string[] {item.wActID + "", item.ServerName, item.wUsers + "",
                        item.wMaxUsers + "",item.GetMoneyType(item.wFlagId) + ""});

                        HallLogic.serverlistex.Add(new ServerRoom(item.wActID, item.ServerName, item.wUsers, item.wMaxUsers, item.GetMoneyType(item.wFlagId),
                            item.dwIP, item.dwPort));
                    }
                }
            }
        }

        /// <summary>
        /// 处理楼层扩展
        /// </summary>
        private void OnMsgServerListEx(object obj)
        {
            WPServer_ServerListEXRet pnode = (WPServer_ServerListEXRet)obj;
            List<ServerNodeEX> items = pnode.Items;
            ArrayList roomlist = HallLogic.serverlistex;

            // For every extended node, every room in serverlistex with the same server_id receives
            // the node's level and is appended to LevelServerList[Level - 1]. Level must therefore
            // lie between 1 and the number of level lists; a Level of 0 indexes -1 and throws.
            foreach (ServerNodeEX item in items)
            {
                foreach (ServerRoom room in roomlist)
                {
                    if (room.server_id == item.wServerID)
                    {
                        room.level = item.Level;

                        HallLogic.LevelServerList[item.Level - 1].Add(room);
                    }
                }
            }

            // Sorted once all rooms have been grouped; OnGsUserResp sorts again after it changes
            // user counts.
            HallLogic.SortLevelSvrLst();

            // Levels run from 1 to FIELD_TYPE.COUNT inclusive, matching the 1-based Level values
            // stored above.
            for (int i = 1; i <= (int)FIELD_TYPE.COUNT; i++)
            {
                int maxival = -1;
                int minival = -1;
                ServerRoom ret = null;
                ServerRoom maxvalroom = null;
                ServerRoom minvalroom = null;
                foreach (ServerRoom item in roomlist)
                {
                    if (item.level == i)
                    {

                        // Rooms below 400 users are preferred, and the busiest of them is taken.
                        // Only if none exists does the least busy room with 400 or more users win.
                        // For rooms with 120, 350 and 410 users, 350 is chosen; for 500 and 420,
                        // 420 is chosen. On equal counts the first room in the list stays.
                        if (item.users < 400)
                        {
                            if (item.users > maxival)
                            {
                                maxival = item.users;
                                maxvalroom = item;
                            }
                        }
                        else
                        {
                            if (minival == -1 || item.users < minival)
                            {
                                minival = item.users;
                                minvalroom = item;
                            }
                        }
                    }
                }

                // maxival is still -1 only when no room below 400 was seen. If the level has no
                // rooms at all, both candidates are null and null is stored.
                if (maxival == -1)
                {
                    ret = minvalroom;
                }
                else
                {
                    ret = maxvalroom;
                }

                // A level already present keeps its earlier room, so a later extended list does
                // not change the choice.
                if (HallLogic.levelserverlist.ContainsKey(i) == false)
                    HallLogic.levelserverlist.Add(i, ret);
            }
        }

        /// <summary>
        /// 处理房间去往特定游戏服务器的请求
        /// </summary>
        /// <param name="serverid">服务器ID类型</param>
        /// <returns>成功返回true,否则返回false</returns>
        public bool EnterRoom(ushort serverid)
        {
            // The command manager is stopped before the lookup, so it is stopped even when the id
            // is unknown and false is returned.
            MsgCmdManager.Singleton.Stop();
            // serverid is the wActID key that OnMsgServerList used to fill m_serverlist.
            if (HallLogic.m_serverlist.ContainsKey(serverid))
            {
                ServerNode tnode = (ServerNode)HallLogic.m_serverlist[serverid];
                return SendConnetGS(tnode.dwIP, tnode.dwPort, GameId);
            }

            return false;
        }

        /// <summary>
        /// Set by SendConnetGS and cleared by OnMsgHallServerInfo21, so each connect request leads
        /// to at most one SendLoginGS.
        /// </summary>
        bool mReqLoginGS = false;
        bool SendConnetGS(uint ip, uint port, ushort gameid)
        {
            Debug.Log("sendConnetGS(...)");
            // The flag is raised before sending and stays raised even when SendMsg returns false.
            mReqLoginGS = true;
            WPServer_CONNECT_GS_SIMPLE connGs = new WPServer_CONNECT_GS_SIMPLE(ip, port, gameid);
            return packer.SendMsg(connGs);
        }

        private void OnMsgConnectGSSimpleRet(object obj)
        {
            WPServer_CONNECT_GS_Simple_Ret res = (WPServer_CONNECT_GS_Simple_Ret)obj;
            _ = res.iRes;
        }

        private bool SendLoginGS()
        {
            // Table users from earlier tables are dropped before logging in, so OnUserDataExResp
            // no longer matches them afterwards.
            HallLogic.table_users.Clear();
            WPServer_HallLogin login = new WPServer_HallLogin();

            // Ids and profile fields come from m_selfinfo as filled by OnMsgUserData, so that
            // message must have been handled first.
            login._userID = HallLogic.m_selfinfo.dwUserID;
            login.serverID = HallLogic.m_selfinfo.dwServerID;
            login.userID = HallLogic.m_selfinfo.dwDynamicUserID;
            login.Name = m_username;
            // When an MD5 password has been stored by On3rdPartyDataProxy, only PasswordMd5 is
            // set; otherwise the password saved by UserLogin is sent in Password.
            if (m_password_md5 == "")
            {
                login.Password = m_password;       //未加密
            }
            else
            {
                login.PasswordMd5 = m_password_md5;  //已加密
            }
            login.userLogo = HallLogic.m_selfinfo.byUserLogo;
            login.SerialNumberJY = HallLogic.m_selfinfo.bySerialNumberJY;
            login.byClientVer = 6;//大厅协议的版本
            login.wSort = HallLogic.m_selfinfo.wSort;
            login.dwRight = HallLogic.m_selfinfo.byType;

            return SendMsg(login);
        }

        private void OnMsgHallLoginRet(object obj)
        {
            WPServer_HallLogin_Ret ret = (WPServer_HallLogin_Ret)obj;
            if(ret.Success)
            {
                // Only a successful login confirms the current server id; a failure leaves
                // m_GameSvrId_OK at its previous value.
                m_GameSvrId_OK = m_GameSvrId;
            }
        }

        private void OnMsgHallServerInfo21(object obj)
        {
            WPServer_Hal_ServerInfo21 pnode = (WPServer_Hal_ServerInfo21)obj;
            // Without a pending connect request this message triggers nothing, so unrequested
            // server info does not cause a login.
            if(mReqLoginGS)
            {
                Debug.LogTime("ReqireLoginGS --> SendLoginGS()");
                mReqLoginGS = false;
                SendLoginGS();
            }
        }

        private void OnMsgHallUserData22(ref object obj)
        {
            WPServer_Hall_UserData22 req = (WPServer_Hall_UserData22)obj;

            // Nodes are indexed by _userID; a duplicate id within one packet makes Hashtable.Add
            // throw ArgumentException.
            Hashtable ht = new Hashtable();
            foreach (WPServer_Hall_UserData22_Node item in req.Items)
            {
                ht.Add(item._userID, item);
            }

            obj = ht;
        }

        private void OnMsgHallLock(object obj)
        {
        }

        private void OnMsgYourGameData22(object obj)
        {
            WPServer_YourGameData22 pnode = (WPServer_YourGameData22)obj;
            // Score, money and statistics are copied field by field onto the player's own record.
            HallLogic.m_selfinfo.iScores = pnode.lScore;
            HallLogic.m_selfinfo.iMoney = pnode.eMoney;
            HallLogic.m_selfinfo.iBankMoney = pnode.eBankValue;
            // These casts to uint wrap in an unchecked context, so a negative value such as -1
            // becomes 4294967295.
            HallLogic.m_selfinfo.lTotal = (uint)pnode.lTotal;
            HallLogic.m_selfinfo.lWin = (uint)pnode.lWin;
            HallLogic.m_selfinfo.lLose = (uint)pnode.lLose;
            HallLogic.m_selfinfo.bRunAway = pnode.bRunAway;
            HallLogic.m_selfinfo.bLimitIP = pnode.bLimitIP;
            HallLogic.m_selfinfo.bCut = pnode.bCut;
            HallLogic.m_selfinfo.lMinScore = (uint)pnode.lMinScore;
            HallLogic.m_selfinfo.wDifScore = pnode.wDifScore;
            HallLogic.m_selfinfo.bHasBankPsw = pnode.bHasBankPsw;
            HallLogic.m_selfinfo.bMaxCut = pnode.bMaxCut;
            HallLogic.m_selfinfo.wMinNetSpeed = pnode.wMinNetSpeed;
            HallLogic.m_selfinfo.bMaxRunAway = pnode.bMaxRunAway;
            HallLogic.m_selfinfo.dwBeginExperience = pnode.dwBeginExperience;
            HallLogic.m_selfinfo.dwDegreeID = pnode.dwDegree;
            HallLogic.m_selfinfo.dwThisExperience = pnode.wThisExperience;
            HallLogic.m_selfinfo.dwCurrExperience = pnode.wCurrExperience;
            HallLogic.m_selfinfo.iCharms = pnode.iCharms;
            HallLogic.m_selfinfo.iReliveTime = pnode.iReliveTime;
        }

        private void OnMsgHallServerInfoEx(object obj)
        {
            _ = (WPServer_Hal_ServerInfoEX)obj;
        }

        private bool SendRepUserType(int iType)
        {
            WPServer_Hal_RespondType type = new WPServer_Hal_RespondType();
            type.iType = iType;

            return packer.SendMsg(type);
        }

        private void OnMsgHallRequestType(object obj)
        {
            WPServer_Hal_RequestType req = (WPServer_Hal_RequestType)obj;
            // The requested type is echoed back unchanged in a respond-type packet.
            SendRepUserType(req.iType);
        }

        private void OnMsgHallHintMsgEx(object obj)
        {
            _ = (WP_WPServer_Hint_Msg_Ex)obj;
        }

        private void OnMsgHallHintMsg(object obj)
        {
            _ = (WP_WPServer_Hint_Msg)obj;
        }

        private void OnMsgServerCut(object obj)
        {
            _ = (WP_Bank_Server_Cut)obj;
        }

        /// <summary>
        /// 处理用户注册
        /// </summary>
        /// <param name="loginname">用户名</param>
        /// <param name="password">密码</param>
        /// <param name="nickname">用户昵称</param>
        /// <param name="bsex">性别</param>
        /// <param name="regSvr">API名称</param>
        /// <param name="regSvrPort">API端口</param>
        public bool UserRegister(string loginname, string password, string nickname, byte bsex, string regSvr = "register.example", int regSvrPort = 5060)
        {
            Pub.WRS_IP = regSvr;
            Pub.WRS_PORT = regSvrPort;
            return true;
        }

        /// <summary>
        /// 处理注册结果
        /// </summary>
        /// <param name="obj">传进行用户注册的具体信息</param>
        private void OnMsgRegistResult(object obj)
        {
        }

        private void OnMsgFastRegistResult(object obj)
        {
        }

        /// <summary>
        /// 处理用户修改绑定账号昵称信息的请求（旧接口）
        /// </summary>
        /// <param name="uid">用户ID</param>
        /// <param name="sex">性别</param>
        /// <param name="loginname">用户登录名</param>
        /// <param name="nickname">用户昵称</param>
        /// <param name="password">密码</param>
        /// <param name="oldpassword">旧密码</param>
        /// <returns>成功返回true,否则返回false</returns>
        public bool ModifyInfo(uint uid, byte sex, string loginname, string nickname, string password, string oldpassword)
        {
            // Returns true whatever the task does; the outcome arrives as a modify-info result
            // message.
            DoTaskModifyInfo(uid, sex, loginname, nickname, password, oldpassword);
            return true;
        }

        private void OnMsgModifyInfo(object obj)
        {
            WPServer_Modify_Info_Res req = (WPServer_Modify_Info_Res)obj;
            _ = req.iRes;
        }

        private void OnMsgUserLeft(object obj)
        {
            _ = (WP_WPServer_UserLeft)obj;
        }

        /// <summary>
        /// 不玩了，换房间的报文
        /// </summary>
        /// <param name="byRequest">2为不玩了，1为换房间</param>
        public bool SendCutGameServer(byte byRequest)
        {
            WP_WPServe_User_CutGameServer pnode = new WP_WPServe_User_CutGameServer();
            pnode.byRequest = byRequest;
            return SendMsg(pnode);
        }

        public bool SendGetJettonMoney()
        {
            WPServer_Get_JettonMoney userinfo = new WPServer_Get_JettonMoney();
            // The request carries the player's id and the current GameId; its response id is
            // consumed in HandleMessages without a handler.
            userinfo.dwUserID = HallLogic.m_selfinfo.dwUserID;
            userinfo.wGameID = GameId;
            return SendMsg(userinfo);
        }

        private void OnScoreLimitList(object obj)
        {
            WPServer_ScoreLimit res = (WPServer_ScoreLimit)obj;
            // Items are appended and never cleared here, so every score-limit packet adds to the
            // list.
            HallLogic.score_limit_list.AddRange(res.Items);
        }

        private void OnLoginPriseInfo(object obj)
        {
            WPServer_RespLoginPriseInfo res = (WPServer_RespLoginPriseInfo)obj;
            // UpdateItemsAll merges this packet into the static aggregate, and the log reports the
            // aggregate's total item count, not this packet's.
            res.UpdateItemsAll();
            Debug.Log("WPServer_RespLoginPriseInfoAll <<< {0}", WPServer_RespLoginPriseInfoAll.Items.Count);
        }

        public void ReLogin(ushort gameId)
        {
            // The heartbeat is stopped before logging in again with the stored name. A stored MD5
            // password is passed with the encrypted flag set; otherwise the plain password is
            // passed with the flag cleared. Unlike UserLogin, the gameId argument goes to the
            // login task but is not saved in GameId.
            m_packer.StopHeartBeat();
            DoTaskLogin(m_username, m_password_md5 == "" ? m_password : m_password_md5, gameId, false, m_bindcode, m_password_md5 != "");
        }

        public bool SendBindMobileReq(byte byOP, string strMobile, string strOldMobile, string strVerifyCode)
        {
            // The request carries the player's own id from m_selfinfo along with the operation
            // code and the phone fields.
            return SendMsg(new WPServer_Bind_Mobile_Req(byOP, HallLogic.m_selfinfo.dwUserID, strMobile, strOldMobile, strVerifyCode));
        }

        public bool SendGetGameUserNum()
        {
            WPServer_Req_GameUser_Num req = new WPServer_Req_GameUser_Num();
            // Asks for the player count of the current GameId; the response id is consumed in
            // HandleMessages without a handler.
            req.wGameID = GameId;
            return SendMsg(req);
        }

        /// <summary>
        /// 队列请求
        /// </summary>
        public bool SendHallQueneJoin(byte isQuene)
        {
            WPServer_HallQueneJoin pnode = new WPServer_HallQueneJoin();
            pnode.bIsQuene = isQuene;
            // Only the queue flag varies; reason and minimum money are always 0.
            pnode.byReason = 0;
            pnode.iMinMoney = 0;
            return SendMsg(pnode);
        }

        public bool SendHallQueneConfirm()
        {
            WPServer_HallQuene_Confirm pnode = new WPServer_HallQuene_Confirm();
            // Always sends agreement; there is no path that refuses.
            pnode.bAgree = 1;
            return SendMsg(pnode);
        }
        public void OnHallQueneConfirm(object obj)
        {
            // Confirms automatically on every confirmation request and ignores the payload.
            SendHallQueneConfirm();
        }

        public bool SendMacthRank(int serverid, int rankNum = 10)
        {
            WPServer_MatchRankReq pnode = new WPServer_MatchRankReq();
            pnode.iGameID = GameId;
            pnode.iServerID = serverid;
            // Ten ranks are requested unless the caller passes another count.
            pnode.rankNum = rankNum;
            pnode.iReserved1 = 0;
            return SendMsg(pnode);
        }

        public bool SendBindInfo()
        {
            WPServer_Get_BindInfo req = new WPServer_Get_BindInfo();
            req.dwReserved1 = 0;

            return SendMsg(req);
        }

        public void On3rdPartyDataProxy(object obj)
        {
            WPServer_3rdPartyData_Proxy req = (WPServer_3rdPartyData_Proxy)obj;
            // Overwrites the stored name and MD5 password, so later SendLoginGS and ReLogin calls
            // use these credentials instead of those from UserLogin.
            m_username = req.Name;
            m_password_md5 = req.PswMd5;
        }

        public void OnUserCommonInfoRes(object obj)
        {
            WPServer_CommonInfo_Res req = (WPServer_CommonInfo_Res)obj;
            // The whole common-info record is replaced by the latest response.
            HallLogic.UserDataEx.CommonInfo = req;
        }

        public void OnUserDataExResp(object obj)
        {
            WPServer_UserData_Resp req = (WPServer_UserData_Resp)obj;
            // Data for the player's own id replaces UserDataEx.userData. For any other user, every
            // matching entry in table_users gets the new head index and VIP flag, and ids with no
            // match are ignored.
            if (req.UserData.dwUserId == m_userId)
            {
                HallLogic.UserDataEx.userData = req.UserData;
            }
            else
            {
                foreach (ST_Simple_TableUser_EX user in HallLogic.table_users)
                {
                    if (user.userID == req.UserData.dwUserId)
                    {
                        user.HeadIndex = req.UserData.iLogo;
                        user.IsVip = req.UserData.IsVip;
                    }
                }
            }
        }

        public void OnVIPUpdate(object obj)
        {
            WPServer_UserVipUpdate req = (WPServer_UserVipUpdate)obj;
            // Writes into the userData object last stored by OnUserDataExResp, so a later
            // user-data response overwrites these values.
            HallLogic.UserDataEx.userData.iVip = req.vipId;
            HallLogic.UserDataEx.userData.iVipExpired = req.vipExpired;
        }

        public void OnGameCustomerInfoRes(object obj)
        {
            WPServer_GameCustomerInfo_Resp req = (WPServer_GameCustomerInfo_Resp)obj;
            // The packet is first merged into a static aggregate, and the XML of that aggregate,
            // not of this single packet, is stored.
            req.UpdateItemsAll();
            HallLogic.UserDataEx.XmlInfo = WPServer_GameCustomerInfo_Resp_All.Xml;
        }

        public void onUpdateSpecial(object obj)
        {
            WP_WPServer_UpdateSpecial res = (WP_WPServer_UpdateSpecial)obj;
            // Honour updates for other users are ignored.
            if (res.userID == HallLogic.m_selfinfo.dwUserID)
            {
                HallLogic.m_selfinfo.mHonor = res.i64Honour;
            }
        }

        public void OnDashifenUpdate(object obj)
        {
            _WPServer_Dashifeng_Update res = (_WPServer_Dashifeng_Update)obj;
            // Only the player's own score is stored; updates for other users are dropped.
            if (res.dwUserID == HallLogic.m_selfinfo.dwUserID)
            {
                HallLogic.m_selfinfo.mDaShiFen = res.dashifeng;
            }
        }

        public void onRespExtraInfo(object obj)
        {
            WP_WPServer_RespExtraInfo res = (WP_WPServer_RespExtraInfo)obj;
            // Writes the same mHonor field as onUpdateSpecial, so whichever of the two messages
            // arrives last wins.
            if (res.userID == HallLogic.m_selfinfo.dwUserID)
            {
                HallLogic.m_selfinfo.mHonor = res.i64Honour;
            }
        }

        public void onPswChangeResp(object obj)
        {
            WPServer_PSWChange_Resp res = (WPServer_PSWChange_Resp)obj;
            // The flag is only updated when the response names the player's own id.
            if (res.iUserID == HallLogic.m_selfinfo.dwUserID)
            {
                HallLogic.PswChanged = res.isChanged;
            }
        }

        public void OnGoldIngotsResp(object obj)
        {
            WPServer_UserGoldIngotsResp res = (WPServer_UserGoldIngotsResp)obj;
            // Stored without any user-id check.
            HallLogic._iGoldIngots = res.iGoldIngots;
        }

        public void OnGsUserResp(object obj)
        {
            WPServer_GSUser_Resp res = (WPServer_GSUser_Resp)obj;
            // Maps each server id to its user count; a repeated iServerID in one packet makes
            // Dictionary.Add throw ArgumentException.
            Dictionary<int, int> dicRoomUsers = new Dictionary<int, int>();
            foreach (GS_NUM_NODE item in res.Items)
            {
                dicRoomUsers.Add(item.iServerID, item.iUserNum);
            }
            // Level lists are indexed from 0 here, whereas OnMsgServerListEx numbers levels from
            // 1. Rooms absent from the response keep their old count: if room 7 holds 50 users and
            // the packet lists only room 8, room 7 stays at 50.
            for (int level = 0; level < (int)FIELD_TYPE.COUNT; level++)
            {
                foreach (ServerRoom room in HallLogic.LevelServerList[level])
                {
                    if (dicRoomUsers.ContainsKey(room.server_id))
                    {
                        room.users = dicRoomUsers[room.server_id];
                    }
                }
            }
            // Re-sorted because user counts may have changed.
            HallLogic.SortLevelSvrLst();
        }
    }
}
