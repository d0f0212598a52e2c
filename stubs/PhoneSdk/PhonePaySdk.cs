// Stand-in for the phone's payment SDKs (the Android billing plug-in, iOS in-app purchase) behind the game's
// MallAndroidHelper/MallIOSHelper. It takes no money: every payment answers unpaid (state 0), as a "state|msg"
// string, as the plug-in's answers are.
using System;
using UnityEngine;

namespace PhoneSdk
{
    public static class PhonePaySdk
    {
        /// <summary>
        /// 这部手机的支付渠道
        /// </summary>
        public const string PAY_TYPE = "alipay";

        const string UNPAID = "0|未支付";
        static Action<string> mIAPListener;

        public static string GetPayType()
        {
            return PAY_TYPE;
        }

        /// <summary>
        /// Android: 发起支付, 回答发给 callback 对象的 method (同 UnitySendMessage)
        /// </summary>
        public static void Pay(GameObject callback, string method, string order)
        {
            Debug.Log("PhonePaySdk.Pay: " + order);
            if (callback != null)
            {
                callback.SendMessage(method, UNPAID, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// iOS: 设置交易结果的监听, null 为注销
        /// </summary>
        public static void SetIAPListener(Action<string> listener)
        {
            mIAPListener = listener;
        }

        /// <summary>
        /// iOS: 发起应用内购买, 回答交给监听者; 没有监听者时交易结果无人接收
        /// </summary>
        public static void PayIAP(string order)
        {
            Debug.Log("PhonePaySdk.PayIAP: " + order);
            if (mIAPListener != null)
            {
                mIAPListener(UNPAID);
            }
        }
    }
}
