/*
 * Holds one recharge item and turns it into the query-style order string passed to the payment
 * plugin; only the text fields are URL-escaped.
 */
using UnityEngine;

/// <summary>
/// 充值商品信息, 也是交给支付插件的订单内容
/// </summary>
public class GoodsInfo
{
    public long uid;
    public int sortid;
    public int codepayid;
    public int gameid;
    public int itemid;
    public string name = string.Empty;
    public int price;       // 价格(元)
    public bool hot;        // 热销
    public string rate = string.Empty;
    public int count;
    public string subinfo = string.Empty;

    /// <summary>
    /// 订单串: 支付插件收到的参数, 也用于日志
    /// </summary>
    public override string ToString()
    {
        // hot and rate are not part of the order string, and a null subinfo is sent as an empty
        // value.
        return "uid=" + uid + "&sortid=" + sortid + "&codepayid=" + codepayid + "&gameid=" + gameid
            + "&itemid=" + itemid + "&name=" + WWW.EscapeURL(name) + "&price=" + price + "&count=" + count
            + "&subinfo=" + WWW.EscapeURL(subinfo ?? string.Empty);
    }
}
