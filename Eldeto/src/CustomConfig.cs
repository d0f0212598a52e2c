/// <summary>
/// 渠道定制开关; 母包没有渠道定制, 开关都关着
/// </summary>
public class CustomConfig
{
    /// <summary>
    /// Created once when the type initializes and returned by getInstance. Every switch below
    /// returns false unconditionally.
    /// </summary>
    private static readonly CustomConfig instance = new CustomConfig();

    public static CustomConfig getInstance()
    {
        return instance;
    }

    // 第三方平台自动登录
    public bool isThirdAutoLogin() { return false; }
    // 隐藏金游账号
    public bool isHideJyAccount() { return false; }
    public bool isCustomYDJD() { return false; }
    public bool isCustomVELVADOR() { return false; }
    public bool hideMoreButton() { return false; }
}
