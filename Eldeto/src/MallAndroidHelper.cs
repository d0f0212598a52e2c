using PhoneSdk;
using System;
using UnityEngine;

/// <summary>
/// 游戏到Android支付插件的桥
/// </summary>
public static class MallAndroidHelper
{
    /// <summary>
    /// 支付结果: state 0 失败, 1 成功, 2 显示 msg
    /// </summary>
    public static Action<int, string> ResultHandleFun;

    public static string getAndroidPayType()
    {
        return PhonePaySdk.GetPayType();
    }

    /// <summary>
    /// 发起支付, 插件把结果发回 callback 对象的 AndroidCallBack(string)
    /// </summary>
    public static void buy(GameObject callback, GoodsInfo info)
    {
        // The plugin answers through a Unity message to AndroidCallBack on the callback object,
        // not through this method's return.
        PhonePaySdk.Pay(callback, "AndroidCallBack", info.ToString());
    }

    /// <summary>
    /// 插件的回答 "state|msg"; 读不懂的一律按失败(0)
    /// </summary>
    public static void callBack(string str)
    {
        int state = 0;
        string msg = str ?? string.Empty;
        int sep = msg.IndexOf('|');
        // "1|ok" gives state 1 and msg "ok". "ok" or "x|ok" gives state 0 and keeps the whole
        // string as msg. A separator at index 0 also counts as unreadable.
        if (sep > 0 && int.TryParse(msg.Substring(0, sep), out state))
        {
            msg = msg.Substring(sep + 1);
        }
        else
        {
            state = 0;
        }
        Debug.Log("MallAndroidHelper.callBack: state=" + state + ", msg=" + msg);
        // With no handler registered, the result is only logged.
        if (ResultHandleFun != null)
        {
            ResultHandleFun(state, msg);
        }
    }
}
