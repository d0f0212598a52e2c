/*
 * The entity page draws its list through the shared page. It also tracks stock per item id and
 * blocks purchase of items out of stock. When enabled, it requests stock counts, and each count is
 * stored and written onto the matching row. After a list redraw the stored counts are written
 * again. A purchase needs coupons, stock above zero and a non-empty contact, and then a
 * confirmation before the request is sent.
 */
using System.Collections.Generic;
using UnityEngine;
using Eldeto.Common;
using Eldeto.Public.UiShop;

/// <summary>
/// 商店: 实物页, 用金券兑换, 需填写联系方式; 行中 stock 显示库存
/// </summary>
public class UIShopEntity : UIShopListPage
{
    /// <summary>
    /// Null when no entity page is registered.
    /// </summary>
    static UIShopEntity mSelf { get { return Page(ENUM_SHOP_TYPE.ShopTypeEntity) as UIShopEntity; } }

    /// <summary>
    /// 联系方式(收货人, 电话, 地址)
    /// </summary>
    public UIInput ContactInput;

    /// <summary>
    /// Kept across redraws so counts can be written onto the new rows.
    /// </summary>
    Dictionary<int, int> mStocks = new Dictionary<int, int>();

    protected override ENUM_SHOP_TYPE ShopType { get { return ENUM_SHOP_TYPE.ShopTypeEntity; } }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Stock is requested each time the page is enabled, after the base class has asked for the
        // item list.
        ShopMsgHandle.SMSG_ShopStockReq(OnStockList);
    }

    public static void InitUI(List<UiShopListItem> items)
    {
        if (mSelf != null)
        {
            mSelf.Draw(items);
            // Draw destroyed the old rows, so every known count is shown again on the new ones.
            foreach (KeyValuePair<int, int> s in mSelf.mStocks)
            {
                mSelf.ShowStock(s.Key, s.Value);
            }
        }
    }

    /// <summary>
    /// 更新一个商品的库存
    /// </summary>
    public static void SetItemStock(int id, int stock)
    {
        if (mSelf != null)
        {
            // Stored even when the row is not drawn yet; it is shown once InitUI draws the row.
            mSelf.mStocks[id] = stock;
            mSelf.ShowStock(id, stock);
        }
    }

    void OnStockList(List<ShopStockUnit> items)
    {
        foreach (ShopStockUnit s in items)
        {
            SetItemStock(s.id, s.iStock);
        }
    }

    void ShowStock(int id, int stock)
    {
        GameObject row;
        // With no row for the id, the count is only stored.
        if (mRows.TryGetValue(id, out row) && row != null)
        {
            row.transform.FindChild("stock").GetComponent<UILabel>().text = UIShop.GetText("entity_stock", stock);
        }
    }

    protected override void Buy(UiShopListItem item)
    {
        int stock;
        // An item with no known stock can still be bought. Only a known count of zero or less
        // blocks the purchase.
        if (mStocks.TryGetValue(item.id, out stock) && stock <= 0)
        {
            Dialog.ShowOnlyMessage(UIShop.GetText("entity_no_stock"));
            return;
        }
        if (!UIShop.CheckJinQuan(item.payPrice))
        {
            return;
        }
        // ContactInput must be assigned; the trimmed text is captured now, so edits after this
        // point do not change the request.
        string contact = ContactInput.value.Trim();
        if (contact.Length == 0)
        {
            Dialog.ShowOnlyMessage(UIShop.GetText("entity_need_contact"));
            return;
        }
        Dialog.Show(UIShop.GetText("exchange_confirm", item.payPrice, item.Name), (isOk) =>
        {
            if (isOk)
            {
                ShopMsgHandle.SMSG_ShopBuyWithStrReq(item.id, contact);
            }
        }, "确 定", "取 消");
    }
}
