/*
 * Static access point for game-wide values: the user ID and coins are read and written straight
 * through HallLogic.m_selfinfo, the server ID and the disconnect text pass through to GameLogic,
 * and the user name comes from SelfUserInfo's saved prefs. The only values held here are
 * LastScore, LastIcon, BackSceneName and bIsBreakReturn.
 */
using UnityEngine;

/// <summary>
/// 游戏中的全局数据
/// </summary>
public static class Global
{
    // 自己的用户ID: 登录返回的用户数据 (WPServer_Login_UserData) 写在 HallLogic.m_selfinfo 里, 界面收到登录结果前已有
    public static uint CurrentUserId_uint
    {
        get { return Eldeto.Common.HallLogic.m_selfinfo.dwUserID; }
        set { Eldeto.Common.HallLogic.m_selfinfo.dwUserID = value; }
    }
    // 自己的金币 (本游戏的金币即积分): 金币更新 (WP_WPServerUpdateScoreMoney) 写在 HallLogic.m_selfinfo 里
    public static int CurrentUserMoney
    {
        get { return Eldeto.Common.HallLogic.m_selfinfo.iScores; }
        // Writes go into the shared self-info record, so every reader of HallLogic.m_selfinfo sees
        // the new coin count at once.
        set { Eldeto.Common.HallLogic.m_selfinfo.iScores = value; }
    }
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
