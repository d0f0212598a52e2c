/*
 * Drives a third-party login screen: Start clears stale queue data and asks the platform SDK to
 * log in, and the SDK's callback sends a Login_3rdParty request to the server. Replies arrive
 * through UIhandleMessage, which stores four separate results (special, common, proxy and login)
 * and sets a flag for each. DealWithMsg proceeds only once all four flags are set, whatever their
 * arrival order. dealWithLoginMsg then either repeats the request (state 3) or reports success to
 * the SDK, saves the account and hands off to DoAction, which picks the room-choice scene or
 * re-enters a server. Failed logins map result codes and bit flags to dialogs, and hall, bind and
 * reconnect messages are handled in the same handler.
 */
using Eldeto.Common;
using Eldeto.Upgrade;
using UnityEngine;
using System.Collections;
using System;
using LitJson;
using System.Security.Cryptography;

public class ClickOtherLoginBtn : MonoBehaviour
{
    /// <summary>
    /// Static, so it is assigned from outside this component; Start only touches it when it is
    /// non-null.
    /// </summary>
    public static UISprite loginWordSprite;
    public UISprite loadingPic;
    /// <summary>
    /// -1 while a login reply is awaited, 0 after a failed reply, 1 once DoAction has accepted the
    /// login; SCMLoginResult messages are only processed while it is -1, so a later duplicate reply
    /// is ignored.
    /// </summary>
    private int loginSuccess = -1;
    HallModule hall;
    private string errMsgStr;
    private CommModule common;
    private WPServer_3rdPartyData_Common commonResult = null;
    private WPServer_3rdPartyData_Proxy proxyResult = null;
    private SCMLoginResult loginResult = null;
    /// <summary>
    /// Value of the "state" field parsed from the common reply's Info JSON in dealWithLoginMsg.
    /// </summary>
    private int loginState = 0;
    private WPServer_3rdPartyData_Special specialResult = null;

    /// <summary>
    /// Set as each of the four replies arrives; DealWithMsg needs all four true, and a state-3
    /// retry clears them so the next round of replies is collected again.
    /// </summary>
    private bool receivedSpecial = false;
    private bool receivedCommon = false;
    private bool receivedProxy = false;
    private bool receivedLogin = false;

    /// <summary>
    /// Raw data passed back by the platform SDK; it is resent unchanged in each Login_3rdParty
    /// request, including the state-3 retry.
    /// </summary>
    public static string SpecialInput = string.Empty;
    // Use this for initialization
    void Start()
    {
        common = CommModule.Singleton;
        common.RegUiMsgHandler(UIhandleMessage);
        DebugManager.Log("loginType  " + (ushort)GlobalData.getChannelTypeIntValue(GlobalData.PlatformName));
        DebugManager.Log("logining Start");

        // Drops queued messages and any saved reconnect data from an earlier session, so replies
        // left over from a previous login are not handled here.
        CommModule.ClearMsgQueue();
        GlobalData.cutReturnData = null;

        GlobalData.has_enterroom = false;

        // The label is only swapped and laid out when a sprite has been assigned; AdjustPosition
        // reads its width, so it must run after MakePixelPerfect resizes the sprite.
        if (loginWordSprite != null)
        {
            loginWordSprite.spriteName = "logining_word";
            loginWordSprite.MakePixelPerfect();
            AdjustPosition();
        }

        // The three listed platform names use CommonLogin with their channel code; all others use
        // Login. Both pass this object's name and the method name Send3rdLoginRequest, which the
        // log text shows is called back with the SDK's data.
        if ("QQ".Equals(GlobalData.PlatformName) || "新浪微博".Equals(GlobalData.PlatformName) || "91_iOS".Equals(GlobalData.PlatformName))
        {
            DebugManager.Log("CommonLogin ");
            PlatformHelper.CommonLogin(GlobalData.getChannelTypeIntValue(GlobalData.PlatformName), name, "Send3rdLoginRequest", "0");
        }
        else
        {
            DebugManager.Log("Login ");
            PlatformHelper.Login(name, "Send3rdLoginRequest", "0");
        }
    }
    /// <summary>
    /// Callback from the platform SDK. Null or empty data sends the player back to the Start scene;
    /// otherwise the data is kept in SpecialInput and the server login request is sent.
    /// </summary>
    void Send3rdLoginRequest(string data)
    {
        SpecialInput = null;
        DebugManager.Log("android callback Send3rdLoginRequest ");
        SpecialInput = data;

        if (string.IsNullOrEmpty(SpecialInput))
        {
            GlobalData.LastScenes = "Start";
            SceneManager.BackScenes();
        }
        else
        {
            SendLoginRequest();
        }

    }

