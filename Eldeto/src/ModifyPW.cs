/*
 * Password change page: SubmitModifyPW copies both inputs into static fields, checks the new
 * password, sets the connecting flags and opens a dialog with RegisterOrModify attached. Back
 * returns to the user center. DeleteCache clears the first-time-set state and the three saved
 * password keys.
 */
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 修改密码页 (场景 "ModifyPwd"): 输入旧密码和新密码, 由 RegisterOrModify 提交, 成功后回到账号中心
/// </summary>
public class ModifyPW : MonoBehaviour
{
    public static string passwordOld;
    public static string passwordNew;
    // 第一次设置密码时的新密码
    public static string passwordSet;
    public static bool isSetPassword;

    public UIInput u_passwordOld;
    public UIInput u_passwordNew;

    /// <summary>
    /// 提交: 新密码须为6-16位的字母、数字或下划线
    /// </summary>
    private void SubmitModifyPW()
    {
        // Only the new password is checked; the old one is stored as typed.
        passwordOld = u_passwordOld.value;
        passwordNew = u_passwordNew.value;
        // The pattern allows only letters, digits and underscore; with the length check, "abc_12"
        // passes, while "abc12" (5 chars) or "abc-123" shows the error.
        if (passwordNew.Length < 6 || passwordNew.Length > 16 || !Regex.IsMatch(passwordNew, @"(^[_A-Za-z0-9]*$)"))
        {
            Dialog.Show(TextManager.Get("register_password_error"), null, true);
            return;
        }
        // The flags are set before the dialog and its component are created, so they are already
        // in place when that component starts.
        GlobalData.isFromModifyPWScene = true;
        GlobalData.isConnecting = true;
        Dialog.Show(TextManager.Get("modify_info_prompt4")).AddComponent<RegisterOrModify>();
    }

    private void Back()
    {
        SceneManager.LoadScenes("UserCenter");
    }

    /// <summary>
    /// 删除本页暂存的密码
    /// </summary>
    public static void DeleteCache()
    {
        passwordSet = null;
        isSetPassword = false;
        PlayerPrefs.DeleteKey("register_cache_password_set");
        PlayerPrefs.DeleteKey("register_cache_password_old");
        PlayerPrefs.DeleteKey("register_cache_password_new");
    }
}
