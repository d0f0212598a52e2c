/*
 * Holds one shop's list of goods in a form that can be built from the server's shop-config message
 * and also written to, or read back from, the local data cache. The constructor copies the server
 * message item by item. GetBytes maps every field onto the protobuf cache types and serializes
 * them, and SetBytes reverses that mapping. The three field-by-field copies (here and in
 * UiShopListItem) must stay in step, or a field is lost on one of the round trips.
 */
using UnityEngine;
using Eldeto.Common;
using System.Collections.Generic;
using Eldeto.Public.UiShop;

namespace Eldeto.Public.UiShop
{
    public class UiShopListConfig : DataCacheSerialize
    {
        public int iType;
        public int iVer;
        /// <summary>
        /// ShopType is stored in the cache as its int value and cast back in SetBytes, so
        /// renumbering enum members changes how cached lists read back.
        /// </summary>
        public ENUM_SHOP_TYPE ShopType;
        public List<UiShopListItem> Items;

        public UiShopListConfig(WPServer_ShopConfigInfo data)
        {
            this.iType = data.iType;
            this.iVer = data.iVer;
            this.ShopType = data.ShopType;
            this.Items = new List<UiShopListItem>();
            // Items are kept in the order the server sent them.
            foreach (ShopUnit item in data.Items)
            {
                Items.Add(new UiShopListItem(item));
            }
        }


        /// <summary>
        /// Lets an empty instance be created and then filled through SetBytes.
        /// </summary>
        public UiShopListConfig() { }


        #region DataCacheSerialize 成员

        public override byte[] GetBytes()
        {
            PB.Cache.ShopListConfig body = new PB.Cache.ShopListConfig();
            body.iType = this.iType;
            body.iVer = this.iVer;
            body.ShopType = (int)this.ShopType;
            foreach (UiShopListItem item in Items)
            {
                PB.Cache.ShopListItem nitem = new PB.Cache.ShopListItem();
                nitem.goodsId = item.goodsId;
                nitem.goodsNum = item.goodsNum;
                nitem.goodsType = item.goodsType;
                nitem.id = item.id;
                nitem.param1 = item.param1;
                nitem.param2 = item.param2;
                nitem.param3 = item.param3;
                nitem.param4 = item.param4;
                nitem.payDiscount = item.payDiscount;
                nitem.payPrice = item.payPrice;
                nitem.payType = item.payType;
                nitem.Desc = item.Desc;
                nitem.Name = item.Name;
                nitem.UrlPic = item.UrlPic;
                body.Items.Add(nitem);
            }
            // The result is the protobuf encoding of the cache message, which SetBytes expects
            // back.
            return ProtobufHelper.Serialize(body);
        }

        public override bool SetBytes(byte[] bytes)
        {
            PB.Cache.ShopListConfig body = ProtobufHelper.Deserialize<PB.Cache.ShopListConfig>(bytes, null);
            // A failed decode returns false before any field is touched, so the instance keeps
            // whatever it held before.
            if (body == null)
            {
                return false;
            }
            this.iType = body.iType;
            this.iVer = body.iVer;
            this.ShopType = (ENUM_SHOP_TYPE)body.ShopType;
            // Items is replaced, not appended to, so calling SetBytes twice never duplicates
            // goods.
            this.Items = new List<UiShopListItem>();
            foreach (PB.Cache.ShopListItem item in body.Items)
            {
                UiShopListItem nitem = new UiShopListItem();
                nitem.goodsId = item.goodsId;
                nitem.goodsNum = item.goodsNum;
                nitem.goodsType = item.goodsType;
                nitem.id = item.id;
                nitem.param1 = item.param1;
                nitem.param2 = item.param2;
                nitem.param3 = item.param3;
                nitem.param4 = item.param4;
                nitem.payDiscount = item.payDiscount;
                nitem.payPrice = item.payPrice;
                nitem.payType = item.payType;
                nitem.Desc = item.Desc;
                nitem.Name = item.Name;
                nitem.UrlPic = item.UrlPic;
                Items.Add(nitem);
            }
            return true;
        }

        #endregion
    }
}
