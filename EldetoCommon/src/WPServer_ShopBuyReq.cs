/*
 * Builds a purchase request: an item ID, plus carrier and version strings stored as UTF-8 in
 * 32-byte arrays, written by packMsgBody in that order. The constructor sets the strings through
 * the properties, which copy the encoded bytes into the arrays.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 商品购买请求 WP_MSG_ID_SHOP_BUY_REQ
    /// </summary>
    [Serializable]
    public class WPServer_ShopBuyReq : BasePacker
    {
        /// <summary>
        /// 4 bytes for id, plus 32 each for carrier and version.
        /// </summary>
        public const Int32 _SIZE = 4 + 32 + 32;

        public int id;
        public Byte[] carrier = new Byte[32];
        public Byte[] version = new Byte[32];

        public string Carrier
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(this.carrier);
            }
            set
            {
                // Text whose UTF-8 form is longer than 32 bytes does not fit, and CopyTo throws in
                // that case.
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(this.carrier, 0);
            }
        }
        public string Version
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(this.version);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(this.version, 0);
            }
        }
        protected override void packMsgBody()
        {
            packField(this.id);
            packField(this.carrier);
            packField(this.version);
        }

        public WPServer_ShopBuyReq(int id, string carrier, string version)
        {
            // Both strings go through their property setters, so the same copying rule applies.
            this.id = id;
            this.Carrier = carrier;
            this.Version = version;
        }
        public override string ToString()
        {
            return string.Format("{0}: id={1}, carrier={2}, version={3}", base.ToString(), id, Carrier, Version);
        }
    }
}
