/*
 * Runs the login screen. Awake records start statistics, stores the platform name and keeps the
 * screen awake. Start either stops at a forced-update dialog or sets up third-party panels, fills
 * the inputs and may jump to third-party login once per process. Login paths that go ahead load
 * the Connecting scene, after either saving the typed credentials to PlayerPrefs or filling
 * SelfUserInfo for auto login. Update runs every frame to enable the login and guest buttons from
 * the inputs, handle the Android back key and quit quitDelay seconds after canQuit is set.
 */
using ObnoRio;
using Eldeto.Common;
using LitJson;
using UnityEngine;

/// <summary>
/// 进入主场景Logo
/// </summary>
public class JavLogo : MonoBehaviour
{
    //离场时间
    private const float lastTime = 1.2f;

    /// <summary>
    /// Static flag cleared by the guest, auto-login and JY paths and by OnDestroy; no code in this
    /// class sets it back to true.
    /// </summary>
    public static bool isNeedAutoLogin = true;
    /// <summary>
    /// Once set, Update counts quitDelay seconds and then quits the application.
    /// </summary>
    private bool canQuit=false;

    public UIInput mUsernameInput;
    public UIInput mPasswordInput;
    public UIButton mLoginButton;
    public UIPanel mRegisterPanel;

    public UIPanel mIosRegisterPanel;

    private HallModule hall;

