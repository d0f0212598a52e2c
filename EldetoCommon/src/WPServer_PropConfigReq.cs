/*
 * Prop configuration request, sent with the same two integer parameters as WPServer_VIPConfigReq;
 * both default to 0.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 请求道具配置表, 字段同 WPServer_VIPConfigReq
    /// </summary>
    [Serializable]
    public class WPServer_PropConfigReq : WPServer_VIPConfigReq
    {
        public WPServer_PropConfigReq(int param1 = 0, int param2 = 0)
            : base(param1, param2)
        {
        }
    }
}
