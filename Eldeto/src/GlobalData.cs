/*
 * Session-wide static state: the logged-in user record, the game ID read once from GameConfig when
 * the class initializes, strings for scene return and platform, and flags that scenes set and read
 * as the login and password flows move on. The helper checks read other state: IsOtherPlatform
 * tests PlatformName, IsModifyPW reads HallLogic.PswChanged, and LoginUser.IsVisitor reads
 * SelfUserInfo's saved guest mark, not its own fields.
 */
using System.Collections;
using Eldeto.Common;

/// <summary>
/// 会话中的全局数据
/// </summary>
public static class GlobalData
{
    /// <summary>
    /// 当前登录的用户
    /// </summary>
    public class LoginUser
    {
        public string LoginName = "";
        public string Nickname = "";
        public long Uid;
        public long Coin;
        public long Golden;
        public bool Sex;

        public bool IsVisitor()
        {
            // Only the exact mark that SelfUserInfo stores for quick-registered guests counts; any
            // other value, empty included, means not a visitor.
            return SelfUserInfo.IsGuestAccount == "GuestAccount";
        }
    }

    public static readonly ushort GAME_ID = GameConfig.Instance().GetGameID();
    public static LoginUser CurrentUser = new LoginUser();

    // 上一个场景, BackScenes 回到这里
    public static string LastScenes = "Start";
    // 第三方平台名 ("" 为本平台账号)
    public static string PlatformName = "";
    // 已绑定第三方账号时为 "bind"
    public static string HasBindOtherAccount = "";
    public static string VerifyCode = "";
    public static string bind_mobile_number = "";

    public static bool IsCollaborate;
    public static bool isStartGameScene;
    public static bool isComeFromLoginScene;
    public static bool isConnecting;
    public static bool has_enterroom;
    public static bool isFromModifyPWScene;

    // 断线重回游戏时收到的消息
    public static MsgItem cutReturnData;
    public static ArrayList serverList;

    public static bool IsOtherPlatform()
    {
        return !string.IsNullOrEmpty(PlatformName);
    }

    public static bool IsModifyPW()
    {
        return HallLogic.PswChanged;
    }

    /// <summary>
    /// 第三方平台的登录类型号
    /// </summary>
    public static int getChannelTypeIntValue(string platformName)
    {
        // The three listed platform names map to 2, 3 and 4; an empty name (own account) or any
        // unlisted name falls back to 1.
        switch (platformName)
        {
            case "QQ": return 2;
            case "新浪微博": return 3;
            case "91_iOS": return 4;
            default: return 1;
        }
    }
}
