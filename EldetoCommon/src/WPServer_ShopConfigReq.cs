using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 请求商店配置表, 字段同 WPServer_ShopStockReq: 类型, 参数, 渠道
    /// </summary>
    [Serializable]
    public class WPServer_ShopConfigReq : WPServer_ShopStockReq
    {
        /// <summary>
        /// The base takes carrier before param1, so the two arguments swap places here.
        /// </summary>
        public WPServer_ShopConfigReq(ENUM_SHOP_TYPE type, int param1, string carrier)
            : base((int)type, carrier, param1)
        {
        }
    }
}
