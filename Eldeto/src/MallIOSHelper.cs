/*
 * Bridges to in-app purchase: init and release attach and detach MallAndroidHelper.callBack as the
 * IAP listener, so results go through the same "state|msg" parsing and ResultHandleFun as the
 * other payment path; buy sends the GoodsInfo order string.
 */
using PhoneSdk;
/// <summary>
/// 游戏到iOS支付(应用内购买)的桥, 结果同样交给 MallAndroidHelper.ResultHandleFun
/// </summary>
public static class MallIOSHelper
{
    const string PAY_TYPE_IAP = "iap";

    public static string GetPayType()
    {
        return PhonePaySdk.GetPayType();
    }

    public static bool isIAP()
    {
        return GetPayType() == PAY_TYPE_IAP;
    }

    /// <summary>
    /// 开始监听交易结果 (商城打开时)
    /// </summary>
    public static void init()
    {
        PhonePaySdk.SetIAPListener(MallAndroidHelper.callBack);
    }

    /// <summary>
    /// 停止监听 (商城关闭时)
    /// </summary>
    public static void release()
    {
        PhonePaySdk.SetIAPListener(null);
    }

    public static void buy(GoodsInfo info)
    {
        PhonePaySdk.PayIAP(info.ToString());
    }
}
