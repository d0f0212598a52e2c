/*
 * Shop kinds, numbered 1 to 4; no member has the value 0.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 商城类型
    /// </summary>
    public enum ENUM_SHOP_TYPE
    {
        ShopTypeCoin = 1,
        ShopTypeProps = 2,
        ShopTypeEntity = 3,
        vip = 4,
    }
}
