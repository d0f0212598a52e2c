/*
 * Plain data record for one entry of a shop list, with every field defaulting to zero or an empty
 * string. One constructor copies all fourteen fields from a server ShopUnit; the parameterless one
 * is filled field by field when a cached list is read back.
 */
using Eldeto.Common;
namespace Eldeto.Public.UiShop
{
    /// <summary>
    /// 单个商铺配置数据
    /// </summary>
    public class UiShopListItem
    {
        public int goodsId = 0;
        public int goodsNum = 0;
        public int goodsType = 0;
        public int id = 0;
        public int param1 = 0;
        public int param2 = 0;
        public int param3 = 0;
        public int param4 = 0;
        public int payDiscount = 0;
        public int payPrice = 0;
        public int payType = 0;
        public string Desc = string.Empty;
        public string Name = string.Empty;
        public string UrlPic = string.Empty;

        public UiShopListItem(ShopUnit data)
        {
            this.goodsId = data.goodsId;
            this.goodsNum = data.goodsNum;
            this.goodsType = data.goodsType;
            this.id = data.id;
            this.param1 = data.param1;
            this.param2 = data.param2;
            this.param3 = data.param3;
            this.param4 = data.param4;
            this.payDiscount = data.payDiscount;
            this.payPrice = data.payPrice;
            this.payType = data.payType;
            // Strings are copied as given, so a null from the server replaces the empty-string
            // default.
            this.Desc = data.Desc;
            this.Name = data.Name;
            this.UrlPic = data.UrlPic;
        }
        
        public UiShopListItem() { }
    }
}
