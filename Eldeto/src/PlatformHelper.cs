/*
 * Thin bridge from game code to ChannelSdk: the platform name, parameters, login and quit go
 * straight to the SDK, while several calls only write a log line. Logout uses state kept here:
 * setLogoutCallback stores a scene object name and a method name, and logout clears the saved
 * third-party password and then, if a platform name is set, sends that method to the object found
 * by name.
 */
using UnityEngine;
using PhoneSdk;

/// <summary>
/// 与手机平台 SDK 的桥: 第三方登录, 平台界面, 版本检查; SDK 通过 UnitySendMessage 回调
/// </summary>
public static class PlatformHelper
{
    // 平台注销时回调的对象和方法
    private static string logoutObject;
    private static string logoutMethod;

    /// <summary>
    /// 母包登录平台的名字, 没有第三方平台时为 ""
    /// </summary>
    public static string GetLoginType()
    {
        return ChannelSdk.PlatformName;
    }

    /// <summary>
    /// 合作渠道 (CP) 由渠道自己的平台登录
    /// </summary>
    public static void GetIsCollaborate()
    {
        // An empty platform name means no partner channel.
        GlobalData.IsCollaborate = !string.IsNullOrEmpty(ChannelSdk.PlatformName);
    }

    // 安卓包没有强制更新
    public static bool ForceUpdate()
    {
        // Since this is false, IsIOSForceUpdate is false on every platform.
        return false;
    }

    public static bool IsIOSForceUpdate()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer && ForceUpdate();
    }

    public static string GetThirdParameters()
    {
        return ChannelSdk.Parameters;
    }

    public static void Login(string go, string method, string arg)
    {
        DebugManager.Log("PlatformHelper.Login {0}.{1}({2})", go, method, arg);
        ChannelSdk.Login(go, method, arg);
    }

    public static void CommonLogin(int channel, string go, string method, string arg)
    {
        // The channel number is only logged; the login itself goes the same way as Login.
        DebugManager.Log("PlatformHelper.CommonLogin channel={0}", channel);
        Login(go, method, arg);
    }

    public static void setLoginResponse(string info)
    {
        DebugManager.Log("PlatformHelper.setLoginResponse {0}", info);
    }

    // 平台自己的退出界面
    public static bool isThirdSDKQuit()
    {
        return GlobalData.IsOtherPlatform();
    }

    public static void thirdSDKQuit(string go, string method, string arg)
    {
        ChannelSdk.Quit(go, method, arg);
    }

    public static void setLogoutCallback(string go, string method, string arg)
    {
        logoutObject = go;
        // arg is not kept; logout sends the arg of its own call instead.
        logoutMethod = method;
    }

    /// <summary>
    /// 注销平台账号, 通知登记的对象
    /// </summary>
    public static void logout(string go, string method, string arg)
    {
        SelfUserInfo.Password_Other = string.Empty;
        // GameObject.Find only finds active objects, so nothing is sent if the object is gone or
        // inactive.
        GameObject target = string.IsNullOrEmpty(logoutObject) ? null : GameObject.Find(logoutObject);
        // The third-party password is cleared even when no message is sent; DontRequireReceiver
        // means a target without that method raises no error.
        if (target != null && GlobalData.IsOtherPlatform())
            target.SendMessage(logoutMethod, arg ?? string.Empty, SendMessageOptions.DontRequireReceiver);
    }

    public static void setThirdCenterVisible(bool visible)
    {
        DebugManager.Log("PlatformHelper.setThirdCenterVisible {0}", visible);
    }

    public static void show91ToolBar(bool visible)
    {
        DebugManager.Log("PlatformHelper.show91ToolBar {0}", visible);
    }

    public static void closeService()
    {
        DebugManager.Log("PlatformHelper.closeService");
    }
}
