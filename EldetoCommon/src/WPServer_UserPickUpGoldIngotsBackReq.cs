/*
 * Gold ingot rebate claim, sent with the same two integer fields as WPServer_UserGoldIngotsReq;
 * both default to 0.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 领取元宝返利消息 WP_MSG_ID_USER_PICKUP_GOLDINGOTSBACK_REQ, 字段同 WPServer_UserGoldIngotsReq
    /// </summary>
    [Serializable]
    public class WPServer_UserPickUpGoldIngotsBackReq : WPServer_UserGoldIngotsReq
    {
        public WPServer_UserPickUpGoldIngotsBackReq(int res1 = 0, int res2 = 0)
            : base(res1, res2)
        {
        }
    }
}
