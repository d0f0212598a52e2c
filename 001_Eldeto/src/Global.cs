using UnityEngine;

/// <summary>
/// 游戏中的全局数据
/// </summary>
public static class Global
{
    public static uint CurrentUserId_uint;
    public static int CurrentUserMoney;
    public static int LastScore;
    public static int LastIcon;
    public static int GameServerId { get { return GameLogic.GameServerId; } set { GameLogic.GameServerId = value; } }
    // 大厅断线或被踢时回到的场景 (登录界面)
    public static string BackSceneName = "Start";
    // 断线重回游戏
    public static bool bIsBreakReturn;

    public static string TEXT_ONSERVERCUT { get { return GameLogic.TEXT_ONSERVERCUT; } }

    public static string CurrentUser { get { return SelfUserInfo.Username; } }

    public static string GetVersion()
    {
        return "1.0.0";
    }
}