    /// <summary>
    /// Places the loading picture left of the word sprite with a 20-unit gap: with a word width of
    /// 200 and a picture width of 40, x = -100 - 20 - 20 = -140. Widths are integers, so odd widths
    /// are truncated when halved.
    /// </summary>
    void AdjustPosition()
    {
        loadingPic.gameObject.transform.localPosition = new Vector3(-loginWordSprite.width / 2 - loadingPic.width / 2 - 20, loadingPic.gameObject.transform.localPosition.y, loadingPic.gameObject.transform.localPosition.z);
        loadingPic.MakePixelPerfect();
    }

    void SendLoginRequest()
    {
        DebugManager.LogWarning("GameMain.Username " + SelfUserInfo.Username);
        DebugManager.LogWarning("GameMain.VerifyCode " + GlobalData.VerifyCode);

        string password = (string.IsNullOrEmpty(SelfUserInfo.Password_Other)) ? SelfUserInfo.Password : SelfUserInfo.Password_Other;

        ushort loginType = (ushort)getChannelType(PlatformHelper.GetThirdParameters());
        DebugManager.Log("loginType  " + loginType);

        // The account name and password are only sent while HasBindOtherAccount is empty and both
        // are set; DoAction sets it to "bind" after a success, so later requests send empty
        // credentials and rely on SpecialInput.
        if (string.IsNullOrEmpty(GlobalData.HasBindOtherAccount) && !string.IsNullOrEmpty(SelfUserInfo.Password) && !string.IsNullOrEmpty(SelfUserInfo.Username))
        {
            DebugManager.Log("Login_3rdParty 1 ");


            CommModule.Login_3rdParty(loginType, GlobalData.GAME_ID, SelfUserInfo.Username, SelfUserInfo.Password, GlobalData.VerifyCode, string.Empty, SpecialInput, string.Empty);
        }
        else
        {
            DebugManager.Log("Login_3rdParty 2 ");
            CommModule.Login_3rdParty(loginType, GlobalData.GAME_ID, string.Empty, string.Empty, GlobalData.VerifyCode, string.Empty, SpecialInput, string.Empty);

        }

        // Config setup runs right after the request is queued, before any reply has arrived.
        BaseConfig.Instance().InitWhenLogin(common);
        BaseConfig.Instance().MatchInitWhenLogin();
    }

    /// <summary>
    /// Reads the channel code from the SDK's JSON parameters: '{"payCode":"7"}' gives 7. Null,
    /// empty or text without "payCode" falls back to 1. int.Parse throws if the value is not an
    /// integer.
    /// </summary>
    private int getChannelType(string info)
    {
        JsonData jd = string.IsNullOrEmpty(info) ? null : JsonMapper.ToObject(info);
        if (info != null && info.Contains("payCode") && jd["payCode"] != null)
        {
            int code = int.Parse(jd["payCode"].ToString());
            DebugManager.Log("info : -->" + info);

            return code;
        }

        return 1;
    }

    /// <summary>
    /// Dialog callback: confirming returns to the Start scene; cancelling leaves the screen as it
    /// is.
    /// </summary>
    public void ClickDialog(bool isOK)
    {
        if (isOK)
        {
            SceneManager.LoadAppScenes("Start");
        }
    }