    /// <summary>
    /// setPlatformType runs here so that GlobalData.PlatformName is set before Start's
    /// AdapterThirdPFLogin reads it.
    /// </summary>
    void Awake()
    {
        StatisticsUtil.addEvent("StartUnity");
        StatisticsUtil.onPageStart("Start");
        setPlatformType();
        PlatformHelper.GetIsCollaborate();
        GlobalData.LastScenes = "Start";
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    // Use this for initialization
    void Start()
    {
        // A forced update leaves only the dialog; confirming it sets canQuit, so Update quits
        // after quitDelay.
        if(PlatformHelper.ForceUpdate())
        {
			//强制更新
            Dialog.Show(TextManager.Get("update_info1"), quitApp, true);
            return;
        }

        //adapter otherLogin
        AdapterThirdPFLogin();

        StatisticsUtil.onEventEnd("LoadTime");
        BaseConfig.Instance().OnStartLogoScene(gameObject);
        initMyData();

        // hasThirdAutoLogin is static, so the automatic third-party login happens at most once per
        // process even if this scene loads again.
        if(CustomConfig.getInstance().isThirdAutoLogin() && !hasThirdAutoLogin)
        {
            Transform p = gameObject.transform.FindChild("panel_guide");
            if(p != null)
            {
                p.gameObject.SetActive(false);
            }

            ClickOtherLogin(null);
            hasThirdAutoLogin = true;
        }

        //登录界面进Connecting的时候，要重新主动设置不显示
        PlatformHelper.setThirdCenterVisible(false);
    }

    /// <summary>
    /// The username comes from the cached login name if one exists, else from
    /// SelfUserInfo.Username. The password comes from the cache if present; otherwise, only when
    /// SelfUserInfo has a username, from its Password, or from Password_Other when Password is
    /// empty. For example, an empty cache with a username but no Password fills Password_Other.
    /// Only the emptiness of the password is logged.
    /// </summary>
    private void initMyData()
    {
        if (mUsernameInput != null)
        {
            //UserName
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("login_cache_loginname")))
            {
                mUsernameInput.value = SelfUserInfo.Username;
            }
            else
            {
                mUsernameInput.value = PlayerPrefs.GetString("login_cache_loginname");
            }

            /// Password
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("login_cache_password")))
            {
                if (!string.IsNullOrEmpty(SelfUserInfo.Username))
                {
                    if (!string.IsNullOrEmpty(SelfUserInfo.Password))
                    {
                        mPasswordInput.value = SelfUserInfo.Password;
                    }
                    else
                    {
                        mPasswordInput.value = SelfUserInfo.Password_Other;
                    }
                }
            }
            else
            {
                mPasswordInput.value = PlayerPrefs.GetString("login_cache_password");
            }
            DebugManager.Log("SelfUserInfo.Password 111 " + (string.IsNullOrEmpty(SelfUserInfo.Password) ? "empty" : "******"));
        }
        // Runs even when mUsernameInput is null; Update skips the guest-button logic while this
        // stays null.
        btnGuestLogin = base.gameObject.transform.FindChild("Panel/Panel_right/Panel_register/Button_guest").GetComponent<UIButton>();
    }

    /// <summary>
    /// Acts only on non-default platforms. A collaborating channel with no bound third-party
    /// account but a saved username and password shows Other_Panel, offering to bind the old
    /// account, with the old login name and a notice. Otherwise that channel shows the platform
    /// login button. Non-collaborating channels show that button only when a third-party account is
    /// bound and no username is saved.
    /// </summary>
    private void AdapterThirdPFLogin()
    {
        //断线重连 如果当前账号是第三方登录的则设置按钮文字
        DebugManager.Log("PlatformName " + GlobalData.PlatformName);
        if (GlobalData.IsOtherPlatform())
        {
            GameObject originalPanel = base.gameObject.transform.Find("Panel").gameObject;

            //CP合作渠道
            if (GlobalData.IsCollaborate)
            {
                if (string.IsNullOrEmpty(GlobalData.HasBindOtherAccount) && !string.IsNullOrEmpty(SelfUserInfo.Username) && !string.IsNullOrEmpty(SelfUserInfo.Password))
                {
                    GameObject otherPanel = base.gameObject.transform.Find("Other_Panel").gameObject;
                    if (otherPanel != null && originalPanel != null)
                    {
                        otherPanel.SetActive(true);
                        originalPanel.SetActive(false);
                        if (otherPanel == null)
                        {
                            return;
                        }
                        UIImageButton otherLoginBtn = otherPanel.transform.Find("login_btn").gameObject.GetComponent<UIImageButton>();
                        otherLoginBtn.gameObject.GetComponentInChildren<UILabel>().text = TextManager.Get("login_btn_bind_1") + GlobalData.PlatformName + TextManager.Get("login_btn_bind_2");
                        // 原来的登录账号 (会变 加载自动登录的账号 然后是第三方账号)
                        UILabel loginName = otherPanel.transform.Find("old_loginName").gameObject.GetComponent<UILabel>();
                        loginName.text = SelfUserInfo.Username;

                        UILabel remind_info = otherPanel.transform.Find("sorry_info").gameObject.GetComponent<UILabel>();
                        remind_info.text = TextManager.Get("other_login_info1") + GlobalData.PlatformName + TextManager.Get("other_login_info2");
                    }

                }
                else
                {
                    if (originalPanel == null)
                    {
                        return;
                    }
                    ShowOtherLoginBtn(originalPanel);
                }
            }
            else if((!string.IsNullOrEmpty(GlobalData.HasBindOtherAccount)) && (string.IsNullOrEmpty(SelfUserInfo.Username)))
            {
                ShowOtherLoginBtn(originalPanel);
            }
        }
    }

    /// <summary>
    /// Hides the panel's left and right halves, shows its child "GameObject", and labels the "Image
    /// Button" inside with the platform name plus a localized suffix.
    /// </summary>
    private static void ShowOtherLoginBtn(GameObject panel)
    {
        GameObject otherPanel = panel.transform.Find("GameObject").gameObject;
        otherPanel.SetActive(true);
        panel.transform.Find("Panel_left").gameObject.SetActive(false);
        panel.transform.Find("Panel_right").gameObject.SetActive(false);
        GameObject otherLoginObj = otherPanel.transform.Find("Image Button").gameObject;
        UIImageButton otherLoginBtn = otherLoginObj.GetComponent<UIImageButton>();
		
        otherLoginBtn.gameObject.GetComponentInChildren<UILabel>().text = GlobalData.PlatformName + TextManager.Get("login_btn_name");
    }

    /// <summary>
    /// Sprite names are prefix plus PlatformName, with "_pressed" added for both pressed and hover;
    /// MakePixelPerfect resizes the target to the new sprite.
    /// </summary>
    private static void modifyBtnBg(UIImageButton btn, string prefix)
    {
        btn.target.spriteName = prefix + GlobalData.PlatformName;
        btn.normalSprite = prefix + GlobalData.PlatformName;
        btn.pressedSprite = prefix + GlobalData.PlatformName + "_pressed";
        btn.hoverSprite = prefix + GlobalData.PlatformName + "_pressed";
        btn.target.MakePixelPerfect();
    }


    /// <summary>
    /// Goes to third-party login on other platforms, otherwise to the normal start with the typed
    /// credentials.
    /// </summary>
    void ClickLogin(GameObject obj)
    {

        DebugManager.Log("ClickLogin " + GlobalData.IsOtherPlatform());
        if (GlobalData.IsOtherPlatform())
        {
            ClickOtherLogin(obj);
        }
        else
        {
            ClickStartGame(obj);
        }
    }

    /// <summary>
    /// Stored quick credentials, if both exist, replace SelfUserInfo's and are deleted so they
    /// apply once. SendLoginRequest then decides whether to connect, and the login type is set to
    /// AutoLogin whether or not it did.
    /// </summary>
    void AutoLogin()
    {
        if (GlobalData.IsOtherPlatform())
        {
            return;
        }
		string username = PlayerPrefs.GetString("quick_username", string.Empty);
		string password = PlayerPrefs.GetString("quick_password", string.Empty);
		if(!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password)){
			SelfUserInfo.Username = username;
			SelfUserInfo.Password = password;
			PlayerPrefs.DeleteKey("quick_password");
			PlayerPrefs.DeleteKey("quick_username");
		}
		
		hall = HallModule.Singleton;
        hall.GameId = GlobalData.GAME_ID;
        SendLoginRequest();
        LoginPath.getInstance().setLoginType(LoginPath.LoginType.AutoLogin);
    }

    private void SendLoginRequest()
    {
        // Connects only with a username and at least one of Password or Password_Other; otherwise
        // nothing happens and isNeedAutoLogin is left as it was.
        if (!string.IsNullOrEmpty(SelfUserInfo.Username) && (!string.IsNullOrEmpty(SelfUserInfo.Password) || !string.IsNullOrEmpty(SelfUserInfo.Password_Other)))
        {

            DebugManager.Log("-- auto Login  start ------------");
            DebugManager.Log("-- auto Login  GameMain.Username --------", SelfUserInfo.Username);
            DebugManager.Log("-- auto Login  GameMain.Password --------", string.IsNullOrEmpty(SelfUserInfo.Password) ? "empty" : "******");
            GlobalData.isStartGameScene = true;	//自动登录标识
            SceneManager.LoadAppScenes(SceneType.Connecting.ToString());
            StatisticsUtil.onEventStart("LoginTime");
            isNeedAutoLogin = false;
        }
    }

    private void quitApp(bool isOK)
    {
        if (isOK)
        {
            canQuit = true;
        }
          
    }
    /// <summary>
    /// Update's timers: quitting waits quitDelay after canQuit, the back key is accepted at most
    /// once per backKeyInterval, and canclick turns on after half that interval.
    /// </summary>
    private float quitDelay = 0.8f;
    private float quitTimer = 0;
    float backKeyInterval = 1f;
    float backKeyTimer = 0;
    bool canclick = false;
    void Update()
    {
        backKeyTimer += Time.deltaTime;
        // canclick turns true once backKeyTimer passes 0.5 s and stays true, since later timer
        // resets never clear it. A ClickJYLogin press at 0.3 s after the scene starts therefore
        // changes no scene.
        if (!canclick)
        {
            if (backKeyTimer > backKeyInterval * 0.5f)
            {
                canclick = true;
            }
        }
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            // The back key needs backKeyTimer at 1 s or more, and each accepted press resets it,
            // so two presses 0.4 s apart raise only one quit prompt.
            if (backKeyTimer >= backKeyInterval)
            {
                backKeyTimer = 0;
                QuitGame();
            }
        }

        if (canQuit)
        {
            quitTimer += Time.deltaTime;
            if (quitTimer >= quitDelay)
            {
                quitTimer = 0;
                canQuit = false;
                Application.Quit();
            }
        }

        // The login button is enabled only while both inputs exist and are non-empty, re-checked
        // every frame.
        if (mUsernameInput != null && !string.IsNullOrEmpty(mUsernameInput.value) && mPasswordInput != null && !string.IsNullOrEmpty(mPasswordInput.value))
        {
            mLoginButton.isEnabled = true;
        }
        else
        {
            mLoginButton.isEnabled = false;
        }


        if (btnGuestLogin == null)
        {
            return;
        }
        // Guest login is offered only while the username field is empty.
        if (!string.IsNullOrEmpty(mUsernameInput.value))
        {
            btnGuestLogin.isEnabled = false;
        }
        else
        {
            btnGuestLogin.isEnabled = true;
        }

    }

    /// <summary>
    /// A third-party SDK that handles quitting gets this object's name and "realQuit" as the
    /// callback target; otherwise a confirm dialog is shown.
    /// </summary>
    private void QuitGame()
    {
        if (PlatformHelper.isThirdSDKQuit())
        {
            PlatformHelper.thirdSDKQuit(this.gameObject.name, "realQuit", string.Empty);
            return;
        }
        Dialog.Show(TextManager.Get("dialog_quitApp"), ClickBtnGoBack, "退 出", "取 消");
    }

    public void ClickBtnGoBack(bool isOK)
    {
        if (isOK)
        {
            realQuit();
        }
        else
        {
            DebugManager.Log("cancel quit app");
        }
    }
    /// <summary>
    /// Disconnects the hall and, on Android, closes the platform service before canQuit lets Update
    /// quit after quitDelay.
    /// </summary>
    void realQuit()
    {
        HallModule.Singleton.Disconnect();

        if (Application.platform == RuntimePlatform.Android)
        {
            PlatformHelper.closeService();
        }
        canQuit = true;
    }

   
    //快速开始
    void ClickGuest(GameObject obj)
    {
        // Marks the login as guest, then saves whatever is typed as the login cache and loads
        // Connecting; unlike ClickStartGame it also clears isNeedAutoLogin.
        ClickLoginBtn.isGuest = true;
        LoginPath.getInstance().setLoginType(LoginPath.LoginType.AutoRegister);
        StatisticsUtil.addButtonEvent("Start", "QuickStart");

		LoginName = mUsernameInput.value;
        Password = mPasswordInput.value;
        //记住上次登录
        saveCacheData(LoginName, Password);

        GlobalData.isComeFromLoginScene = true;
        GlobalData.isStartGameScene = true;//重连
        GlobalData.LastScenes = "Start";
        SceneManager.LoadAppScenes(SceneType.Connecting.ToString());
        isNeedAutoLogin = false;
    }

    //开始新游戏
    void ClickStartGame(GameObject obj)
    {
        // Same path as ClickGuest but without the guest flag, and isNeedAutoLogin is left
        // unchanged.
        LoginPath.getInstance().setLoginType(LoginPath.LoginType.AutoRegister);
        StatisticsUtil.addButtonEvent("Start", "QuickStart");

        LoginName = mUsernameInput.value;
        Password = mPasswordInput.value;
        //记住上次登录
        saveCacheData(LoginName, Password);

        GlobalData.isComeFromLoginScene = true;
        GlobalData.isStartGameScene = true;//重连
        GlobalData.LastScenes = "Start";
        SceneManager.LoadAppScenes(SceneType.Connecting.ToString());
    }
    //注册
    void ClickRegister(GameObject obj)
    {
        SceneManager.LoadAppScenes(SceneType.Register.ToString());
    }
    // 第三方登录
    void ClickOtherLogin(GameObject obj)
    {
        StatisticsUtil.addButtonEvent("Start", "OtherLogin");
        DebugManager.Log("ClickOtherLogin " + GlobalData.PlatformName);
        SceneManager.LoadScenes(SceneType.Connecting.ToString());
    }

    /// <summary>
    /// Sets GlobalData.PlatformName to the chosen platform before loading Connecting with
    /// LoadScenes rather than LoadAppScenes.
    /// </summary>
    void ClickQQLogin(GameObject obj)
    {
        StatisticsUtil.addButtonEvent("Start", "OtherLogin");
        GlobalData.PlatformName = "QQ";
        DebugManager.Log("ClickOtherLogin " + GlobalData.PlatformName);
        SceneManager.LoadScenes(SceneType.Connecting.ToString());
    }
    void ClickSinaWeiBoLogin(GameObject obj)
    {
        StatisticsUtil.addButtonEvent("Start", "OtherLogin");

        GlobalData.PlatformName = "新浪微博";
        DebugManager.Log("ClickOtherLogin " + GlobalData.PlatformName);
        SceneManager.LoadScenes(SceneType.Connecting.ToString());
    }
    void setPlatformType()
    {
        DebugManager.Log("setPlatformType ");
        //母包登录平台，设置一下渠道相对应的图片文字
        GlobalData.PlatformName = PlatformHelper.GetLoginType();
    }

    //------建议登录方式------
    void ClickJYLogin()
    {
        // The event and login type are recorded on every press, but the scene changes only once
        // canclick is true.
        StatisticsUtil.addButtonEvent("Start", "JYLogin");

        LoginPath.getInstance().setLoginType(LoginPath.LoginType.JYLogin);

        if (canclick)
        {
            GlobalData.isComeFromLoginScene = true;
            SceneManager.LoadScenes(SceneType.Start.ToString());//新登录界面
            isNeedAutoLogin = false;
        }
    }


    void OnDestroy()
    {
        isNeedAutoLogin = false;
    }
    /// <summary>
    /// Stores the login name and password as PlayerPrefs strings that initMyData reads back on the
    /// next visit; deleteCacheData removes both keys.
    /// </summary>
    public void saveCacheData(string loginname, string password)
    {
        PlayerPrefs.SetString("login_cache_loginname", loginname);
        PlayerPrefs.SetString("login_cache_password", password);
    }
    //删除登录缓存的用户信息
    public static void deleteCacheData()
    {
        PlayerPrefs.DeleteKey("login_cache_loginname");
        PlayerPrefs.DeleteKey("login_cache_password");

    }
    /// <summary>
    /// Opens the privacy page in the external browser through Application.OpenURL.
    /// </summary>
    public void OnClickPrivate()
    {
        Application.OpenURL("http://www.privacy-site.example/mobile/yinsi.html");
    }

    /// <summary>
    /// Static copies of the credentials last submitted by ClickGuest or ClickStartGame.
    /// </summary>
    public static string LoginName;
    public static string Password;
    private UIButton btnGuestLogin;
    /// <summary>
    /// Static, so it keeps its value across scene reloads for the life of the process.
    /// </summary>
    private static bool hasThirdAutoLogin = false;
}
