/// <summary>
/// 顶部提示的类型与显示次数
/// </summary>
public partial class PopMessageUtil
{
    public enum PopMsgType
    {
        PMT_Normal,     // 普通提示, 显示一轮
    }

    /// <summary>
    /// 显示轮数, 作为 showPopMessage 的 repeat
    /// </summary>
    public enum PopTime
    {
        SHORT = 1,
        LONG = 2,
    }

    public static void showPopMessage(string message, PopMsgType type)
    {
        // Every type is shown for one round (SHORT); the type value is not used.
        showPopMessage(message, (int)PopTime.SHORT);
    }
}
