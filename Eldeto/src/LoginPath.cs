/// <summary>
/// 记录本次的登录方式
/// </summary>
public class LoginPath
{
    public enum LoginType
    {
        AutoLogin,
        AutoRegister,
        JYLogin,
    }

    private static readonly LoginPath instance = new LoginPath();
    /// <summary>
    /// Stays AutoLogin until setLoginType is called.
    /// </summary>
    private LoginType loginType = LoginType.AutoLogin;

    public static LoginPath getInstance()
    {
        return instance;
    }

    /// <summary>
    /// Each call overwrites the type and logs a statistics event named after the enum value, e.g.
    /// "LoginType_AutoRegister".
    /// </summary>
    public void setLoginType(LoginType type)
    {
        loginType = type;
        StatisticsUtil.addEvent("LoginType_" + loginType);
    }
}
