/*
 * Shows gem packs bought with real money through the phone's payment plugin. On enable, the page
 * routes payment results here, starts the iOS helper and loads the list. The list arrives through
 * SetData, which draws a row per valid entry and maps each buy button to its goods. A confirmed
 * buy goes to the Android or iOS helper. The result comes back to BuyResult.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Eldeto.Common;

/// <summary>
/// 商店: 宝石页, 列表来自充值网页(ShopWebHandle), 用钱经手机支付购买
/// 行模板 ItemTemplate 中有 name, price, buy
/// </summary>
public class UIShopGem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared only by the same instance.
    /// </summary>
    static UIShopGem mSelf;

    public GameObject ItemTemplate;
    public float ItemHeight = 85;

    List<GameObject> mRows = new List<GameObject>();
    Dictionary<GameObject, GoodsInfo> mBuyBtns = new Dictionary<GameObject, GoodsInfo>();

    void Awake()
    {
        mSelf = this;
        // The template stays hidden; rows are copies of it.
        ItemTemplate.SetActive(false);
    }

    void OnEnable()
    {
        // The iOS helper is started here and released in OnDisable, once per enable.
        MallAndroidHelper.ResultHandleFun = BuyResult;
        MallIOSHelper.init();
        UIShop.LoadGemList();
    }

    void OnDisable()
    {
        MallIOSHelper.release();
    }

    void OnDestroy()
    {
        if (mSelf == this)
        {
            mSelf = null;
        }
    }

    /// <summary>
    /// 网页充值列表: 每项的属性 itemid, name, price, count, [codepayid], [expand]
    /// </summary>
    public static void SetData(List<Hashtable> data)
    {
        // Data that arrives while no page exists is dropped.
        if (mSelf != null)
        {
            mSelf.Draw(data);
        }
    }

    void Draw(List<Hashtable> data)
    {
        // Old rows and button mappings are cleared before redrawing.
        foreach (GameObject row in mRows)
        {
            Destroy(row);
        }
        mRows.Clear();
        mBuyBtns.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            GoodsInfo info;
            try
            {
                info = ToGoods(data[i]);
            }
            catch (System.Exception e)
            {
                UIShop.Log("gem item " + i + " bad: " + e.Message);
                // A bad entry is logged and skipped, and the rest still draw.
                continue;
            }
            // mRows.Count is used as the index, so skipped entries leave no gap. If entry 0 is
            // bad, entry 1 becomes item_0 at the template's position.
            GameObject row = UiUtils.NewRow(ItemTemplate, mRows.Count, ItemHeight);
            row.transform.FindChild("name").GetComponent<UILabel>().text = info.name;
            row.transform.FindChild("price").GetComponent<UILabel>().text = "￥" + info.price;
            GameObject buy = row.transform.FindChild("buy").gameObject;
            UIEventListener.Get(buy).onClick = OnClickBuy;
            mBuyBtns[buy] = info;
            mRows.Add(row);
            row.SetActive(true);
        }
    }

    static GoodsInfo ToGoods(Hashtable h)
    {
        GoodsInfo info = new GoodsInfo();
        info.uid = GlobalData.CurrentUser.Uid;
        info.sortid = 338;
        info.gameid = GlobalData.GAME_ID;
        // Throws when a required key is missing or is not an integer; Draw catches it.
        info.itemid = int.Parse(h["itemid"].ToString());
        info.name = h["name"].ToString();
        info.price = int.Parse(h["price"].ToString());
        info.count = int.Parse(h["count"].ToString());
        // The codepayid and expand keys are optional.
        if (h.ContainsKey("codepayid"))
        {
            info.codepayid = int.Parse(h["codepayid"].ToString());
        }
        if (h.ContainsKey("expand"))
        {
            info.subinfo = h["expand"].ToString();
        }
        return info;
    }

    void OnClickBuy(GameObject btn)
    {
        GoodsInfo info;
        if (!mBuyBtns.TryGetValue(btn, out info))
        {
            return;
        }
        Dialog.Show(UIShop.GetText("pay_confirm", info.price, info.name), (isOk) =>
        {
            if (!isOk)
            {
                return;
            }
            UIShop.Log("pay: " + info.ToString());
            // On any other platform, confirming does nothing.
            if (Application.platform == RuntimePlatform.Android)
            {
                MallAndroidHelper.buy(gameObject, info);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                MallIOSHelper.buy(info);
            }
        }, "确 定", "取 消");
    }

    void BuyResult(int state, string msg)
    {
        switch (state)
        {
            case 0:
                // State 0 is failure and 1 is success; 2 shows the plugin's own message. Other
                // states are ignored.
                Dialog.Show(UIShop.GetText("pay_fail"), (isOk) => { }, true);
                break;
            case 1:
                Dialog.Show(UIShop.GetText("pay_success"), (isOk) => { }, true);
                // After a successful payment, the gem balance is requested again.
                CommModule.ReqGoldIngots(0, 0);
                break;
            case 2:
                Dialog.Show(msg, (isOk) => { }, true);
                break;
        }
    }

    /// <summary>
    /// Android支付插件的回调
    /// </summary>
    void AndroidCallBack(string str)
    {
        MallAndroidHelper.callBack(str);
    }
}
