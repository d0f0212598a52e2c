/*
 * Keeps prop data for the session. init loads the prop config from the props text file, clears the
 * previous account's data and hooks HandleMsg; setData then asks the hall server for the user's
 * own bag and effects. Replies fill MyProps and the per-player effect tables, each with a pair of
 * local ticks and server seconds, so check can compare expiry times with an estimated current
 * server time. A successful use-item reply requests both again.
 */
using System;
using System.Collections.Generic;
using Eldeto.Common;

/// <summary>
/// 道具: 道具配置, 自己的背包, 各玩家身上的道具效果
/// 背包与效果由大厅服务器给出(WPServer_UserItemResp, WPServer_UserEffectList), 时间以服务器秒计
/// </summary>
public static class Props
{
    private const string TEXT_PATH = "Text/props";

    // 道具配置: 道具ID -> 名称等
    public static Dictionary<int, PropsItem> ItemList = new Dictionary<int, PropsItem>();
    // 自己的背包
    public static List<ItemData> MyProps = new List<ItemData>();
    // [0] 收到背包时的本地 Ticks, [1] 当时的服务器时间(秒)
    public static long[] Timelag = new long[2];

    /// <summary>
    /// Own user ID from setData; while it is still 0, a use-item reply does not re-request data.
    /// </summary>
    private static uint selfId;
    // 玩家 -> (效果ID -> 到期的服务器时间, 0 为不限)
    private static readonly Dictionary<uint, Dictionary<int, int>> effects = new Dictionary<uint, Dictionary<int, int>>();
    // 玩家 -> 收到效果列表时 [本地 Ticks, 服务器秒]
    private static readonly Dictionary<uint, long[]> effectTimes = new Dictionary<uint, long[]>();
    /// <summary>
    /// Players whose effect list was already requested, so check sends at most one request per
    /// player until init clears the set.
    /// </summary>
    private static readonly HashSet<uint> effectAsked = new HashSet<uint>();

    /// <summary>
    /// 登录时: 读道具配置, 清掉上个账号的数据, 接收道具消息
    /// </summary>
    public static void init()
    {
        ItemList.Clear();
        // props_ids is a comma list; entries that are not integers are skipped, so "1, 2,x" gives
        // IDs 1 and 2.
        foreach (string s in GetText("props_ids").Split(','))
        {
            int id;
            if (!int.TryParse(s.Trim(), out id))
                continue;
            PropsItem item = new PropsItem();
            item.iItemID = id;
            item.Name = GetText("props_name_" + id);
            // A missing or non-numeric value leaves iCanOpt at 0.
            int.TryParse(GetText("props_canopt_" + id), out item.iCanOpt);
            ItemList[id] = item;
        }
        MyProps.Clear();
        effects.Clear();
        effectTimes.Clear();
        effectAsked.Clear();
        CommModule.AddStaticUiMsgHandler(HandleMsg);
    }

    /// <summary>
    /// 登录成功: 请求自己的背包和道具效果
    /// </summary>
    public static void setData(uint uid)
    {
        selfId = uid;
        CommModule.SendMsg(new WPServer_UserItemReq(0));
        askEffects(uid);
    }

    /// <summary>
    /// 玩家 uid 身上是否有 op 效果; 还没有该玩家的效果列表时向服务器请求, 先答没有
    /// </summary>
    public static bool check(uint uid, PropsOpType op)
    {
        Dictionary<int, int> list;
        // Asking only once means a player whose reply never arrives keeps reading as having no
        // effects until init.
        if (!effects.TryGetValue(uid, out list))
        {
            if (!effectAsked.Contains(uid))
                askEffects(uid);
            return false;
        }
        int expire;
        if (!list.TryGetValue((int)op, out expire))
            return false;
        // Expiry 0 means no limit; otherwise the effect holds while expiry is after the estimated
        // server time, e.g. list received at server 1000, 30 s later now is 1030, so expiry 1020
        // has ended.
        return expire == 0 || expire > serverNow(effectTimes[uid]);
    }

    /// <summary>
    /// 发送魔法表情
    /// </summary>
    public static void use(PropsReqFace req)
    {
        CommModule.ReqSayIcon(req.iconmainid, 0);
    }

    public static void Log(string tag, string msg)
    {
        DebugManager.Log(tag + msg);
    }

    public static void dialog(PropsDialogType type, string msg, Dialog.ClickDelegate cb)
    {
        // The wrapper lets a null callback through; the last argument is true only for ShowMsg
        // dialogs.
        Dialog.Show(msg, delegate(bool isOK) {
            if (cb != null)
                cb(isOK);
        }, type == PropsDialogType.ShowMsg);
    }

    public static string GetText(string key)
    {
        return TextManager.GetLanguageText(TEXT_PATH, key);
    }

    private static void askEffects(uint uid)
    {
        // Marked before sending, so more check calls while the reply is pending send no extra
        // requests.
        effectAsked.Add(uid);
        CommModule.SendMsg(new WPServer_UserEffectList_Req((int)uid));
    }

    private static long serverNow(long[] lag)
    {
        // Ticks are 100 ns, so dividing the local elapsed ticks by 10,000,000 gives whole seconds
        // to add to the server time saved when the reply arrived.
        return lag[1] + (DateTime.Now.Ticks - lag[0]) / 10000000L;
    }

    private static bool HandleMsg(MsgItem item)
    {
        if (item.idMain != WpMsgs.WPS_SERVER_MSG)
            return true;
        switch (item.idSub)
        {
            case WpMsgs.WP_MSG_ID_USER_ITEM_RESP:
                {
                    WPServer_UserItemResp resp = (WPServer_UserItemResp)item.msg;
                    // Parts not marked as the end are ignored; the bag is rebuilt from the items
                    // of the final part only.
                    if (!resp.IsEnd)
                        break;
                    // A new list is assigned rather than cleared, so code still holding the old
                    // list keeps the old contents.
                    MyProps = new List<ItemData>();
                    foreach (UserItemUnit u in resp.Items)
                        MyProps.Add(new ItemData { iItemID = u.iItemID, iItemNum = u.iItemNum, iSta = u.iSta, iExpireTime = u.iExpireTime });
                    // Saves the local receive time with the server time, so later expiry checks
                    // can estimate the current server time.
                    Timelag = new long[] { DateTime.Now.Ticks, resp.tmServer };
                    PropsUI.reLoadPack();
                    break;
                }
            case WpMsgs.WP_MSG_ID_USER_EFFECT_LIST:
                {
                    WPServer_UserEffectList resp = (WPServer_UserEffectList)item.msg;
                    if (!resp.IsEnd)
                        break;
                    Dictionary<int, int> list = new Dictionary<int, int>();
                    foreach (UserEffectUnit u in resp.Items)
                        list[u.iEffectID] = u.iExpireTime;
                    // Replaces this player's whole effect list and its time pair.
                    effects[resp.dwUserID] = list;
                    effectTimes[resp.dwUserID] = new long[] { DateTime.Now.Ticks, resp.tmServer };
                    break;
                }
            case WpMsgs.WP_MSG_ID_USE_ITEM_RESP:
                // 道具使用结果交给道具界面, 成功后背包和效果都变了
                PropsUI.handleMsg(item.msg);
                // Refetch only on success, and only once selfId is known.
                if (((WPServer_UseItemResp)item.msg).Success && selfId != 0)
                    setData(selfId);
                break;
        }
        return true;
    }
}
