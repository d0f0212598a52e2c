/*
 * Drives a login screen from start to a room or game scene. Start chooses stored credentials and
 * either logs in or, for a guest or when the account or password is missing, quick-registers with
 * a random password. UIhandleMessage is registered with the shared CommModule singleton and
 * receives every server reply. A successful registration stores the new username and then calls
 * SendLoginRequest. A login result either saves the user and moves to room selection or re-entry,
 * or maps failure codes to dialogs. Static isGuest and loginWordSprite are shared with code that
 * sets them before this component starts.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using Eldeto.Common;
using Eldeto.Upgrade;
using System.Text.RegularExpressions;

public class ClickLoginBtn : MonoBehaviour {

	/// <summary>
	/// Never read in this class.
	/// </summary>
	private HallModule hall;
	/// <summary>
	/// Re-chosen in Start and again in SendLoginRequest, so the values sent are those read at
	/// request time.
	/// </summary>
	private string account = null;
	private string password = null;

	private string errMsgStr;
	/// <summary>
	/// Gate for login results: -1 means none handled yet, 1 success, 0 failure. Once set, later
	/// SCMLoginResult messages skip the login branch.
	/// </summary>
	private int loginSuccess = -1;

	private CommModule common;
	/// <summary>
	/// Kept from the quick-register reply so getUsername can read it after UIhandleMessage stores
	/// it.
	/// </summary>
	SCMFastRegResult ret;
    public UISprite loadingPic;

	/// <summary>
	/// Forces quick registration in Start. It is cleared once a login request is sent and on failed
	/// or ignored replies.
	/// </summary>
	public static bool isGuest = false;
    public static UISprite loginWordSprite = null;

	/// <summary>
	/// The credential choice repeats SendLoginRequest's. Start needs it here to test for an empty
	/// account or password before deciding between login and registration.
	/// </summary>
	void  Start () {
		DebugManager.Log("logining Start");
		CommModule.AddStaticUiMsgHandler(Notify.ShowNotify);
		CommModule.ClearMsgQueue();
		GlobalData.cutReturnData = null;
		GlobalData.has_enterroom = false;
        if (loginWordSprite != null) AdjustPosition();
		if(GlobalData.isStartGameScene){
			if(string.IsNullOrEmpty(SelfUserInfo.Password_Other)){
				account = JavLogo.LoginName;
				password = JavLogo.Password;
			}else{
				account = SelfUserInfo.Username;
				password = SelfUserInfo.Password_Other;
			}
		}else{
			account = SelfUserInfo.Username;
			password = SelfUserInfo.Password;
		}
		// UIhandleMessage drops replies in the start-game scene while this flag is false.
		GlobalData.isConnecting = true;
		if(isGuest){
			SendQuickRegisterRequest();
		}else if(account != null && account.Length > 0 && password != null && password.Length > 0){
			SendLoginRequest();
		}else {
			SendQuickRegisterRequest();
		}
	}
    /// <summary>
    /// Places the loading picture left of the caption with a 20-unit gap, keeping y and z. Widths
    /// 200 and 40 give x = -100 - 20 - 20 = -140.
    /// </summary>
    void AdjustPosition()
    {
        loadingPic.gameObject.transform.localPosition = new Vector3(-(loginWordSprite.width/2) - (loadingPic.width/2) - 20, loadingPic.gameObject.transform.localPosition.y, loadingPic.gameObject.transform.localPosition.z);
        loadingPic.MakePixelPerfect();
    }
	void SendLoginRequest(){
        if (loginWordSprite != null) {
            loginWordSprite.spriteName = "logining_word";
            loginWordSprite.MakePixelPerfect();
            AdjustPosition();
        }
		DebugManager.Log("SelfUserInfo.Username ", SelfUserInfo.Username);
		DebugManager.Log("GlobalData.VerifyCode ", GlobalData.VerifyCode);

		// For a guest, clearing the flag makes the credentials come from SelfUserInfo.Username and
		// Password, which the quick register just filled.
		if(isGuest){
			GlobalData.isStartGameScene = false;
		}
		if(GlobalData.isStartGameScene){
			if(string.IsNullOrEmpty(SelfUserInfo.Password_Other)){
				account = JavLogo.LoginName;
				password = JavLogo.Password;
			}else{
				account = SelfUserInfo.Username;
				password = SelfUserInfo.Password_Other;
			}
		}else{
			account = SelfUserInfo.Username;
			password = SelfUserInfo.Password;
		}

		DebugManager.LogWarning("account======:"+account);

		common = CommModule.Singleton;
		common.RegUiMsgHandler(UIhandleMessage);
		// The final Login argument is true only when an alternate password exists and the login
		// scene was not the origin.
		if(!string.IsNullOrEmpty(SelfUserInfo.Password_Other) && !GlobalData.isComeFromLoginScene){
			common.Login(account, password, GlobalData.GAME_ID, GlobalData.VerifyCode, true);
		}else{
			common.Login(account, password, GlobalData.GAME_ID, GlobalData.VerifyCode, false);
		}

		// These two calls run right after the request is sent, before any reply arrives.
		BaseConfig.Instance().InitWhenLogin(common); 
		BaseConfig.Instance().MatchInitWhenLogin();
		isGuest = false;
	}

	/// <summary>
	/// Dialog callback for the TaskType 1 result; only OK returns to the Start scene.
	/// </summary>
	public void ClickDialog(bool isOK)
	{
		if(isOK){
			SceneManager.LoadAppScenes("Start");
		}
	}
	/// <summary>
	/// Dispatches on message type first, then on idMain and idSub. It returns true only for a
	/// successful quick register or a successful login; every other path returns false.
	/// </summary>
	private bool UIhandleMessage(MsgItem item){	
		if(GlobalData.isStartGameScene && !GlobalData.isConnecting){
			isGuest = false;
			return false;
		}
		if(item.msg is SCMTaskResult){
			SCMTaskResult res = (SCMTaskResult)item.msg;
			// Registration HTTP failures are only recorded for statistics; no dialog is shown.
			if(res.TaskType == HttpTask.USER_HTTP_REGIST){
				StatisticsUtil.addErrorCodeEvent("Connecting", ""+res.ErrorCode);
			}else if(res.TaskType == 1){
				isGuest = false;
				Dialog.showResult(TextManager.Get("dialog_prompt3"),ClickDialog,false);
			}
		}else if(item.msg is SCMFastRegResult)
		{
			ret = (SCMFastRegResult) item.msg;
			DebugManager.Log("ret.iRes ", ret.Success);
			if(ret.Success)
			{
				DebugManager.Log("quick register  OK -----");
				// Runs before SendLoginRequest so that login uses the username the server
				// assigned.
				getUsername();
				// Marks the later login as a fresh registration, which tags the account as a guest
				// account on success.
				Register.hasRegister = true;
				JavLogo.deleteCacheData();
				SendLoginRequest();
				return true;
			}
			else{	
				// Drops the random password that SendQuickRegisterRequest stored.
				SelfUserInfo.Password = string.Empty;
				errMsgStr = ret.FailInfo;
				DebugManager.Log("quick register failed ---- ", errMsgStr);
				isGuest = false;
				ShowErrorDialog(errMsgStr);
				return false;
			}
		}else if (item.msg is SCMLoginResult && loginSuccess == -1)//登录手机端返回消息
		{
			SCMLoginResult result = (SCMLoginResult)item.msg;
			DebugManager.Log("result.Success ", result.Success);
			if(result.Success)
			{
				BaseConfig.Instance().LoginSuccess(Global.CurrentUserId_uint);
                DebugManager.Log(">>>>>> userid = {0}, {1}", result.UserData.userID, result.UserData._userID);
				GlobalData.CurrentUser.LoginName = account;
				SelfUserInfo.setUserInfo(result.UserData);

				GlobalData.serverList = HallLogic.serverlist;
				
				loginSuccess = 1;
				GlobalData.CurrentUser.Coin = 0;
						
				SelfUserInfo.saveLocalUserInfo();
				if(!string.IsNullOrEmpty(PlayerPrefs.GetString("cache_name"))){
					PlayerPrefs.DeleteKey("cache_name");
					PlayerPrefs.DeleteKey("cache_password");
				}
				JavLogo.deleteCacheData ();
        
				// Passwords are stored by origin. From the login scene, the plain password is kept
				// and the alternate one cleared. Otherwise, an existing alternate password is
				// replaced.
				SelfUserInfo.Username = account;
				if(GlobalData.isComeFromLoginScene){
					SelfUserInfo.Password = password;
					SelfUserInfo.Password_Other = string.Empty;
				}else if(!string.IsNullOrEmpty(SelfUserInfo.Password_Other)){
					SelfUserInfo.Password_Other = password;
				}
        
				// This runs before the registration check, so a fresh registration is still tagged
				// as a guest even when the last scene was Start.
				if (GlobalData.LastScenes.Equals("Start"))
				{
					SelfUserInfo.IsGuestAccount = string.Empty;
				}

				if(Register.hasRegister){
					Register.hasRegister = false;
					SelfUserInfo.IsGuestAccount = "GuestAccount";
					RecordRegisterHelper.recordRegisterMethod(result.UserData._userID);
				}
                //是否要求修改密码
                CommModule.PhoneReg_GetPasswordStatus((int)result.UserData._userID, 0);
                DebugManager.Log("login HallLogic.PswChanged = " + HallLogic.PswChanged);

				common.SendBindInfo();
				BaseConfig.Instance().taskLoginTask(GlobalData.CurrentUser.Uid, 2);//跳转到任务系统
				
				// serverID 0 means no room to resume, so the user goes to room selection unless
				// the iOS forced-update check holds. Any other value enters that room as a
				// reconnect.
				if(result.UserData.serverID == 0){
					Global.bIsBreakReturn = false;
					if(!PlatformHelper.IsIOSForceUpdate()){
						SceneManager.LoadAppScenes("RoomChoose");
					}

				}else{
					Global.bIsBreakReturn = true;
					DebugManager.LogError("断线重入serverid：" + result.UserData.serverID);
					common.EnterRoom((ushort)result.UserData.serverID);
				}
				return true;
			}else{
				
				// The first chain matches iRes values, then bit 2 of dwRetVal. The second chain
				// tests further bits on its own. With iRes 0 and dwRetVal 6, both verify_msg10 and
				// verify_msg14 are shown.
				loginSuccess = 0;
				errMsgStr = result.ErrorInfo;
				string str = null;
				DebugManager.Log("login failed ", errMsgStr);
				WPServer_Login_Ret data =  result.LoginRet;
				DebugManager.Log("login res -- " + data.iRes);
				if(data.iRes == -1){
					str = TextManager.Get("verify_msg18");
					Dialog.Show(str, ClickBtn, true);
				}else if(data.iRes == 1){
					str = TextManager.Get("verify_msg10");
					Dialog.Show(str, ClickBtn, true);
				}else if(data.iRes == 2){
					str = TextManager.Get("verify_msg10");
					Dialog.Show(str, ClickBtn, true);
				}else if(data.iRes == 3){
					str = TextManager.Get("verify_msg11");
					Dialog.Show(str, ClickBtn, true);
				}else if(data.iRes == 4){
					str = TextManager.Get("verify_msg11");
					Dialog.Show(str, ClickBtn, true);
				}else if(data.iRes == 5){
					str = TextManager.Get("verify_msg13");
					Dialog.Show(str, ClickBtn, true);
				}else if(data.iRes == 6){
					str = TextManager.Get("verify_msg12");
					Dialog.Show(str, ClickBtn, true);
				}else if((data.dwRetVal & 2u) == 2u){
					str = TextManager.Get("verify_msg10");
					Dialog.Show(str, ClickBtn, true);
				}

				if((data.dwRetVal & 4u) == 4u){
					str = TextManager.Get("verify_msg14");
					Dialog.Show(str, ClickBtn, true);
				}else if((data.dwRetVal & 8u) == 8u){
					str = TextManager.Get("verify_msg15");
					Dialog.Show(str, ClickBtn, true);
				}else if((data.dwRetVal & 16u) == 16u){
					str = TextManager.Get("verify_msg16");
					Dialog.Show(str, ClickBtn, true);
				}else if((data.dwRetVal & 32u) == 32u){
					str = TextManager.Get("verify_msg17");
					Dialog.Show(str, ClickBtn, true);
				}else if((data.dwRetVal & 128u) == 128u){
					// FailInfo holds a user id, optionally followed by a comma and a mobile
					// number. "42,x" sets dwUserID 42 and m_mobile_number "x".
					string[] vs = data.FailInfo.Split(',');
					string vuserID = vs[0];
					if(vs.Length > 1)
					{
						HallLogic.m_mobile_number = vs[1];
					}
					HallLogic.m_selfinfo.dwUserID = (uint)int.Parse(vuserID);
					str = TextManager.Get("verify_msg1");
					Dialog.Show(str, GotoVerfify, true);
				}else if((data.dwRetVal & 64u) == 64u){
					str = TextManager.Get("verify_msg2");
					Dialog.Show(str, GotoVerfify, true);
				}else if((data.dwRetVal & 256u) == 256u){
					str = TextManager.Get("verify_msg3");
					Dialog.Show(str, GotoVerfify, true);
				}else if((data.dwRetVal & 512u) == 512u){
					str = TextManager.Get("verify_msg4");
					Dialog.Show(str, GotoVerfify, true);
				}else if((data.dwRetVal & 1024u) == 1024u){//系统维护，不允许PLAY用户登陆
					str = TextManager.Get("verify_msg9");
					Dialog.Show(str, ClickBtn, true);
				}else if(str == null){
					ShowErrorDialog(errMsgStr);
					
				}
				if(str != null){
					StatisticsUtil.addErrorEvent("Connecting", "Msg "+str);
				}
				return false;
			}
		}else if(item.idMain == WpMsgs.WPS_SERVER_MSG){
			if(item.idSub == WpMsgs.WP_MSG_ID_HALL_LOGIN_RET){
				WPServer_HallLogin_Ret result = (WPServer_HallLogin_Ret)item.msg;
				if(result.iRes != 0){
					Dialog.Show(result.FailInfo, ClickBtn, true);
				}
			}else if(item.idSub == WpMsgs.WP_MSG_ID_HALL_USERDATA22){
				Hashtable data22_hashtable = (Hashtable)item.msg;
				// The table is keyed by user id. If this user's roomID or roomStation is 0, the
				// client leaves the room and goes to room selection instead of resuming.
				if(data22_hashtable.ContainsKey(HallLogic.m_selfinfo.dwUserID)){
					WPServer_Hall_UserData22_Node userdata = (WPServer_Hall_UserData22_Node)data22_hashtable[HallLogic.m_selfinfo.dwUserID];
					if(userdata.roomID == 0 || userdata.roomStation == 0){
						common.SendRoomLeft();
						Global.bIsBreakReturn = false;
						SceneManager.LoadAppScenes("RoomChoose");
					}
				}
			}else if(item.idSub == WpMsgs.WP_MSG_ID_HALL_CUTUSER_RETURN){
				BaseConfig.Instance().HandleCutUserReturn((WP_WPServe_CutUser_Return)item.msg);
			}else if(item.idSub == WpMsgs.WP_MSG_ID_HALL_HINT_MSG){
				WP_WPServer_Hint_Msg s = (WP_WPServer_Hint_Msg)item.msg;
				StatisticsUtil.addErrorEvent("Connecting", "HINT_MSG "+s.HintString);
				Dialog.Show(s.HintString, ClickBtn, true);
			}else if(item.idSub == WpMsgs.WP_MSG_ID_HALL_HINT_MSG_EX){
				WP_WPServer_Hint_Msg_Ex s = (WP_WPServer_Hint_Msg_Ex)item.msg;
				StatisticsUtil.addErrorEvent("Connecting", "HINT_MSG_EX "+s.HintString);
				Dialog.Show(s.HintString, ClickBtn, true);
			}else if(item.idSub == WpMsgs.WP_MSG_ID_SERVER_CUT){//WPSOCKET_CLOSE_REASON_SERVER = 0x90, /* 其它服务器断开连接  */
				StatisticsUtil.addErrorEvent("Connecting", "SERVER_CUT 网络连接断开，请重新登录");
				Dialog.Show("网络连接断开，请重新登录！", ClickBtn, true);
			}else if(item.idSub == WpMsgs.WP_MSG_ID_MOBILE_BIND_USERID){
                WPServer_Mobile_Bind_UserID s = (WPServer_Mobile_Bind_UserID)item.msg;
                DebugManager.LogWarning("bind info ret.myUserID " + s.myUserID);
                DebugManager.LogWarning("bind info ret.strMobile " + s.strMobile);
				// The number is stored only when the reply is for the current user; otherwise any
				// stored number is cleared.
				if(s.myUserID == HallLogic.m_selfinfo.dwUserID){
                    GlobalData.bind_mobile_number = s.strMobile;
				}else{
					GlobalData.bind_mobile_number = string.Empty;
				}
			}
		}else if(item.idMain == UpgradeMsgs.WGS_JY_UPGRADE_MSG){
			if(item.idSub == UpgradeMsgs.WCUpGrade_MSG_GAMEDATA){//断线重入，加载游戏场景
				DebugManager.Log("断线重入，加载游戏场景");
				// Saved before the scene switch so the game scene can read the reconnect data.
				// CommModule.Active is also turned off first.
				GlobalData.cutReturnData = item;
				CommModule.Active = false;
				SceneManager.LoadAppScenes("gaming");
			}
		}else{
			DebugManager.Log("{0}--{1}, {2}",item.idMain, item.idSub, item.msg);
		} 
		
		return false;
	}
	/// <summary>
	/// On OK, records Start as the last scene when in the start-game scene, then opens the Verify
	/// scene.
	/// </summary>
	void GotoVerfify(bool isOK){
		if(isOK){
			if(GlobalData.isStartGameScene){
				GlobalData.LastScenes  = "Start";
			}
			SceneManager.LoadScenes("Verify");
		}
	}
	/// <summary>
	/// On OK, goes back only when the last scene was Start or Register, recording Start as the last
	/// scene.
	/// </summary>
	void ClickBtn(bool isOK){
		if(isOK){
			if(GlobalData.LastScenes.Equals("Start") || GlobalData.LastScenes.Equals("Register")){
				GlobalData.LastScenes  = "Start";
				SceneManager.BackScenes();
			}
		}
	}

	void SendQuickRegisterRequest(){
        if (loginWordSprite != null) {
            loginWordSprite.spriteName = "registering_word";
            loginWordSprite.MakePixelPerfect();
            AdjustPosition();
        }
		common = CommModule.Singleton;
		common.RegUiMsgHandler(UIhandleMessage);
				
		// The random password must be stored before registering, because SendLoginRequest reads it
		// back from SelfUserInfo.Password.
		SelfUserInfo.Password = StringUtil.getRandomPassword();
		CommModule.FastRegister(SelfUserInfo.Password, conn.TGID);
		DebugManager.Log("SendQuickRegisterRequest-------->>>>>>");
	}
	void getUsername(){
		// Only a successful reply with a non-null login name changes the stored names.
		if(ret.Success && ret.ResData.LoginName != null){
			SelfUserInfo.Username = ret.ResData.LoginName;
			SelfUserInfo.Nickname = ret.ResData.NickName;
			GlobalData.CurrentUser.LoginName = ret.ResData.LoginName;
		}
	}
	void ShowErrorDialog(string str){
		DebugManager.Log("quick loging show error " + str + "<<--");
		if(!string.IsNullOrEmpty(str)){
            // Six-digit codes in square brackets become parentheses: "fail [123456]" turns into
            // "fail (123456)".
            str = Regex.Replace(str, @"\[(\d{6})\]", "($1)");
            Dialog.Show(str, ClickBtn, true);
			StatisticsUtil.addErrorEvent("Connecting", "other "+str);
		}else{
			// An empty or null message falls back to the generic prompt text with "[489]"
			// appended.
			Dialog.Show(TextManager.Get("dialog_prompt3")+"[489]", ClickBtn, true);
			StatisticsUtil.addErrorEvent("Connecting", "空错误信息");
		}
	}
}
