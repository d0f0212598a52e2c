/*
 * Decodes one packet of a shop's configuration through HeadBodyTail<ShopUnit>, adding the shop
 * type and the config version.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 商店配置 WP_MSG_ID_SHOP_CONFIG_INFO, 分包, 元素为ShopUnit
    /// </summary>
    [Serializable]
    public class WPServer_ShopConfigInfo : HeadBodyTail<ShopUnit>
    {
        public const Int32 _SIZE = 1 + 1 + 4 + 4 + 1024; // 1034

        public int iType;   // 商店类型(ENUM_SHOP_TYPE)
        public int iVer;    // 配置版本号

        public ENUM_SHOP_TYPE ShopType
        {
            // A direct cast, so a value outside the enum stays as its raw number.
            get { return (ENUM_SHOP_TYPE)iType; }
        }

        protected override void unpackMsgBody()
        {
            // Here the count is read before the flag, both through ref, and both come before type
            // and version; 1 + 1 + 4 + 4 + 1024 bytes in all.
            unpackField(ref bNum);
            unpackField(ref flag);
            unpackField(ref iType);
            unpackField(ref iVer);
            unpackField(buff);
        }
        public override string ToString()
        {
            return string.Format("{0}: iType={1}({2}), iVer={3}", base.ToString(), iType, ShopType, iVer);
        }

    }
}
