/*
 * Decodes one shop item configuration from a message body: eleven ints in fixed order, then three
 * fixed-size UTF-8 text buffers. GetSize reports the constant 268 bytes, so a reader walking a
 * list of items can step to the next one. The text is kept as raw bytes and decoded only when
 * Name, Desc or UrlPic is read.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 单个商品配置(WPServer_ShopConfigInfo的元素)
    /// </summary>
    [Serializable]
    public class ShopUnit : BasePacker, ISelfSize
    {
        // 布局: 11个int, 然后定长UTF-8字符串 名称[32], 描述[64], 图片地址[128]
        public const Int32 _SIZE = 4 * 11 + 32 + 64 + 128; // 268

        public int id;              // 购买用的商品id
        public int goodsId;         // 物品id
        public int goodsNum;        // 物品数量
        public int goodsType;       // 物品类型
        public int param1;
        public int param2;
        public int param3;
        public int param4;
        public int payDiscount;     // 折扣
        public int payPrice;        // 价格
        public int payType;         // 支付类型

        /// <summary>
        /// The buffer sizes 32, 64 and 128 must match the sizes counted in _SIZE, because they
        /// decide how many bytes each text field takes.
        /// </summary>
        private byte[] strName = new byte[32];
        private byte[] strDesc = new byte[64];
        private byte[] strUrlPic = new byte[128];

        /// <summary>
        /// Each property stops at the first zero byte, or uses the whole buffer if there is none,
        /// and decodes again on every access.
        /// </summary>
        public string Name { get { return Utils.Utf8BytesToUtf8String(strName); } }
        public string Desc { get { return Utils.Utf8BytesToUtf8String(strDesc); } }
        public string UrlPic { get { return Utils.Utf8BytesToUtf8String(strUrlPic); } }

        protected override void unpackMsgBody()
        {
            unpackField(out id);
            unpackField(out goodsId);
            unpackField(out goodsNum);
            unpackField(out goodsType);
            unpackField(out param1);
            unpackField(out param2);
            unpackField(out param3);
            unpackField(out param4);
            unpackField(out payDiscount);
            unpackField(out payPrice);
            unpackField(out payType);
            // The text fields start after the 44 bytes of ints: the name at offset 44, the
            // description at 76 and the picture address at 140, which ends at 268.
            unpackField(strName);
            unpackField(strDesc);
            unpackField(strUrlPic);
        }

        public int GetSize() { return _SIZE; }

        public override string ToString()
        {
            // The price is shown with the discount and pay type in brackets, e.g. price 600,
            // discount 80, type 1 gives pay=600(80%, type 1).
            return string.Format("{0}: id={1}, goods={2}x{3}({4}), params={5}/{6}/{7}/{8}, pay={9}({10}%, type {11}), {12}, {13}, {14}",
                base.ToString(), id, goodsId, goodsNum, goodsType, param1, param2, param3, param4,
                payPrice, payDiscount, payType, Name, Desc, UrlPic);
        }
    }
}
