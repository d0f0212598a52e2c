/*
 * Validates a quick-registration form and sends it to the server. Update enables the register
 * button only while all four inputs hold text, and SubmitRegister checks username, nickname,
 * password and confirmation in that order, stopping at the first failure with a dialog. The reply
 * comes back through UIHandleMessage, which on success shows the entered credentials and stores
 * them in SelfUserInfo, and on a failed task result shows the server's message.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using Eldeto.Common;
using Eldeto.Common.Config;

public class FastRegister : MonoBehaviour
{
    /// <summary>
    /// Allows underscores, ASCII letters, digits and the CJK ideograph range; the empty string also
    /// matches, so emptiness is checked separately.
    /// </summary>
    public string regex_name = @"(^[_A-Za-z0-9一-龥]*$)";
    public string regex_password = @"(^[_A-Za-z0-9]*$)";
    public UIInput mAccountInput;
	public UIInput mNicknameInput;
    public UIInput mPasswordInput;
    public UIInput mRePasswordInput;
    public UIPanel mSuccessPanel;
    public UILabel mUsernameLabel;
    public UILabel mPasswordLabel;

    public UIButton mRegisterButton;

    void Start()
    {
        // Escape leaves the form for the Start scene.
        KeyEvent.Regist(new KeyEvent.ObjectKeyEvent(gameObject, KeyCode.Escape, () =>
        {
            SceneManager.LoadAppScenes("Start");
            return true;
        }));

        CommModule.Singleton.RegUiMsgHandler(UIHandleMessage);

        // Starts disabled; Update re-evaluates it every frame.
        mRegisterButton.isEnabled = false;
    }

    private static KeyEvent.KeyHandle ed;

    void Update()
    {
        // Each input must exist and be non-empty; a missing reference keeps the button disabled.
        if (mAccountInput != null && !string.IsNullOrEmpty(mAccountInput.value)
            && mNicknameInput != null && !string.IsNullOrEmpty(mNicknameInput.value)
            && mPasswordInput != null && !string.IsNullOrEmpty(mPasswordInput.value)
            && mRePasswordInput != null && !string.IsNullOrEmpty(mRePasswordInput.value))
        {
            mRegisterButton.isEnabled = true;
        }
        else
        {
             mRegisterButton.isEnabled = false;
        }
    }

    void Back()
    {
        GlobalData.LastScenes = "Start";
        SceneManager.LoadAppScenes("Start");
    }

    /// <summary>
    /// Records Register as the previous scene before loading Connecting.
    /// </summary>
    void EnterGame()
    {
        GlobalData.isStartGameScene = false;
        GlobalData.LastScenes = "Register";
        SceneManager.LoadAppScenes("Connecting");
    }

    void SubmitRegister()
    {
        string username = mAccountInput.value;
		string nickname = mNicknameInput.value;
        string password = mPasswordInput.value;
        string repassword = mRePasswordInput.value;

        if(string.IsNullOrEmpty(username))
        {
            Dialog.Show(TextManager.Get("register_username_error"), ClickDialog, true);
            return;
        }

        if(username.Contains(" "))
        {
            Dialog.Show(TextManager.Get("register_username_error"), ClickDialog, true);
            return;
        }

        // Username size is counted by StringUtil.getStrBytesCount and must be 4 to 24; the regex
        // then limits the characters.
        int usernameBytes = StringUtil.getStrBytesCount( username );
        if(usernameBytes < 4 || usernameBytes > 24 || !Regex.IsMatch(username,regex_name))
        {
            Dialog.Show(TextManager.Get("register_username_error"), ClickDialog, true);
            return;
        }
		
		if(string.IsNullOrEmpty(nickname))
        {
            Dialog.Show(TextManager.Get("register_nickname_error"), ClickDialog, true);
            return;
        }
		
		if(nickname.Contains(" "))
        {
            Dialog.Show(TextManager.Get("register_nickname_error"), ClickDialog, true);
            return;
        }
		
		// The nickname follows the same size rule and pattern as the username.
		int nicknameBytes = StringUtil.getStrBytesCount( nickname );
        if(nicknameBytes < 4 || nicknameBytes > 24 || !Regex.IsMatch(nickname,regex_name))
        {
            Dialog.Show(TextManager.Get("register_nickname_error"), ClickDialog, true);
            return;
        }
		
        // Password failures clear the field and reset it to Standard input type; from the space
        // check on, the confirmation is cleared as well.
        if(string.IsNullOrEmpty(password))
        {
            mPasswordInput.value = string.Empty;
            mPasswordInput.inputType = UIInput.InputType.Standard;
            Dialog.Show(TextManager.Get("register_password_error"), ClickDialog, true);
            return;
        }

        if(password.Contains(" "))
        {
            mPasswordInput.value = string.Empty;
            mPasswordInput.inputType = UIInput.InputType.Standard;
            mRePasswordInput.value = string.Empty;
            mRePasswordInput.inputType = UIInput.InputType.Standard;
            Dialog.Show(TextManager.Get("register_password_error"), ClickDialog, true);
            return;
        }

        // Password length counts characters, not bytes: 6 to 16 letters, digits or underscores, so
        // "abc12" (5) fails and "abc_123" passes.
        int length = password.Length;
        Regex regex = new Regex(@"(^[_A-Za-z0-9]*$)");
        if(length < 6 || length > 16 || !regex.IsMatch(password))
        {
            mPasswordInput.value = string.Empty;
            mPasswordInput.inputType = UIInput.InputType.Standard;
            mRePasswordInput.value = string.Empty;
            mRePasswordInput.inputType = UIInput.InputType.Standard;
            Dialog.Show(TextManager.Get("register_password_error"), ClickDialog, true);
            return;
        }

        if(string.IsNullOrEmpty(repassword))
        {
            mRePasswordInput.value = string.Empty;
            mRePasswordInput.inputType = UIInput.InputType.Standard;
            Dialog.Show(TextManager.Get("register_rePassword_error"), ClickDialog, true);
            return;
        }

        if(repassword.Contains(" "))
        {
            mRePasswordInput.value = string.Empty;
            mRePasswordInput.inputType = UIInput.InputType.Standard;
            Dialog.Show(TextManager.Get("register_rePassword_error"), ClickDialog, true);
            return;
        }

        // The confirmation must match exactly, case included.
        if(!repassword.Equals(password))
        {
            mRePasswordInput.value = string.Empty;
            mRePasswordInput.inputType = UIInput.InputType.Standard;
            Dialog.Show(TextManager.Get("register_rePassword_error"), ClickDialog, true);
            return;
        }
		
		// A prompt stays open while the request is pending; the success reply closes it through
		// DialogXlch.CloseDialog.
		Dialog.Show(TextManager.Get("modify_info_prompt4"));
		
        CommModule.RegisterQuickly(conn.TGID, username, nickname, password, false, string.Empty, string.Empty);
    }

    bool UIHandleMessage(MsgItem item)
    {
        // Registration reply; only success is acted on, and only then does it return true.
        if (item.idMain == 5)
        {
            if (item.idSub == 10)
            {
                WRServer_RegisterQuickly_Res resMsg = (WRServer_RegisterQuickly_Res)item.msg;
                DebugManager.Log("UIHandleMessage--------success" + resMsg.Success);
                if (resMsg.Success)
                {
                    DialogXlch.CloseDialog();
                    mSuccessPanel.gameObject.SetActive(true);
                    // The labels show the values still in the inputs, which are also stored as the
                    // current user's credentials.
                    mUsernameLabel.text = mAccountInput.value;
                    mPasswordLabel.text = mPasswordInput.value;

					SelfUserInfo.Username = mAccountInput.value;
					SelfUserInfo.Password = mPasswordInput.value;
					 
                    JavLogo.deleteCacheData();

                    DebugManager.Log("SelfUserInfo.Username======:" + SelfUserInfo.Username);
                    return true;
                }
            }
        }
        else if (item.idMain == Const.WPClient_MAIN_TASK && item.idSub == Const.WPClient_SUB_TASK_RESULT)
        {
            SCMTaskResult resMsg = (SCMTaskResult)item.msg;
            // A failed registration task result shows the server's Info or the generic prompt;
            // every task result message returns true, whatever its type.
            if (resMsg.TaskType == 168 && !resMsg.Success)
            {

                if (resMsg.Info != null && resMsg.Info.Length > 0)
                {
                    Dialog.showResult(resMsg.Info, ClickDialog, false);
                }
                else
                {
                    Dialog.showResult(TextManager.Get("dialog_prompt3"),ClickDialog, false);
                }
            }
            return true;
        }
        return false;
    }
    public void ClickDialog(bool isOK)
    {
        if (isOK)
        {
        }
    }
}
