using UnityEngine;

/// <summary>
/// 修改密码页 (场景 "ModifyPwd"): 记下输入的密码, 回到账号中心后由 RegisterOrModify 提交
/// </summary>
public class ModifyPW : MonoBehaviour
{
    public static string passwordOld;
    public static string passwordNew;
    // 第一次设置密码时的新密码
    public static string passwordSet;
    public static bool isSetPassword;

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
