/*
 * Decodes a purchase result: item ID, result code, remaining stock and a 128-byte failure text,
 * read in that order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 商品购买结果 WP_MSG_ID_SHOP_BUY_RESP: iRes 0 成功, 否则 FailInfo 为原因; param1 为购买后的库存
    /// </summary>
    [Serializable]
    public class WPServer_ShopBuyResult : BasePacker
    {
        /// <summary>
        /// Three 4-byte ints and the 128-byte text.
        /// </summary>
        public const Int32 _SIZE = 4 + 4 + 4 + 128; // 140

        public int id;          // 商品id
        public int iRes;        // 结果
        public int param1;      // 库存
        private byte[] strFailInfo = new byte[128];

        /// <summary>
        /// Only 0 counts as success.
        /// </summary>
        public bool Success { get { return iRes == 0; } }
        public string FailInfo { get { return Utils.Utf8BytesToUtf8String(strFailInfo); } }

        protected override void unpackMsgBody()
        {
            unpackField(out id);
            unpackField(out iRes);
            unpackField(out param1);
            unpackField(strFailInfo);
        }

        public override string ToString()
        {
            return string.Format("{0}: id={1}, res={2}, param1={3}, {4}", base.ToString(), id, iRes, param1, FailInfo);
        }
    }
}
