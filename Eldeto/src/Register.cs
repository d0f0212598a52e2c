/*
 * Drives the account-info screen where the user edits their login name and nickname. Each Start
 * picks the in-app or third-party panel and looks up its inputs. It then fills them either from
 * the static cache left by a trip to the password, phone or head screens, or from SelfUserInfo;
 * the cache is cleared once used. Update trims over-wide input text, handles the Android back key,
 * and re-runs Start when RegisterOrModify raises needRefresh after a successful change. ModifyData
 * validates both fields and, if something changed, attaches RegisterOrModify to a wait dialog,
 * which reads the static loginName, nickname and sex set here.
 */
using System;
using System.Text.RegularExpressions;

using UnityEngine;
using Eldeto.Common;

/// <summary>
/// Statics here outlive scene loads, so they carry values to RegisterOrModify and across trips to
/// other scenes and back.
/// </summary>
public class Register : MonoBehaviour
{
	/// <summary>
	/// Guide object found in initScene; it is shown only while the user's data has no award.
	/// </summary>
	public GameObject m_guideUser;

    /// <summary>
    /// Both inputs are looked up in initScene under the active panel, so any value set in the
    /// Inspector is replaced.
    /// </summary>
    public UIInput u_login;
    public UIInput u_nickname;
    public UILabel u_Label_award;

    /// <summary>
    /// Read by RegisterOrModify.ModifyInfoData as the sex to send; initScene resets it to true on
    /// every Start.
    /// </summary>
    public static bool sex = true;
    /// <summary>
    /// Set from the inputs by ModifyData and SaveCacheData and read by RegisterOrModify; initScene
    /// resets it to null.
    /// </summary>
    public static string loginName;
    public static string nickname;

    /// <summary>
    /// Set true before leaving for the password, phone or head scene, so setSenceWithCacheData
    /// knows it is returning; Start clears it after the fields are filled.
    /// </summary>
    public static bool isFromConnecting = false;

    private byte sexNumber;
    private bool isModifyNickname = false;
    private bool isModifyUsername = false;
    private bool isModifySex = false;

    /// <summary>
    /// Raised by RegisterOrModify after a successful change; the next Update clears it and runs
    /// Start again to reload the fields.
    /// </summary>
    public static bool needRefresh = false;
    /// <summary>
    /// Seconds since the last accepted back-key press; compared with time2 to ignore presses closer
    /// than 0.5 s apart.
    /// </summary>
    public float time1 = 0;
    public float time2 = 0.5f;

    /// <summary>
    /// True while CheckCharsCount is shortening a value, so Update skips both width checks during
    /// that time.
    /// </summary>
    public bool check = false;

    public GameObject gameInfoPrefab;
    
    /// <summary>
    /// Cached field values kept while another scene is open; a non-empty login name makes Start
    /// restore from the cache instead of SelfUserInfo.
    /// </summary>
    public static string register_cache_loginname;
    public static string register_cache_nickname;

    /// <summary>
    /// Either "info_Panel" or "info_Panel_3rd"; used as the path prefix for every lookup in
    /// initScene.
    /// </summary>
    private string panelName;

	/// <summary>
	/// 是否已经注册，用于判断是否为注册用户
	/// </summary>
    public static bool hasRegister = false;

    private void Update()
    {
        // Clear the flag before calling Start so the reload runs only once per request.
        if (needRefresh)
        {
            needRefresh = false;
            Start();
        }
        time1 += Time.deltaTime;
        //如果是安卓平台，监听手机返回键，点击返回键可以退出账号信息页面
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            // Debounce: with time2 = 0.5, a press 0.3 s after the last accepted one is ignored,
            // and a press at 0.6 s resets time1 and leaves.
            if (time1 > time2)
            {
                time1 = 0;
                BackToHall();
            }
        }

        // Runs every frame so text typed or pasted past the visible width is cut back right away.
        if (u_login != null && !check)
        {
            CheckCharsCount(u_login);
        }

