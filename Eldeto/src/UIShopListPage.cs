/*
 * Base for the server-listed shop pages (coin, props, entity). Awake registers the page under its
 * shop type in a static map. The subclass's static InitUI finds the page there and redraws it when
 * a list arrives. Draw builds one row per item from the template and maps each buy button to its
 * item. A click then goes to Buy, which subclasses can override.
 */
using System.Collections.Generic;
using UnityEngine;
using Eldeto.Common;
using Eldeto.Public.UiShop;

/// <summary>
/// 商店中按服务器配置列表显示的页面(金币/道具/实物)的公共部分:
/// 打开时取列表, 按 ItemTemplate 画出商品行(icon, name, desc, price, buy), 点 buy 购买
/// </summary>
public abstract class UIShopListPage : MonoBehaviour
{
    public GameObject ItemTemplate;
    public float ItemHeight = 85;

    /// <summary>
    /// Rebuilt on every Draw.
    /// </summary>
    Dictionary<GameObject, UiShopListItem> mBuyBtns = new Dictionary<GameObject, UiShopListItem>();
    /// <summary>
    /// Keyed by item id; subclasses use it to find a row.
    /// </summary>
    protected Dictionary<int, GameObject> mRows = new Dictionary<int, GameObject>();

    // 各类型当前打开的页面
    static readonly Dictionary<ENUM_SHOP_TYPE, UIShopListPage> mPages = new Dictionary<ENUM_SHOP_TYPE, UIShopListPage>();

    protected abstract ENUM_SHOP_TYPE ShopType { get; }

    protected virtual void Awake()
    {
        // A later page of the same type replaces the earlier one in the map.
        mPages[ShopType] = this;
        ItemTemplate.SetActive(false);
    }

    void OnDestroy()
    {
        // The entry is removed only if it still points to this page, so a newer page stays
        // registered.
        if (Page(ShopType) == this)
        {
            mPages.Remove(ShopType);
        }
    }

    /// <summary>
    /// 该类型打开着的页面, 没有时为 null
    /// </summary>
    protected static UIShopListPage Page(ENUM_SHOP_TYPE type)
    {
        UIShopListPage page;
        return mPages.TryGetValue(type, out page) ? page : null;
    }

    /// <summary>
    /// 该类型的页面打开着时按列表重画
    /// </summary>
    protected static void DrawPage(ENUM_SHOP_TYPE type, List<UiShopListItem> items)
    {
        UIShopListPage page = Page(type);
        if (page != null)
        {
            page.Draw(items);
        }
    }

    protected virtual void OnEnable()
    {
        // The callback given here only logs the list. Rows are drawn only when the subclass's
        // InitUI calls DrawPage.
        UIShop.UseShopData(ShopType, OnShopData);
    }

    void OnShopData(UiShopListConfig data)
    {
        UIShop.Log(ShopType + " list: ver=" + data.iVer + ", count=" + data.Items.Count);
    }

    /// <summary>
    /// 按列表重画商品行
    /// </summary>
    protected void Draw(List<UiShopListItem> items)
    {
        foreach (GameObject row in mRows.Values)
        {
            Destroy(row);
        }
        mRows.Clear();
        mBuyBtns.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            UiShopListItem item = items[i];
            // Row i sits i row heights below the hidden template.
            GameObject row = UiUtils.NewRow(ItemTemplate, i, ItemHeight);
            row.transform.FindChild("name").GetComponent<UILabel>().text = item.Name;
            row.transform.FindChild("desc").GetComponent<UILabel>().text = item.Desc;
            row.transform.FindChild("price").GetComponent<UILabel>().text = item.payPrice.ToString();
            Transform icon = row.transform.FindChild("icon");
            // Makes sure a UISprite is on the icon before the WebImage is found or added. Both are
            // reused across redraws.
            if (icon.GetComponent<UISprite>() == null)
            {
                icon.gameObject.AddComponent<UISprite>();
            }
            WebImage img = icon.GetComponent<WebImage>();
            if (img == null)
            {
                img = icon.gameObject.AddComponent<WebImage>();
            }
            img.url = item.UrlPic;
            GameObject buy = row.transform.FindChild("buy").gameObject;
            UIEventListener.Get(buy).onClick = OnClickBuy;
            mBuyBtns[buy] = item;
            mRows[item.id] = row;
            row.SetActive(true);
        }
    }

    void OnClickBuy(GameObject btn)
    {
        UiShopListItem item;
        if (mBuyBtns.TryGetValue(btn, out item))
        {
            Buy(item);
        }
    }

    /// <summary>
    /// 用宝石购买
    /// </summary>
    protected virtual void Buy(UiShopListItem item)
    {
        // A failed gem check stops the purchase before any confirmation.
        if (!UIShop.CheckGem(item.payPrice))
        {
            return;
        }
        Dialog.Show(UIShop.GetText("buy_confirm", item.payPrice, item.Name), (isOk) =>
        {
            if (isOk)
            {
                ShopMsgHandle.SMSG_ShopBuyReq(item.id);
            }
        }, "确 定", "取 消");
    }
}
