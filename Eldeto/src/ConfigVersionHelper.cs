/*
 * Matches the server's config-version replies to pending local checks. Check queues a waiter under
 * its config type and sends a request. The first call also creates the table and registers
 * HandleMsg as a static UI message handler. When a reply arrives, every waiter queued for that
 * type gets its own client version and the server version, and the queue is emptied.
 */
using System;
using System.Collections.Generic;
using Eldeto.Common;

/// <summary>
/// 向服务器核对本地缓存配置的版本: 发 WPServer_ConfigVersionReq, 收到同类型的 WPServer_ConfigVersionResp 时回调
/// </summary>
public static class ConfigVersionHelper
{
    class Waiter
    {
        public int clientVer;
        public Action<int, int> callback;
    }

    static Dictionary<ENUM_VERSION_CONFIG, List<Waiter>> mWaiters;

    /// <param name="callback">(客户端版本, 服务器版本)</param>
    public static void Check(ENUM_VERSION_CONFIG type, int clientVer, Action<int, int> callback)
    {
        // The null table marks the first call, so the handler is registered only once.
        if (mWaiters == null)
        {
            mWaiters = new Dictionary<ENUM_VERSION_CONFIG, List<Waiter>>();
            CommModule.AddStaticUiMsgHandler(HandleMsg);
        }
        if (!mWaiters.ContainsKey(type))
        {
            mWaiters[type] = new List<Waiter>();
        }
        mWaiters[type].Add(new Waiter { clientVer = clientVer, callback = callback });
        CommModule.ReqVersionConfig(type, clientVer);
    }

    static bool HandleMsg(MsgItem item)
    {
        if (item.idMain != (int)ENUM_MSG_CONFIG.WP_CONFIG_MAIN || item.idSub != (int)ENUM_CFG_CHILD_MSG.CHILD_SERVERVER)
        {
            return false;
        }
        WPServer_ConfigVersionResp resp = item.msg as WPServer_ConfigVersionResp;
        List<Waiter> list;
        if (resp == null || !mWaiters.TryGetValue(resp.ConfigVerType, out list) || list.Count == 0)
        {
            return false;
        }
        // The list is swapped out before any callback runs. A callback that calls Check again
        // therefore queues into the fresh list rather than the one being iterated.
        mWaiters[resp.ConfigVerType] = new List<Waiter>();
        foreach (Waiter w in list)
        {
            if (w.callback != null)
            {
                w.callback(w.clientVer, resp.iServerVer);
            }
        }
        return true;
    }
}
