/*
 * The props page uses the shared list page's gem purchase flow. InitUI redraws the open props page
 * with a new list.
 */
using System.Collections.Generic;
using Eldeto.Common;
using Eldeto.Public.UiShop;

/// <summary>
/// 商店: 道具页, 用宝石购买
/// </summary>
public class UIShopProps : UIShopListPage
{
    protected override ENUM_SHOP_TYPE ShopType { get { return ENUM_SHOP_TYPE.ShopTypeProps; } }

    public static void InitUI(List<UiShopListItem> items)
    {
        DrawPage(ENUM_SHOP_TYPE.ShopTypeProps, items);
    }
}
