/*
 * Drives the hall scene where the player picks a room. Start sends the initial user, task and
 * player-count requests, registers UIHandleMessage with CommModule, builds the room list and fills
 * the score, honor, gold and avatar widgets from cached hall data. Server responses arrive through
 * UIHandleMessage, which dispatches on main and sub message IDs. Its handlers refresh labels, show
 * error dialogs, clear ClickRoom's loading window, or load the gaming scene once this user enters
 * a room. Other code can ask for a refresh by setting the static UserValuesToUpdate flags, which
 * Update handles once per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Eldeto.Common;
using Eldeto.Common.Config;

public class RoomChoose : MonoBehaviour
{
    /// <summary>
    /// the enums that will be checked if need to update
    /// </summary>
public static UserValueTypes UserValuesToUpdate=UserValueTypes.NULL;

    /// <summary>
    /// Declared as a const so the WpMsgs ID can serve as a case label in UIHandleMessage.
    /// </summary>
    private const int SUB_FIND_SEAT_RES = WpMsgs.WP_MSG_ID_HALL_FINDSEAT_RES;

    public GameObject m_server_item;
    public GameObject m_guideUser;
    public UILabel m_lblMoneyName;

    public UILabel m_lblScore;
    public UILabel m_lblHonor;

    public UILabel m_lblGoldPoint;
    public UILabel m_lblGoldIngot;

    public UIPanel m_panel;

    public GameObject mBtnMsg;

    /// <summary>
    /// Static, so the award text built by OnReceiveAward survives scene reloads and later visits
    /// show the guide without asking the server again.
    /// </summary>
    private static string AwardsText = string.Empty;

    void Awake()
    {
        // Set to ALL so the first Update issues the refresh requests selected by that value and
        // redraws the labels.
        UserValuesToUpdate = UserValueTypes.ALL;
        Timer.Wait(1, () =>
        {
            BaseConfig.Instance().RewardsAddLoginUiToHall();
        });
    }

    void Start()
    {
        // The btn_more button stays visible only on Android, and only when the custom config does
        // not hide it.
        if (Application.platform != RuntimePlatform.Android
            || CustomConfig.getInstance().hideMoreButton())
        {
            GameObject more = GameObject.Find("btn_more");
            more.SetActive(false);
        }

        // The method name is passed as a string, so it must keep matching restartWhenThirdLogout
        // below; nothing in this class calls that method directly.
        PlatformHelper.setLogoutCallback("Camera", "restartWhenThirdLogout", string.Empty);
        CommModule.SendGsUserNumReq((uint)GlobalData.CurrentUser.Uid, GlobalData.GAME_ID, 0);
        CommModule.GetUserData(HallLogic.UserDataEx.userData.dwUserId, 0);
        BaseConfig.Instance().HallStart();

        if(!CustomConfig.getInstance().isCustomVELVADOR()){
            GameObject.Find ("moreGame").SetActive (false);
        }

        StatisticsUtil.addUIEvent("RoomChoose");

        // send get task id msg
        GameObject newTaskHint = GameObject.Find("taskHint");
        BaseConfig.Instance().taskShowNewTaskHint(newTaskHint);
        BaseConfig.Instance().taskSendGetAllTaskDataMsg(GlobalData.GAME_ID, (int)GlobalData.CurrentUser.Uid);

        // Registers UIHandleMessage with CommModule; the server responses to the requests sent
        // above are handled there.
        CommModule.Singleton.RegUiMsgHandler(this.UIHandleMessage);
        BaseConfig.Instance().RegisterMsg(mBtnMsg);

        GameObject clonedGameItem = BaseConfig.Instance().InitHallRoomList();
        clonedGameItem.transform.parent = GameObject.Find("room_panel").transform;
        clonedGameItem.transform.localPosition = new Vector3(0, 0, 0);
        clonedGameItem.transform.localScale = new Vector3(1, 1, 1);
        // Money comes from the cached common-info block. LastScore is the value ClickRoom compares
        // against each server's low score limit.
        Global.CurrentUserMoney = BaseConfig.Instance().GetCommonInfoResMoney(HallLogic.UserDataEx.CommonInfo);
        Global.LastScore = Global.CurrentUserMoney;
        GameObject.Find("Label_username").GetComponent<UILabel>().text = SelfUserInfo.Nickname;
        m_lblScore.text = Global.LastScore + "";
        Global.CurrentUserMoney = Global.LastScore;
        m_lblMoneyName.text = TextManager.LoadText("hall_MoneyName");

        if (BaseConfig.Instance().ShowHonor())
        {
            RefreshHonor();
        }
        else
        {
            // Deactivates the label's parent so the whole honor widget disappears, not just its
            // text.
            m_lblHonor.transform.parent.gameObject.SetActive(false);
        }
        m_lblGoldPoint.text = HallLogic.SelfGoldPoint + "";
        BaseConfig.Instance().ShowPropShop(GameObject.Find("Panel"));
        UISprite sprite = GameObject.Find("headlogo").GetComponent<UISprite>();
        // Global.LastIcon is narrowed to a byte before the sprite name lookup; OnUserDataExResp
        // later updates both the sprite and LastIcon.
        sprite.spriteName = Register.getHeadSpriteName((byte)(Global.LastIcon));
        if (HallLogic.IsVip)
        {
            VipDataManager.LoadVipAvatar(sprite.transform.parent, 110, new Vector3(92, 55, -3),3);
        }

        //升级会员经验值  依靠延时来刷新
        Timer.Wait(0.5f, () =>
        {
            // Repeats the same avatar load, with identical parent, size, position and last
            // argument, after the delay.
            if (HallLogic.IsVip)
            {
                VipDataManager.LoadVipAvatar(sprite.transform.parent, 110, new Vector3(92, 55, -3), 3);
            }
        });

        // The profile-completion award guide is shown only while the user has not yet received
        // that award.
        if (!HallLogic.UserDataEx.userData.HasAward) {
            DebugManager.Log("==========显示完善资料奖励信息");
            // On the first visit the text is requested, and OnReceiveAward builds and shows it
            // when the response arrives. Later visits reuse the cached text.
            if (string.IsNullOrEmpty(AwardsText))
            {
                CommModule.SendGetPerfectAwardInfo();
                DebugManager.Log("============发送完善资料奖励信息");
            }
            else {
                DebugManager.Log("===============已经取得了奖励内容数据，直接显示");
                GameObject clonedAward = BaseConfig.Instance().InitHallUserGuide(AwardsText);
                clonedAward.transform.parent = GameObject.Find("userInfo").transform;
                clonedAward.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        BaseConfig.Instance().RewardsAddMoneyCallBack(RefreshPoint);

        // Keys 1 to 3 map to the objects server_item1 to server_item3. A Hashtable returns null
        // for a missing key, so a slot without a server is hidden: a list with keys 1 and 2 hides
        // server_item3.
        Hashtable serverList = HallLogic.levelserverlist;
        if (serverList.Count > 0)
        {
            for (int i = 1; i <= 3; i++)
            {
                GameObject server_item = GameObject.Find("server_item" + i);
                ServerRoom serverRoom = (ServerRoom)serverList[i];
                if (serverRoom != null)
                {
                    ushort serverId = (ushort)serverRoom.server_id;
                    // This is the server ID that ClickRoom later checks against score limits and
                    // stores as Global.GameServerId.
                    server_item.GetComponent<ClickRoom>().m_server_id = serverId;
                }
                else if (server_item != null)
                {
                    server_item.SetActive(false);
                }
            }
        }
        else
        {
            // With no servers at all, a message is shown and every room object under room_panel is
            // destroyed.
            Dialog.ShowOnlyMessage("没有房间");
            Transform roomPanel = GameObject.Find("room_panel").transform;
            foreach (Transform room in roomPanel)
            {
                Destroy(room.gameObject);
            }
        }
            // The top promotion is added whether or not any rooms exist.
            GameObject clonedTopPromot = BaseConfig.Instance().InitHallTop();
            clonedTopPromot.transform.parent = GameObject.Find("header").transform;
            clonedTopPromot.transform.localPosition = new Vector3(-380f, -38f, 0);
            clonedTopPromot.transform.localScale = new Vector3(1f, 1f, 1);

        StatisticsUtil.addEvent("InHall");
        StatisticsUtil.onEventEnd("LoginTime");
        
        // Paired with OnDestroy, which hides the toolbar again when the scene goes away.
        PlatformHelper.show91ToolBar(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Other code sets this static value to ask for a refresh. It is handled at most once per
        // frame and then reset, so requests set within one frame are served by a single call.
        if (UserValuesToUpdate!=UserValueTypes.NULL)
        {
            // COMMON_INFO is always added: HONOR alone sends both the common-info and the honor
            // requests.
            RefreshUserValues(UserValuesToUpdate | UserValueTypes.COMMON_INFO);
            UserValuesToUpdate = UserValueTypes.NULL;
        }
    }

    private void RefreshUserValues(UserValueTypes valueTypes)
    {
        uint userId = Global.CurrentUserId_uint;
        ushort gameId = conn.GAME_ID;
        // Each check is a bitwise test, so any combination of types sends one request per set bit.
        if ((valueTypes & UserValueTypes.COMMON_INFO) > 0)
        {
            CommModule.GetCommonInfo(userId, gameId);
        }
        if ((valueTypes & UserValueTypes.USER_INFO) > 0)
        {
            CommModule.GetUserData(userId, 0);
        }
        if ((valueTypes & UserValueTypes.HONOR) > 0)
        {
            CommModule.GetHonour(userId, gameId, 0,0);
        }
        if ((valueTypes & UserValueTypes.GOLD_INGOT) > 0)
        {
            CommModule.ReqGoldIngots(0, 0);
        }
        //更新显示
        RefreshPoint();
        // These redraws use values cached before the requests above are answered.
        // OnUserCommonInfoRes and OnUserDataExResp update the labels again when their responses
        // arrive.
        RefreshHonor();
        RefreshGoldPoint();
    }

    void clearLoading()
    {
        // "loading(Clone)" is the name Unity gives the loading prefab instance created by
        // ClickRoom.EnterRoom, and only the first active match is destroyed. This does not reset
        // ClickRoom's entering state; OnHallComeInRoomFail also calls ClickRoom.StopAnimationOnly
        // for that.
        Destroy(GameObject.Find("loading(Clone)"));
    }

    void GotoRoom()
    {
        // Saves the level through Util.saveLastLevelEnterRoom before loading gaming, so the saved
        // value refers to the hall scene.
        CommModule.Active = false;
        Util.saveLastLevelEnterRoom(Application.loadedLevel);
        SceneManager.LoadAppScenes("gaming");
    }

    /** 更新金币数量 */
    void RefreshPoint()
    {
        DebugManager.LogWarning("RefreshPoint ////////////////////////////////////");
        // Copies CurrentUserMoney into LastScore so the label and ClickRoom's score check use the
        // same amount. Start also registers this method as the money callback for rewards.
        Global.LastScore = Global.CurrentUserMoney;
        m_lblScore.text = Global.LastScore.ToString() ;
    }

    void RefreshHonor()
    {
        m_lblHonor.text = ""+HallLogic.SelfHonor;
    }

    void RefreshGoldPoint()
    {
        m_lblGoldPoint.text = "" + HallLogic.SelfGoldPoint;
        m_lblGoldIngot.text = "" + HallLogic.SelfGoldIngots;
    }

    void OnDestroy()
    {
        PlatformHelper.show91ToolBar(false);
    }

    /// <summary>
    /// Reached by name through the logout callback registered in Start; it returns to the Start
    /// scene.
    /// </summary>
    private void restartWhenThirdLogout()
    {
        DebugManager.Log("restartWhenThirdLogout !!!");
        SceneManager.LoadAppScenes("Start");
    }

    #region Handle Message

    bool UIHandleMessage(MsgItem item)
    {
        // The main ID picks the group and the sub ID picks the handler; unknown IDs fall through
        // without action.
        switch (item.idMain)
        {
            case Const.MDM_GR_LOGIN:
                switch (item.idSub)
                {
                    case Const.WP_MDM_LOGIN_HALL_LOGIN_RET:
                        OnHallLoginRet(item); break;
                    case SUB_FIND_SEAT_RES:
                        OnHallFindSeatRes(item); break;
                    // An enter failure and a watch-chair seat failure share the same cleanup.
                    case Const.SUB_GS_USER_HALL_ENTER_FAILURE:
                        OnHallComeInRoomFail(item); break;
                    case Const.SUB_WP_GS_USER_WATCHCHAIR_FIND_SEAT_FAIL:
                        OnHallComeInRoomFail(item); break;
                    case Const.WP_MDM_LOGIN_PLATFORM_USER:
                        OnHallUserComeInRoomEx(item); break;
                    case Const.SUB_GP_OPTION_ROOM_FAILURE:
                        OnHallHintMsg(item); break;
                    case Const.SUB_GP_OPTION_SYSTEM_MSG:
                        OnHallHintMsgEx(item); break;
                    case Const.WPServer_SUB_Cut_User:
                        OnServerCut(item); break;
                    case Const.WP_MDM_LOGIN_SYSTEM_NOTICE_STRING:
                        OnServerMsg(item); break;
                    case Const.WP_MDM_USE_ITEM_RESP:
                        OnUseItemResp(item); break;
                    case Const.WP_MDM_USER_ITEM_RESP:
                        OnUserItemResp(item); break;
                    case Const.WP_MDM_LOGIN_MOBILE_BIND_USERID:
                        OnMobileBindUser(item); break;
                    case Const.WPServer_SUB_CommonInfo_Resp:
                        OnUserCommonInfoRes(item); break;
                    case Const.WPServer_SUB_UserData_Resp:
                        OnUserDataExResp(item); break;
                    // Loss and win honor changes both redraw the honor label from HallLogic.
                    case Const.WPServer_Sub_Honor_Loss_Changed:
                    case Const.WPServer_Sub_Honor_Win_Changed:
                        OnHonorChanged(item); break;
                    //收到奖励并刷新
                    case  Const.WPServer_SUB_PerfectAwardInfo_Resp:
                        OnReceiveAward(item);break;
                    case Const.SUB_GS_USER_HALL_ENTER_FAILURE_2:
                        OnCutUserReturn(item); break;
                } break;
            case Const.WPClient_MAIN_TASK:
                switch (item.idSub)
                {
                    case Const.WPClient_SUB_CONNECT_STATUS:
                        OnHeartBeatMissed(item); break;
                    case Const.WPClient_SUB_TASK_RESULT:
                        OnTaskResult(item); break;
                } break;
        }

        // Every message, handled above or not, is also passed to BaseConfig's task handling.
        BaseConfig.Instance().taskHandleTaskMsgs(item);

        // Returns true whatever the IDs were.
        return true;
    }

    /** 收到用户修改资料时的奖励，显示修改资料的奖励 */
    private void OnReceiveAward(MsgItem item) {
        WPServer_PerfectAwardInfo_Resp resp = (WPServer_PerfectAwardInfo_Resp)item.msg;
        List<PerfectAwardUnit> units = resp.Items;
        // A null or empty item list shows nothing and schedules no retry.
        if (units != null && units.Count > 0)
        {
            string awards = string.Empty;
            awards = TextManager.GetLanguageText("Text/string", "sp");
            string clippedToTip = string.Empty;
            for (int i = 0; i < units.Count; i++)
            {
                if (Props.ItemList.ContainsKey(units[i].iID))
                {
                    string itemName = Props.ItemList[units[i].iID].Name;
                    // Each known item appends its count and name with no separator: iNum 100 with
                    // the name "Gold" appends "100Gold". Units whose ID is missing from
                    // Props.ItemList are skipped.
                    clippedToTip += "" + units[i].iNum + itemName;
                }
                DebugManager.Log("units[i].awardType={0},{1}", (int)units[i].awardType, units[i].iID);
            }
            if (!string.IsNullOrEmpty(clippedToTip))
            {
                AwardsText = awards + clippedToTip;
                DebugManager.Log("---FillUserInfoTip---fill info awards=" + AwardsText);
                GameObject clonedAward = BaseConfig.Instance().InitHallUserGuide(AwardsText);
                clonedAward.transform.parent = GameObject.Find("userInfo").transform;
                clonedAward.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                // No item name resolved, so the same message is processed again after two seconds.
                // The retry repeats while names stay unresolved, and this != null, Unity's
                // destroyed-object check, stops it once the scene is gone.
                Timer.Wait(2, () =>
                {
                    if (this != null)
                    {
                        OnReceiveAward(item);
                    }
                });
            }
        }
    }

    // handle msgs ...

    void OnHallLoginRet(MsgItem item)
    {
        WPServer_HallLogin_Ret loginRet = (WPServer_HallLogin_Ret)item.msg;
        // iRes 0 means success; any other value is shown to the user together with the server's
        // failure text.
        if (loginRet.iRes == 0)
        {
            DebugManager.Log("hall login success");
        }
        else
        {
            DebugManager.Log(loginRet.FailInfo);
            clearLoading();
            StatisticsUtil.addErrorEvent("RoomChoose", "被服务器拒绝");
            Dialog.ShowOnlyMessage(string.Format("被服务器拒绝[{0}] {1}", loginRet.iRes, loginRet.FailInfo));
        }
    }

    void OnHallFindSeatRes(MsgItem item)
    {
        // Seat results are ignored while BaseConfig reports match play.
        if (BaseConfig.Instance().IsMatchGaming)
            return;
        WP_WPServerFindSeatRes seatRes = (WP_WPServerFindSeatRes)item.msg;
        DebugManager.Log("find room id: " + seatRes.byRoomID);
        DebugManager.Log("find station: " + seatRes.byRoomStation);
        // A zero room ID or a zero station means no seat was found, so the room is left and the
        // loading window removed.
        if (seatRes.byRoomID == 0 || seatRes.byRoomStation == 0)
        {
            DebugManager.Log("can not find seat!!!");
            CommModule.Singleton.SendRoomLeft();
            clearLoading();
            StatisticsUtil.addErrorEvent("RoomChoose", "没有找到座位");
            Dialog.ShowOnlyMessage("没有找到座位");
        }
    }

    void OnHallComeInRoomFail(MsgItem item)
    {
        CommModule.Singleton.SendRoomLeft();
        clearLoading();
        ClickRoom.StopAnimationOnly();
        Dialog.ShowOnlyMessage("进入房间失败");
        StatisticsUtil.addErrorEvent("RoomChoose", "进入房间失败");

    }

    void OnHallUserComeInRoomEx(MsgItem item)
    {
        WP_WPServe_UserComeInRoomEX comeIn = (WP_WPServe_UserComeInRoomEX)item.msg;
        // Come-in notices for other users are ignored; only the current user's own entry switches
        // to the gaming scene.
        if (comeIn._userID == HallLogic.m_selfinfo.dwUserID)
        {
            GotoRoom();
        }
    }

    /// <summary>
    /// Dialog callback: only a confirmation loads the back scene and drops the hall connection.
    /// </summary>
    public void OnDisconnect(bool isok)
    {
        if (isok)
        {
            SceneManager.LoadAppScenes(Global.BackSceneName);
            HallModule.Singleton.Disconnect();
        }
    }

    void OnHeartBeatMissed(MsgItem item)
    {
        SCMDisconnectOrHeartMissed connectStatus = (SCMDisconnectOrHeartMissed)item.msg;
        DebugManager.Log(">>>>>>>> HeartBeatMissed, isError={0}", connectStatus.IsError);
        // A status without an error is only logged.
        if (connectStatus.IsError)
        {           
            StatisticsUtil.addErrorEvent("RoomChoose", "连接已断开");
            Dialog.Show("连接已断开![0001]", OnDisconnect);
        }
    }

    void OnTaskResult(MsgItem item)
    {
        SCMTaskResult taskResult = (SCMTaskResult)item.msg;
        // Only the registration HTTP task's error code is recorded; other task results are ignored
        // here.
        if (taskResult.TaskType == HttpTask.USER_HTTP_REGIST)
        {
            StatisticsUtil.addErrorCodeEvent("RoomChoose", "" + taskResult.ErrorCode);
        }
    }

    void OnHallHintMsg(MsgItem item)
    {
        WP_WPServer_Hint_Msg hintMsg = (WP_WPServer_Hint_Msg)item.msg;
        StatisticsUtil.addErrorEvent("RoomChoose", "Hint " + hintMsg.HintString);
        Dialog.ShowOnlyMessage(hintMsg.HintString);
    }

    void OnHallHintMsgEx(MsgItem item)
    {
        WP_WPServer_Hint_Msg_Ex hintMsg = (WP_WPServer_Hint_Msg_Ex)item.msg;
        StatisticsUtil.addErrorEvent("RoomChoose", "Hint_EX " + hintMsg.HintString);
        // Flag 1 makes the hint send the user back to login on confirmation; any other flag just
        // shows the hint.
        if (hintMsg.flag == 1)
        {
            Dialog.Show(hintMsg.HintString, BackToLogin);
        }
        else
        {
            Dialog.ShowOnlyMessage(hintMsg.HintString);
        }
    }

    void OnServerCut(MsgItem item)
    {
        WP_Bank_Server_Cut msg = (WP_Bank_Server_Cut)item.msg;
        // Only a cut from the main server is handled; other cut types are ignored.
        if (msg.CutType == WP_Bank_Server_Cut.OP.EM_CUT_MAINSERVER)
        {
            StatisticsUtil.addErrorEvent("RoomChoose", "本账号被服务器踢出，请重新登录");
            Dialog.Show(Global.TEXT_ONSERVERCUT, BackToLogin);
        }
    }

    void OnServerMsg(MsgItem item)
    {   
        WPServer_Message msg = (WPServer_Message)item.msg;
        string log = string.Format("t={0},a={1},s={2},c={3},time={4},{5}", msg.byChatType, msg.byChatArea, msg.dwServerID, "msg.Color", msg.wTime, msg.TextMsg);
        DebugManager.Log(log);
        // A server message is shown only if its server ID, narrowed to ushort, is in the hall's
        // server list.
        if (HallLogic.m_serverlist.ContainsKey((ushort)msg.dwServerID))
        {
            StatisticsUtil.addErrorEvent("RoomChoose", "ServerMsg " + msg.TextMsg);
            Dialog.ShowOnlyMessage(msg.TextMsg);
        }
    }

    void BackToLogin(bool isok)
    {
        if (isok)
        {
            HallModule.Singleton.Disconnect();
            SceneManager.LoadAppScenes(Global.BackSceneName);
        }
    }

    void OnUseItemResp(MsgItem item)
    {
        string log = item.msg.ToString();
        DebugManager.Log(log);
        WPServer_UseItemResp msg = (WPServer_UseItemResp)item.msg;


    }

    void OnUserItemResp(MsgItem item)
    {
        string log = item.msg.ToString();
        DebugManager.Log(log);
        WPServer_UserItemResp msg = (WPServer_UserItemResp)item.msg;

    }

    void OnMobileBindUser(MsgItem item)
    {
        WPServer_Mobile_Bind_UserID msg = (WPServer_Mobile_Bind_UserID)item.msg;
        DebugManager.LogWarning("bind info ret.myUserID " + msg.myUserID);
        DebugManager.LogWarning("bind info ret.strMobile " + msg.strMobile);
        // The bound number is kept only for the current user; a bind for another ID clears it.
        if (msg.myUserID == HallLogic.m_selfinfo.dwUserID)
        {
            GlobalData.bind_mobile_number = msg.strMobile;
        }
        else
        {
            GlobalData.bind_mobile_number = string.Empty;
        }
    }

    void OnUserCommonInfoRes(MsgItem item)
    {
        WPServer_CommonInfo_Res commonRes = (WPServer_CommonInfo_Res)item.msg;
        // BaseConfig decides which field of the response counts as money. The label,
        // CurrentUserMoney and LastScore are all set from it.
        int iMoney = BaseConfig.Instance().GetCommonInfoResMoney(commonRes);
        m_lblScore.text = "" + iMoney;
        Global.CurrentUserMoney = iMoney;
        Global.LastScore = iMoney;       

    }

    /// <summary>
    /// 刷新用户的积分元宝
    /// </summary>
    /// <param name="item"></param>
    void OnUserDataExResp(MsgItem item)
    {
        WPServer_UserData_Resp resp = (WPServer_UserData_Resp)item.msg;
        // Data for other users is ignored. For the current user, the avatar and the gold point and
        // ingot labels are redrawn.
        if (resp.UserData.dwUserId == HallLogic.m_selfinfo.dwUserID)
        {
            //refresh head logo 
            DebugManager.LogWarning("refresh head logo");
            UISprite sprite = GameObject.Find("headlogo").GetComponent<UISprite>();
            sprite.spriteName = Register.getHeadSpriteName((byte)(resp.UserData.iLogo));
            Global.LastIcon = resp.UserData.iLogo;
            RefreshGoldPoint();
        }
    }

    void OnHonorChanged(MsgItem item)
    {
        RefreshHonor();
    }

    void OnCutUserReturn(MsgItem item)
    {
        // The cut-user return is handled entirely by BaseConfig.
        BaseConfig.Instance().HandleCutUserReturn((WP_WPServe_CutUser_Return)item.msg);
    }

    #endregion
}
