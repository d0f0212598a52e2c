/*
 * Configuration kinds whose versions are tracked, numbered 1 to 3.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 配置版本类型
    /// </summary>
    public enum ENUM_VERSION_CONFIG
    {
        shop = 1,
        vip = 2,
        GlobalUIShop = 3,
    }
}
