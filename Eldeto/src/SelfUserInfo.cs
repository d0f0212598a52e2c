/*
 * Local account store: string properties read and write PlayerPrefs under keys prefixed "self_",
 * storing null as empty and reading missing keys as empty. The nickname and the login result go
 * into GlobalData.CurrentUser and Global, the sound values come from Settings, and
 * saveLocalUserInfo writes pending PlayerPrefs to disk.
 */
using UnityEngine;
using Eldeto.Common;

/// <summary>
/// 本机保存的账号信息 (PlayerPrefs), 下次启动登录界面显示上次的账号
/// </summary>
public static class SelfUserInfo
{
    private static string getString(string key)
    {
        return PlayerPrefs.GetString("self_" + key, string.Empty);
    }

    private static void setString(string key, string value)
    {
        PlayerPrefs.SetString("self_" + key, value ?? string.Empty);
    }

    public static string Username { get { return getString("username"); } set { setString("username", value); } }
    public static string Password { get { return getString("password"); } set { setString("password", value); } }
    // 第三方账号登录时服务器给的加密密码
    public static string Password_Other { get { return getString("password_other"); } set { setString("password_other", value); } }
    // 当前用户的昵称 (GlobalData.CurrentUser), 修改资料后即为新昵称
    public static string Nickname { get { return GlobalData.CurrentUser.Nickname; } set { GlobalData.CurrentUser.Nickname = value ?? string.Empty; } }
    // 快速注册的游客账号为 "GuestAccount"
    public static string IsGuestAccount { get { return getString("guest"); } set { setString("guest", value); } }
    // 已在用自己的密码 (不是游客账号, 或服务器说初始密码已改过) 时不为空
    public static string HasModifyInitialPW { get { return !GlobalData.CurrentUser.IsVisitor() || HallLogic.PswChanged ? "1" : string.Empty; } }
    /// <summary>
    /// The login type uses its own int key and reads 0 when never saved.
    /// </summary>
    public static int LastLoginType { get { return PlayerPrefs.GetInt("self_last_login_type", 0); } set { PlayerPrefs.SetInt("self_last_login_type", value); } }

    public static int Sex;
    public static int Coin;

    // 音效关闭
    public static bool IsQuiet { get { return !Settings.IsSoundOn(); } }
    // 背景音乐音量
    public static float BgMusic { get { return Settings.IsMusicOn() ? 1f : 0f; } }

    /// <summary>
    /// 记下登录返回的用户数据
    /// </summary>
    public static void setUserInfo(WPServer_Login_UserData data)
    {
        Nickname = data.NickName;
        // Sex keeps the raw value here, while CurrentUser.Sex is true only when it equals 1.
        Sex = data.bSex;
        // Writing through Global stores the ID in HallLogic.m_selfinfo, where MessageHandler reads
        // it for its requests.
        Global.CurrentUserId_uint = data._userID;
        GlobalData.CurrentUser.Uid = data._userID;
        GlobalData.CurrentUser.Nickname = data.NickName;
        GlobalData.CurrentUser.Sex = data.bSex == 1;
    }

    /// <summary>
    /// 写入本机
    /// </summary>
    public static void saveLocalUserInfo()
    {
        // Unity normally writes PlayerPrefs on quit; Save writes the values set so far at once.
        PlayerPrefs.Save();
    }
}