    #region 协议号相应接收函数
    /// <summary>
    /// Central receiver for all messages while this screen is active. It returns true after storing
    /// one of the three 3rd-party replies or a successful SCMLoginResult, and false for everything
    /// else, including a failed login.
    /// </summary>
    private bool UIhandleMessage(MsgItem item)
    {
        DebugManager.Log(" item -0---------------- " + item.msg + "   loginSuccess = " + loginSuccess);

        // Task results do not return from here, so the message still goes through the checks
        // below.
        if (item.msg is SCMTaskResult)
        {
            SCMTaskResult taskResult = (SCMTaskResult)item.msg;
            if (taskResult.TaskType == HttpTask.USER_HTTP_REGIST)
            {
                StatisticsUtil.addErrorCodeEvent("Connecting", string.Empty + taskResult.ErrorCode);
            }
            else if (taskResult.TaskType == 1)
            {
                Dialog.showResult(TextManager.Get("dialog_prompt3"), ClickDialog, false);
            }
        }

        if (item.msg is SCMDisconnectOrHeartMissed)
        {
            SCMDisconnectOrHeartMissed miss = (SCMDisconnectOrHeartMissed)item.msg;
            if (miss.IsError)
            {
                Dialog.showResult(TextManager.Get("dialog_prompt3"), ClickDialog, false);
            }
        }
        if (item.msg is WPServer_3rdPartyData_Special)
        {
            specialResult = (WPServer_3rdPartyData_Special)item.msg;

            DebugManager.Log(" WPServer_3rdPartyData_Special  result.byState=" + specialResult.byState);
            DebugManager.Log(" WPServer_3rdPartyData_Special  result.Info=" + specialResult.Info);
            receivedSpecial = true;
            DealWithMsg();
            return true;
        }


        if (item.msg is WPServer_3rdPartyData_Common)
        {
            commonResult = (WPServer_3rdPartyData_Common)item.msg;
            DebugManager.Log(" WPServer_3rdPartyData_Common  result.byState=" + commonResult.byState);
            DebugManager.Log(" WPServer_3rdPartyData_Common  result.Info=" + commonResult.Info);
            receivedCommon = true;
            DealWithMsg();
            return true;
        }

        if (item.msg is WPServer_3rdPartyData_Proxy)
        {
            proxyResult = (WPServer_3rdPartyData_Proxy)item.msg;
            DebugManager.Log("WPServer_3rdPartyData_Proxy  result.byState=" + proxyResult.byState);
            DebugManager.Log("WPServer_3rdPartyData_Proxy  name=" + proxyResult.Name);
            receivedProxy = true;
            DealWithMsg();
            return true;
        }


        // Success only stores the result and waits for the other three replies via DealWithMsg.
        // receivedLogin is set before the success check, so a failed result also counts toward the
        // four flags.
        if (item.msg is SCMLoginResult && loginSuccess == -1)
        {//登陆返回
            loginResult = (SCMLoginResult)item.msg;
            DebugManager.Log("result.Success XXX " + loginResult.Success);
            receivedLogin = true;
            if (loginResult.Success)
            {
                DealWithMsg();
                return true;
            }
            else
            {
                // Marks the attempt as failed so further SCMLoginResult messages are ignored until
                // loginSuccess is reset to -1.
                loginSuccess = 0;
                errMsgStr = loginResult.ErrorInfo;
                // The sentinel "Other" survives only if no code below picks a message; it decides
                // whether ShowErrorDialog runs at the end.
                string dialogMessage = "Other";
                DebugManager.Log("login failed " + errMsgStr);

                WPServer_Login_Ret loginRet = loginResult.LoginRet;
                // The first chain checks iRes 1 to 6, then bit 2 of dwRetVal. iRes -1 with
                // non-empty FailInfo leaves the sentinel in place, so the server's error text is
                // shown later unless a bit below matches.
                if (loginRet.iRes == -1 && loginRet.FailInfo.Length > 0)
                {
                    errMsgStr = loginResult.ErrorInfo;
                }
                else if (loginRet.iRes == 1)
                {
                    dialogMessage = TextManager.Get("verify_msg10");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if (loginRet.iRes == 2)
                {
                    dialogMessage = TextManager.Get("verify_msg10");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if (loginRet.iRes == 3)
                {
                    dialogMessage = TextManager.Get("verify_msg11");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if (loginRet.iRes == 4)
                {
                    dialogMessage = TextManager.Get("verify_msg11");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if (loginRet.iRes == 5)
                {
                    dialogMessage = TextManager.Get("verify_msg13");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if (loginRet.iRes == 6)
                {
                    dialogMessage = TextManager.Get("verify_msg12");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if ((loginRet.dwRetVal & 2u) == 2u)
                {
                    dialogMessage = TextManager.Get("verify_msg10");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                // A second, separate chain tests dwRetVal bits in the order 4, 8, 16, 32, 128, 64,
                // 256, 512, 1024, and the first set bit wins: dwRetVal 136 (128 + 8) shows
                // verify_msg15. Because it is separate from the iRes chain, both chains can each
                // open a dialog, and dialogMessage keeps the later text.
                if ((loginRet.dwRetVal & 4u) == 4u)
                {
                    dialogMessage = TextManager.Get("verify_msg14");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if ((loginRet.dwRetVal & 8u) == 8u)
                {
                    dialogMessage = TextManager.Get("verify_msg15");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if ((loginRet.dwRetVal & 16u) == 16u)
                {
                    dialogMessage = TextManager.Get("verify_msg16");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if ((loginRet.dwRetVal & 32u) == 32u)
                {
                    dialogMessage = TextManager.Get("verify_msg17");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if ((loginRet.dwRetVal & 128u) == 128u)
                {
                    // FailInfo holds a user ID, optionally followed by a comma and a mobile value:
                    // "42,abc" sets dwUserID to 42 and m_mobile_number to "abc"; with no comma
                    // only the ID is set.
                    string failkey = loginRet.FailInfo;
                    string[] values = failkey.Split(new char[] { ',' });
                    if (values.Length > 1)
                        HallLogic.m_mobile_number = values[1];
                    HallLogic.m_selfinfo.dwUserID = (uint)(int.Parse(values[0])); //弹出验证账号的界面
                    dialogMessage = TextManager.Get("verify_msg1");
                    Dialog.Show(dialogMessage, GotoVerfify, true);
                }
                else if ((loginRet.dwRetVal & 64u) == 64u)
                {
                    dialogMessage = TextManager.Get("verify_msg2");
                    Dialog.Show(dialogMessage, GotoVerfify, true);
                }
                else if ((loginRet.dwRetVal & 256u) == 256u)
                {
                    dialogMessage = TextManager.Get("verify_msg3");
                    Dialog.Show(dialogMessage, GotoVerfify, true);
                }
                else if ((loginRet.dwRetVal & 512u) == 512u)
                {
                    dialogMessage = TextManager.Get("verify_msg4");
                    Dialog.Show(dialogMessage, GotoVerfify, true);
                }
                else if ((loginRet.dwRetVal & 1024u) == 1024u)
                {
                    dialogMessage = TextManager.Get("verify_msg9");
                    Dialog.Show(dialogMessage, ClickBtn, true);
                }
                else if (dialogMessage == "Other")
                {
                    ShowErrorDialog(errMsgStr);
                }
                // The statistic records the chosen text, or "Other" when the server's own error
                // text was shown.
                StatisticsUtil.addErrorEvent("Connecting", dialogMessage);
                return false;
            }
        }

        // The hall branch is chosen by idMain; the bind branch below is tested on idSub alone, and
        // only when idMain is not the hall message.
        if (item.idMain == WpMsgs.WPS_SERVER_MSG)
        {//大厅协议
            if (item.idSub == WpMsgs.WP_MSG_ID_HALL_LOGIN_RET)
            {
                //广场登陆返回
                WPServer_HallLogin_Ret hallLoginRet = (WPServer_HallLogin_Ret)item.msg;
                // A successful hall login needs no action here; a failure shows the server's
                // FailInfo.
                if (hallLoginRet.iRes == (int)CommD.HALL_ERROR.HALL_ERR_SUCC)
                { //登陆成功
                }
                else
                {
                    Dialog.Show(hallLoginRet.FailInfo, ClickBtn, true);
                }
            }
            else if (item.idSub == WpMsgs.WP_MSG_ID_HALL_USERDATA22)
            {
                Hashtable updateNode = (Hashtable)item.msg;
                // Only this user's node matters: a room ID or station of 0 leads to leaving the
                // room, clearing the queue and loading the room-choice scene.
                if (updateNode.ContainsKey(HallLogic.m_selfinfo.dwUserID))
                {
                    WPServer_Hall_UserData22_Node node = (WPServer_Hall_UserData22_Node)updateNode[HallLogic.m_selfinfo.dwUserID];
                    if (node.roomID == 0 || node.roomStation == 0)
                    {
                        common.SendRoomLeft();
                        CommModule.ClearMsgQueue();

                        Global.bIsBreakReturn = false;
                        SceneManager.LoadAppScenes("RoomChoose");
                    }
                }
            }
            else if (item.idSub == WpMsgs.WP_MSG_ID_HALL_CUTUSER_RETURN)
            {
                BaseConfig.Instance().HandleCutUserReturn((WP_WPServe_CutUser_Return)item.msg);

            }
            else if (item.idSub == WpMsgs.WP_MSG_ID_HALL_HINT_MSG)
            {
                WP_WPServer_Hint_Msg resMsg = (WP_WPServer_Hint_Msg)item.msg;
                StatisticsUtil.addErrorEvent("Connecting", "HINT_MSG " + resMsg.HintString);
                Dialog.Show(resMsg.HintString, ClickBtn, true);
            }
            else if (item.idSub == WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX)
            {
                WP_WPServer_Hint_Msg_Ex resMsg = (WP_WPServer_Hint_Msg_Ex)item.msg;
                StatisticsUtil.addErrorEvent("Connecting", "HINT_MSG_EX " + resMsg.HintString);
                Dialog.Show(resMsg.HintString, ClickBtn, true);
            }
            else if (item.idSub == WpMsgs.WP_MSG_ID_SERVER_CUT)
            {
                StatisticsUtil.addErrorEvent("Connecting", "SERVER_CUT 网络连接断开，请重新登录");
                Dialog.Show("网络连接断开，请重新登录！", ClickBtn, true);
            }
        }
        else if (item.idSub == WpMsgs.WP_MSG_ID_MOBILE_BIND_USERID)
        {
            // Keeps the bound mobile number only when the reply is for the current user; otherwise
            // it is cleared.
            WPServer_Mobile_Bind_UserID bindInfo = (WPServer_Mobile_Bind_UserID)item.msg;
            DebugManager.LogWarning("bind info ret.myUserID " + bindInfo.myUserID);
            DebugManager.LogWarning("bind info ret.strMobile " + bindInfo.strMobile);
            if (bindInfo.myUserID == HallLogic.m_selfinfo.dwUserID)
            {
                GlobalData.bind_mobile_number = bindInfo.strMobile;
            }
            else
            {
                GlobalData.bind_mobile_number = string.Empty;
            }
        }
        else if (item.idMain == UpgradeMsgs.WGS_JY_UPGRADE_MSG)
        {//牌房协议
            switch (item.idSub)
            {
                // Game data arriving during login is saved in GlobalData.cutReturnData, CommModule
                // is deactivated and the gaming scene is loaded, as the log text for a reconnect
                // describes.
                case UpgradeMsgs.WCUpGrade_MSG_GAMEDATA:
                    DebugManager.Log("断线重入，加载游戏场景");
                    GlobalData.cutReturnData = item;
                    CommModule.Active = false;
                    SceneManager.LoadAppScenes("gaming");
                    break;
            }
        }
        else
        {
            DebugManager.Log("{0}--{1}, {2}", item.idMain, item.idSub, item.msg);
        }
        return false;
    }

    void GotoVerfify(bool isOK)
    {
    }

    /// <summary>
    /// Shared dialog callback for failures and hints: confirming goes back to the Start scene.
    /// </summary>
    void ClickBtn(bool isOK)
    {
        if (isOK)
        {
            GlobalData.LastScenes = "Start";
            SceneManager.BackScenes();
        }
    }

    /// <summary>
    /// Gate for the four replies; it runs dealWithLoginMsg only when every flag is set and returns
    /// whether it did.
    /// </summary>
    bool DealWithMsg()
    {
        if (receivedSpecial && receivedCommon && receivedProxy && receivedLogin)
        {
            dealWithLoginMsg();
            return true;
        }
        return false;
    }


    /// <summary>
    /// Finishes a login once all four replies are in. LoginName and Props are set before the state
    /// check, so they run even when state 3 triggers a retry.
    /// </summary>
    bool dealWithLoginMsg()
    {

        GlobalData.CurrentUser.LoginName = proxyResult.Name;
        Props.setData(Global.CurrentUserId_uint);

        DebugManager.Log("------0---- XXXX loginState=" + loginState);

        // commonResult.Info must be JSON with a "state" field holding an integer, or parsing
        // throws.
        JsonData jd = JsonMapper.ToObject(commonResult.Info);

        loginState = int.Parse(jd["state"].ToString());
        DebugManager.Log("------1---- XXXX loginState=" + loginState);
        if (loginState == 2)
        {
            DebugManager.Log("loginState " + loginState);
        }
        // State 3 clears the four flags and sends the request again with empty credentials, so the
        // whole reply set must arrive again before this method proceeds.
        if (loginState == 3)
        {
            receivedSpecial = receivedCommon = receivedProxy = receivedLogin = false;
            CommModule.Login_3rdParty((ushort)getChannelType(PlatformHelper.GetThirdParameters()), GlobalData.GAME_ID, string.Empty, string.Empty, GlobalData.VerifyCode, string.Empty, SpecialInput, string.Empty);
            return true;
        }

        DebugManager.Log("unity callback setLoginResponse " + specialResult.Info);
        //  回调sdk 的登录成功
        PlatformHelper.setLoginResponse(specialResult.Info);



        // The proxy reply's name and password hash become the stored credentials.
        SelfUserInfo.Username = proxyResult.Name;
        SelfUserInfo.Password_Other = proxyResult.PswMd5;

        common.SendBindInfo();
        BaseConfig.Instance().taskLoginTask(loginResult.UserData._userID, 2);

        CommModule.PhoneReg_GetPasswordStatus((int)loginResult.UserData._userID, 0);
        DebugManager.Log("login HallLogic.PswChanged = " + HallLogic.PswChanged);

        {
            DoAction(loginResult);
        }

        return true;
    }

    /// <summary>
    /// On confirm finishes the login with the stored result; on cancel resets loginSuccess to -1 so
    /// a new SCMLoginResult is accepted, and asks the SDK to log in again with "1" as the last
    /// argument instead of "0".
    /// </summary>
    private void Click3rdBtn(bool isOK)
    {
        if (isOK)
        {
            DoAction(loginResult);
        }
        else
        {
            loginSuccess = -1;
            if ("QQ".Equals(GlobalData.PlatformName) || "新浪微博".Equals(GlobalData.PlatformName))
            {
                PlatformHelper.CommonLogin(GlobalData.getChannelTypeIntValue(GlobalData.PlatformName), name, "Send3rdLoginRequest", "1");
            }
            else
            {
                PlatformHelper.Login(name, "Send3rdLoginRequest", "1");
            }
        }
    }

    /// <summary>
    /// Commits a successful login: marks the account as bound, saves user info locally and sets
    /// loginSuccess to 1. A serverID of 0 goes to room choice; any other value re-enters that
    /// server, cast to ushort, with bIsBreakReturn set.
    /// </summary>
    void DoAction(SCMLoginResult result)
    {
        if (string.IsNullOrEmpty(GlobalData.HasBindOtherAccount))
        {
            GlobalData.HasBindOtherAccount = "bind";
        }
        SelfUserInfo.setUserInfo(result.UserData);
        GlobalData.serverList = HallLogic.serverlist;
        loginSuccess = 1;
        GlobalData.CurrentUser.Coin = 0;
        SelfUserInfo.saveLocalUserInfo();

        if (result.UserData.serverID == 0)
        {
            Global.bIsBreakReturn = false;
            SceneManager.LoadAppScenes("RoomChoose");
        }
        else
        {
            Global.bIsBreakReturn = true;
            common.EnterRoom((ushort)result.UserData.serverID);
        }
    }
    #endregion

    /// <summary>
    /// The dialog text comes from the errMsgStr field; the argument is only logged. Six-digit codes
    /// in square brackets become parentheses: "fail [123456]" becomes "fail (123456)". An empty
    /// field falls back to the generic dialog_prompt3 text.
    /// </summary>
    void ShowErrorDialog(string str)
    {
        DebugManager.Log("quick loging show error " + str + "<<--");
        if (!string.IsNullOrEmpty(errMsgStr))
        {
            str = System.Text.RegularExpressions.Regex.Replace(errMsgStr, @"\[(\d{6})\]", "($1)");
            Dialog.Show(str, ClickBtn, true);
            StatisticsUtil.addErrorEvent("Connecting", "other " + str);
        }
        else
        {
            Dialog.Show(TextManager.Get("dialog_prompt3"), ClickBtn, true);
            StatisticsUtil.addErrorEvent("Connecting", "空错误信息");
        }

    }

}