        if (u_nickname != null && !check)
        {
            CheckCharsCount(u_nickname);
        }
    }

    private void Start()
    {
        /**************  GA统计   ****************/
        this.initScene();
        StatisticsUtil.addUIEvent("UserCenter");

        // A cached login name means the user is coming back from a sub-screen; the cache path
        // restores their unsaved edits.
        if (!string.IsNullOrEmpty(Register.register_cache_loginname))
        {
            this.setSenceWithCacheData();
        }
        else
        {
            this.setSence();
        }

        // Cleared only after setSenceWithCacheData has read it.
        isFromConnecting = false;

        // Safe to call on every Start, including reruns caused by needRefresh, because it skips
        // adding a panel that already exists.
        this.AddLeftPanel();
    }

	/// <summary>
	/// 临时保存注册场景数据
	/// </summary>
    public static void saveRegisterSceneCacheData(string loginname, string password, string nickname, bool sex)
    {
        // On third-party platforms nothing is cached, so the cache stays empty and Start later
        // fills the fields from SelfUserInfo.
        if (GlobalData.IsOtherPlatform())
        {
            return;
        }
        // Only the login name, nickname and sex are kept; sex goes to PlayerPrefs as 1 or 0.
        Register.register_cache_loginname = loginname;
        Register.register_cache_nickname = nickname;
        int sex1 = sex ? 1 : 0;
        PlayerPrefs.SetInt("register_cache_sex", sex1);
    }
	/// <summary>
	/// 删除账号信息页面的临时存储数据
	/// </summary>
    public static void deleteRegisterSceneCacheData()
    {
        // Empty strings make the IsNullOrEmpty check in Start fall back to setSence on the next
        // load.
        Register.register_cache_loginname = string.Empty;
        Register.register_cache_nickname = string.Empty;
        // Also removes the password keys, so no cached password survives the cache being used.
        PlayerPrefs.DeleteKey("register_cache_sex");
        PlayerPrefs.DeleteKey("register_cache_password_set");
        PlayerPrefs.DeleteKey("register_cache_password_old");
        PlayerPrefs.DeleteKey("register_cache_password_new");
        
    }
	/// <summary>
	/// 添加左侧信息面板
	/// </summary>
    private void AddLeftPanel()
    {
        // Unity names an instantiated copy after its prefab with "(Clone)" appended, so this finds
        // a panel added by an earlier Start.
        if (this.transform.Find("left_panel/" + this.gameInfoPrefab.name + "(Clone)") != null)
        {
            return;
        }
        GameObject go = GameObject.Instantiate(this.gameInfoPrefab) as GameObject;
        Transform parent_transform = this.transform.Find("left_panel");
        // Reset local position and scale after parenting so the panel sits at the left_panel
        // origin at unit scale.
        go.transform.parent = parent_transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
    }

	/// <summary>
	/// 检查账号的字符数
	/// </summary>
    public void CheckCharsCount(UIInput input)
    {
        // Cuts the value one character at a time from the end until its printed width fits inside
        // the label width minus 3 pixels. For example, with a label width of 200 and a printed
        // width of 210, characters are dropped until the width is 197 or less.
        string strRes = input.value;
        //NGUIText 坐标和字体大小和 NGUI 3.5.5 以前不同 此处需 * 字体大小
        float stringLength = NGUIText.CalculatePrintedSize(strRes).x * (int)input.label.transform.localScale.x;//获取字符串长度(像素)
        //输入框与实际输入值相同时判断实际输入值是否越界
        if (stringLength > input.label.width - 3)
        {
            // Set while shortening so Update skips the checks during that time; reset to false
            // below whether or not any text was cut.
            check = true;
            while (stringLength > input.label.width - 3)
            {
                strRes = strRes.Substring(0, strRes.Length - 1); ;//去字符串末尾一个字符
                //NGUIText 坐标和字体大小和 NGUI 3.5.5 以前不同 此处需 * 字体大小
                stringLength = NGUIText.CalculatePrintedSize(strRes).x * (int)input.label.transform.localScale.x;
            }

            // Written back only when something was cut, so input that already fits is left
            // unchanged.
            input.value = strRes;
        }
        check = false;
    }

	/// <summary>
	/// 初始化App内和第三方平台的显示
	/// </summary>
    private void initScene()
    {
        // Exactly one of the two panels is made active; panelName records which one so the later
        // lookups use the same panel.
        if (GlobalData.IsOtherPlatform())
        {
            this.panelName = "info_Panel_3rd";
            this.gameObject.transform.Find("info_Panel_3rd").gameObject.SetActive(true);
            this.gameObject.transform.Find("info_Panel").gameObject.SetActive(false);
        }
        else
        {
            this.panelName = "info_Panel";
            this.gameObject.transform.Find("info_Panel_3rd").gameObject.SetActive(false);
            this.gameObject.transform.Find("info_Panel").gameObject.SetActive(true);
        }

        u_login = this.gameObject.transform.FindChild(this.panelName + "/Panel_username/Input").GetComponent<UIInput>();
        u_nickname = this.gameObject.transform.FindChild(this.panelName + "/Panel_nickname/Input").GetComponent<UIInput>();

		m_guideUser = this.gameObject.transform.FindChild(this.panelName + "/guideUser").gameObject;
		if (m_guideUser != null) {
			// The guide is hidden once the user data reports an award.
			m_guideUser.SetActive(!Eldeto.Common.HallLogic.UserDataEx.userData.HasAward);
		}

        // Resetting these on every Start means stale values from an earlier visit never reach
        // RegisterOrModify.
        GlobalData.isFromModifyPWScene = false;
        loginName = null;
        nickname = null;
        sex = true;
        UISprite sprite = GameObject.Find("headPic").GetComponent<UISprite>();
        if (sprite != null)
        {
            DebugManager.LogWarning("HallLogic.UserDataEx.userData.iLogo: " + Eldeto.Common.HallLogic.UserDataEx.userData.iLogo);
            // Maps the user's logo index to a sprite name through getHeadSpriteName;
            // MakePixelPerfect then resizes the sprite to match it.
            sprite.spriteName = getHeadSpriteName(Eldeto.Common.HallLogic.UserDataEx.userData.iLogo);
            sprite.MakePixelPerfect();
        }

        u_Label_award = this.gameObject.transform.FindChild(this.panelName + "/Label_award").GetComponent<UILabel>();
        // Third-party platforms always show prompt10. In the app, the award prompt shows only for
        // user names starting with "GOLD"; otherwise the label is hidden.
        if (GlobalData.IsOtherPlatform())
        {
            u_Label_award.text = TextManager.Get("modify_info_prompt10");
        }
        else
        {
            if (this.gameObject != null)
            {
                if (GlobalData.IsModifyPW())
                {
                    GameObject pwGO = GameObject.Find("Label_pw");
                    pwGO.GetComponent<UILabel>().text = TextManager.Get("modify_pw_7");
                }
            }

            if (!string.IsNullOrEmpty(SelfUserInfo.Username) && SelfUserInfo.Username.StartsWith("GOLD"))
            {
                u_Label_award.text = TextManager.Get("modify_info_prompt2");
            }
            else
            {
                u_Label_award.gameObject.SetActive(false);
            }
        }

        // Any value other than the empty string counts as a bound number and changes the mobile
        // label.
        if (!string.Empty.Equals(GlobalData.bind_mobile_number))
        {
            GameObject.Find("Label_mobile").GetComponent<UILabel>().text = "已绑定手机";
        }
        
    }
	/// <summary>
	/// 使用临时保存的数据
	/// </summary>
    private void setSenceWithCacheData()
    {
        // Restores the edits saved by SaveCacheData and copies them into the static fields as
        // well.
        if (u_nickname != null)
        {
            u_nickname.text = Register.register_cache_nickname;
            nickname = u_nickname.text;
        }

        if (u_login != null)
        {
            u_login.text = Register.register_cache_loginname;
            loginName = u_login.text;
            
            //更换头像 和 修改密码 返回后调用
            if (isFromConnecting)
            {
                // Only user names starting with "GOLD" keep the login field editable; any other
                // name disables the input, greys it and hides its edit button.
                if (SelfUserInfo.Username.StartsWith("GOLD"))
                {
                    PlayerPrefs.SetInt("ModifyUsername", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("ModifyUsername", 0);
                }
                // Reads back the value just written, so the branch follows the "GOLD" test above.
                if (PlayerPrefs.GetInt("ModifyUsername") == 0)
                {
                    u_login.enabled = false;
                    u_login.label.color = Color.gray;
                    if (GameObject.Find("Username_edit") != null)
                    {
                        GameObject.Find("Username_edit").SetActive(false);
                    }
                }
            }
        }

        if (GlobalData.IsModifyPW())
        {
            GameObject pwGO = GameObject.Find("Label_pw");
            if (this.gameObject != null && pwGO != null)
            {
                pwGO.GetComponent<UILabel>().text = TextManager.Get("modify_pw_7");
            }
        }

        //调用完成后清除缓存
        Register.deleteRegisterSceneCacheData();
    }
	/// <summary>
	/// 使用数据库保存的数据
	/// </summary>
    private void setSence()
    {
        if (u_nickname != null)
        {
            // Fills from the stored account; unlike the cache path, nickname is not copied into
            // the static field here.
            u_nickname.text = SelfUserInfo.Nickname;
        }

        if (u_login != null)
        {
            u_login.text = SelfUserInfo.Username;
            loginName = u_login.text;

            // Same rule as in setSenceWithCacheData: only "GOLD" user names may change their login
            // name.
            if (SelfUserInfo.Username.StartsWith("GOLD"))
            {
                PlayerPrefs.SetInt("ModifyUsername", 1);
            }
            else
            {
                PlayerPrefs.SetInt("ModifyUsername", 0);
            }

            if (PlayerPrefs.GetInt("ModifyUsername") == 0)
            {
                u_login.enabled = false;
                u_login.label.color = Color.gray;
                if (GameObject.Find("Username_edit") != null)
                {
                    GameObject.Find("Username_edit").SetActive(false);
                }
            }

            // On third-party platforms, once a nickname exists both fields are locked by greying
            // them and disabling their colliders.
            if (!string.IsNullOrEmpty(u_nickname.value) && GlobalData.IsOtherPlatform())
            {
                u_nickname.label.color = Color.gray;
                u_nickname.collider.enabled = false;

                u_login.label.color = Color.gray;
                u_login.collider.enabled = false;
            }

            // When the config hides the account, only the label text is masked, so the inputs'
            // values are left unchanged.
            if (CustomConfig.getInstance().isHideJyAccount() && GlobalData.IsOtherPlatform())
            {
                u_nickname.label.text = "******";
                u_login.label.text = "******";
                GameObject.Find("Panel_mobile").SetActive(false);
            }
        }
    }

	/// <summary>
	/// 修改账号信息
	/// </summary>
    public void ModifyData()
    {
        if (u_login != null && u_nickname != null)
        {
            // Checks run in a fixed order: login empty, login length, login characters, then the
            // same three for nickname; the first failure shows its dialog and stops.
            loginName = u_login.text;
            nickname = u_nickname.text;

            DebugManager.Log("loginName --->" + loginName + "<<--");
            // The count from StringUtil.getStrBytesCount must be from 4 to 24 inclusive for both
            // fields.
            int count = StringUtil.getStrBytesCount(loginName);//获取字符数，含中文
            string pattern;
            if (loginName.Trim().Equals(string.Empty))
            {
                Dialog.Show(TextManager.Get("dialog_register_error5"), ClickBtn);
                return;
            }
            // Allows only underscore, ASCII letters, digits and a range of CJK characters;
            // "abc_12" passes and "ab-c" fails on the hyphen.
            pattern = @"(^[_A-Za-z0-9一-龥]*$)";
            if (count >= 4 && count <= 24)
            {
                DebugManager.Log("loginName ok ");
            }
            else
            {
                Dialog.Show(TextManager.Get("dialog_register_error1"), ClickBtn);
                return;
            }

            //只允许输入 字母、数字、下划线、中文
            bool is_letter = Regex.IsMatch(loginName, pattern);
            if (!is_letter)
            {
                Dialog.Show(TextManager.Get("dialog_register_error9"), ClickBtn);
                return;
            }

            if (nickname.Trim().Equals(string.Empty))
            {
                Dialog.Show(TextManager.Get("dialog_register_error7"), ClickBtn);
                return;
            }
            count = StringUtil.getStrBytesCount(nickname);//获取字符数，含中文
            pattern = @"(^[_A-Za-z0-9一-龥]*$)";
            if (count >= 4 && count <= 24)
            {
                DebugManager.Log("nickname ok ");
            }
            else
            {
                Dialog.Show(TextManager.Get("dialog_register_error3"), ClickBtn);
                return;
            }

            //只允许输入 字母、数字、下划线、中文
            bool is_nickname = Regex.IsMatch(nickname, pattern);
            if (!is_nickname)
            {
                Dialog.Show(TextManager.Get("dialog_register_error10"), ClickBtn);
                return;
            }
        }

        //检查
        checkInfoModify();

        //没有修改
        if (!(isModifyUsername || isModifyNickname))
        {
            Dialog.Show(TextManager.Get("modify_info_prompt7"), (bool isOK) => { });
            return;
        }
        else
        {
            //测试账号验证
            if (SelfUserInfo.Username.Equals(loginName) && nickname != null && nickname.StartsWith("GOLD", true, null))//true:忽略大小写
            {
                Dialog.Show(TextManager.Get("modifynicknameMsg3"), null);
                return;
            }
            // RegisterOrModify ignores every server message unless this flag is true, so it must
            // be set before Submit.
            GlobalData.isConnecting = true;
            Submit();
        }
    }
	/// <summary>
	/// 提交修改账号信息的请求
	/// </summary>
    private void Submit()
    {
        //已提交.请稍候...
        GameObject modifyDialog = Dialog.Show(TextManager.Get("modify_info_prompt4"));
        // The added component's Start registers its message handler and sends the request using
        // the static loginName, nickname and sex set above.
        RegisterOrModify registerOrModify = modifyDialog.AddComponent<RegisterOrModify>();
    }

    private void ClickBtnNotSave(bool isOK)
    {
        if (isOK)
        {

        }
    }

    public void ClickBtn(bool isOK)
    {
        if (isOK)
        {
        }
    }

	/// <summary>
	/// 去账号登录页面
	/// </summary>
    private void BackToLogin()
    {
        // Loads the start scene through LoadAppScenes, as BackToHall does for the hall.
        SceneManager.LoadAppScenes("Start");
    }
	/// <summary>
	/// 回到大厅
	/// </summary>
    private void BackToHall()
    {
        // Cleared so a later visit does not treat the screen as a return from a sub-screen.
        isFromConnecting = false;
        SceneManager.LoadAppScenes("RoomChoose");
    }
	/// <summary>
	/// 检查是否修改账号或者昵称
	/// </summary>
    private void checkInfoModify()
    {
        // Login name is compared with SelfUserInfo.Username and nickname with
        // GlobalData.CurrentUser.Nickname; the two flags decide whether ModifyData sends anything.
        if (!SelfUserInfo.Username.Equals(u_login.text))
        {
            isModifyUsername = true;
        }
        else
        {
            isModifyUsername = false;
        }

        if (!GlobalData.CurrentUser.Nickname.Equals(u_nickname.text))
        {
            isModifyNickname = true;
        }
        else
        {
            isModifyNickname = false;
        }
    }

	/// <summary>
	/// 退出账号信息页面
	/// </summary>
    private void ClickBtnLeave(bool isOK)
    {
        if (isOK)
        {
            // Unlike BackToHall, this loads the hall with LoadScenes and only after the dialog is
            // confirmed.
            isFromConnecting = false;
            SceneManager.LoadScenes("RoomChoose");
        }
    }
	/// <summary>
	/// 去修改密码页面
	/// </summary>
    private void DoModifyPW()
    {
        // Marks the trip and saves the current edits so Start restores them on return; the
        // password fields of ModifyPW are cleared before that scene opens.
        isFromConnecting = true;
        this.SaveCacheData();
        ModifyPW.passwordOld = null;
        ModifyPW.passwordNew = null;
        ModifyPW.DeleteCache();
        SceneManager.LoadScenes("ModifyPwd");
    }
    

	/// <summary>
	/// 保存数据
	/// </summary>
    private void SaveCacheData()
    {
        // Takes the values straight from the inputs, so unsaved edits are what get cached.
        loginName = u_login.text;
        nickname = u_nickname.text;
        
        Register.saveRegisterSceneCacheData(loginName, SelfUserInfo.Password, nickname, sex);
        
    }

	/// <summary>
	/// 去绑定手机页面
	/// </summary>
    private void DoBindPhone()
    {
        // Same sequence as DoModifyPW: flag the trip, cache the edits, then load the target scene.
        isFromConnecting = true;
        this.SaveCacheData();
        SceneManager.LoadScenes("BindPhone");
    }

	/// <summary>
	/// 去修改头像页面
	/// </summary>
    private void changeHead()
    {
        isFromConnecting = true;
        this.SaveCacheData();
        SceneManager.LoadAppScenes("ModifyHead");
    }

	/// <summary>
	/// 获取头像图片名称
	/// </summary>
    public static string getHeadSpriteName(int headPicIndex)
    {
        // Indexes 0-4 give "nv1" to "nv5" and 5-9 give "nan1" to "nan5"; for example 7 gives 7/5 =
        // 1 and 7%5 = 2, so "nan3". Any other index with a different quotient returns an empty
        // string.
        string headSpriteName = string.Empty;
        if (headPicIndex / 5 == 0)
        {
            headSpriteName = "nv" + (headPicIndex % 5 + 1);
        }
        else if (headPicIndex / 5 == 1)
        {
            headSpriteName = "nan" + (headPicIndex % 5 + 1);
        }
        return headSpriteName;
    }
}
