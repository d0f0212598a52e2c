/*
 * Base MonoBehaviour for reward screens that hooks into the shared UI message stream. It reacts to
 * server messages about recovered currency, money updates and time-limited activities, then passes
 * each server message on to an optional registered handler. Money changes are written into several
 * global user records and announced through a static event whose subscribers are scoped to the
 * scene they registered in. Recovery notices are cached in static fields and shown once the screen
 * has started, and Update forces them out after one second if nothing else has.
 */
using Eldeto.Common;

using System;
using UnityEngine;

/// <summary>
/// 使用说明：
/// 统一继承该基类
/// </summary>
public class RewardsModule : MonoBehaviour
{
    /// <summary>
    /// Text table used by GetLanguageText for this module's strings.
    /// </summary>
    public const string TEXT_PATH = "Text/module";
    /// <summary>
    /// Local z given to reward panels so they sit in front; RewardsSpecialTimePanel.ShowPanel uses
    /// it.
    /// </summary>
    public const float BASE_Z = -100;
    public const string BASE_PATH = "";

    /// <summary>
    /// 使用者，需要注册的消息回执函数
    /// </summary>
    protected UiMsgHandler m_Handler = null;

    /// <summary>
    /// 用于注册使用者必须接收的消息，如货币更新
    /// </summary>
    static Action s_RefreshMoneyCallBack = null;

    /// <summary>
    /// Scene in which the current RefreshMoneyCallBack subscribers were added; both adding and
    /// firing compare it with the loaded scene.
    /// </summary>
    static string LastCallSceneName = string.Empty;

    /// <summary>
    /// 缓存的补充筹码消息
    /// </summary>
    protected static MsgItem s_RecoveryMsg = null;
    /// <summary>
    /// Time.time at which s_RecoveryMsg was cached; Update measures the one-second fallback from
    /// it.
    /// </summary>
    protected static float s_RecoveryTime = 0;

    /// <summary>
    /// Adding a handler in a different scene from the last addition first drops every earlier
    /// subscriber, so handlers left over from a previous scene are never called. For example,
    /// handlers added in RoomChoose are discarded the first time anything subscribes after the shop
    /// scene loads.
    /// </summary>
    public static event Action RefreshMoneyCallBack
    {
        add
        {
            if (!Application.loadedLevelName.Equals(RewardsModule.LastCallSceneName))
            {
                s_RefreshMoneyCallBack = null;
                LastCallSceneName = Application.loadedLevelName;
            }
            s_RefreshMoneyCallBack += value;
        }
        remove
        {
            s_RefreshMoneyCallBack -= value;
        }
    }

    public static short GameId
    {
        get
        {
            return (short)GlobalData.GAME_ID;
        }
    }
    public static uint LoginUserId
    {
        get
        {
            return (uint)GlobalData.CurrentUser.Uid;
        }
    }
    private void Awake()
    {
    }
    private void Start()
    {
        // Registering before flushing the cache lets later recovery messages reach HandleMsgs.
        CommModule.Singleton.RegUiMsgHandler(HandleMsgs);

        HandleCachedRecoveryMsg();
        // The activity request is only sent from RoomChoose; its reply comes back through
        // HandleMsgs as an activity response.
        if (Application.loadedLevelName == "RoomChoose")
        {
            CommModule.SendActivityReq((int)LoginUserId, GameId, 2);
        }
    }
    private void Update()
    {
        if (null != s_RecoveryMsg)
        {
            if (Time.time - s_RecoveryTime > 1)//1秒钟如果没有处理消息，则需要在这里强制再处理一次
            {
                HandleCachedRecoveryMsg();
            }
        }
    }
    protected bool HandleMsgs(MsgItem item)
    {
        // Only server messages are examined; anything else returns false so other handlers can
        // take it.
        if (item.idMain != WpMsgs.WPS_SERVER_MSG)
        {
            return false;
        }
        if (item.idSub == WpMsgs.WP_MSG_ID_RECOVERCURY)
        {
            Log("RewardsModule----WPServer_RecoverCury");
            //这个消息不能自己直接处理，因为第一时刻没有代码逻辑处理时，消息处理完后会丢失。
            //因此需要缓存起来，在界面加载完毕后再处理
            HandleCachedRecoveryMsg();
            // The earlier cached message was shown just above, so replacing it here loses nothing.
            // This one waits for Start or the Update fallback, and it returns true without being
            // passed to m_Handler.
            s_RecoveryMsg = item;
            s_RecoveryTime = Time.time;
            return true;
        }
        else if (item.idSub == WpMsgs.WP_MSG_ID_HALL_UPDATEEMONEY)
        {
            WP_WPServerUpdateScoreMoney msg = (WP_WPServerUpdateScoreMoney)(item.msg);
            Log("RewardsModule----WP_WPServerUpdateScoreMoney--userid=" + msg._userID + "; money=" + msg.eMoney);
            // Updates for other users are ignored, but the message still falls through to
            // m_Handler below.
            if (msg._userID == GlobalData.CurrentUser.Uid)
            {
                GlobalData.CurrentUser.Coin = msg.eMoney;
                SelfUserInfo.Coin = msg.eMoney;
                // Both iMoney and iScores receive the same eMoney value.
                HallLogic.m_selfinfo.iMoney = msg.eMoney;
                HallLogic.m_selfinfo.iScores = msg.eMoney;
                //这里是个空的事件管理处理机，用于外部使用者注册消息处理
                CallRefreshMoneyBack();
            }
        }
        else if (item.idSub == WpMsgs.WP_MSG_ID_ACTIVITY_RESP && ((WPServer_Activity_Resp)item.msg).IsEnd)
        {
            // Only responses marked IsEnd open reward panels; either way the message continues to
            // m_Handler.
            ShowSpecialTimePanel((WPServer_Activity_Resp)item.msg);
        }

        // Returns true whenever a handler is registered, even if it threw; the exception is only
        // logged, so one failing handler does not stop dispatch.
        if (null != m_Handler)
        {
            try
            {
                m_Handler(item);
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void Log(string txt)
    {
        FileLog.Log("RewardModule",
            FileLog.Level.I,
            string.Empty,
            txt,
            string.Empty
            );

    }

    private static void CallRefreshMoneyBack()
    {
        // Fires only while the loaded scene is still the one the subscribers registered in; after
        // a scene change, nothing is called until a new subscription resets the list.
        if (null != s_RefreshMoneyCallBack && Application.loadedLevelName.Equals(RewardsModule.LastCallSceneName))
        {
            s_RefreshMoneyCallBack();
        }
    }

    /// <summary>
    /// Removing before adding keeps a handler from being registered twice, so each message reaches
    /// it once.
    /// </summary>
    public void RegisterMsgHandler(UiMsgHandler handler)
    {
        if (null == m_Handler)
        {
            m_Handler = handler;
        }
        else
        {
            if (null != m_Handler)
            {
                m_Handler -= handler;
            }
            m_Handler += handler;
        }
    }
    public void UnRegisterMsgHandler(UiMsgHandler handler)
    {
        if (null != m_Handler)
        {
            m_Handler -= handler;
        }
    }

    public void SendMsg(object msg)
    {
        HallModule.Singleton.SendMsg(msg, 100);
    }

    public void ShowTopPopText(string txt)
    {
        PopMessageUtil.showPopMessage(txt, 1);
        DebugManager.LogError("ShowTopPopText: {0}", txt);
    }

    /// <summary>
    /// Adds priseNum to the balance matching prizeType: Jin goes to Golden, Coin to the three coin
    /// fields kept in parallel, and Score to iScores; any other type is only logged. Money
    /// listeners are notified in every case, including the unhandled one.
    /// </summary>
    public static void RefreshUserMoney(int priseNum, int prizeType)
    {
        if (prizeType == (int)PRISE_ITEM.Jin)
        {
            GlobalData.CurrentUser.Golden += priseNum;
            Log("-------RewardsModule.cs-----RefreshUserMoney---Golden=" + GlobalData.CurrentUser.Golden + "---priseNum=" + priseNum);
        }
        else if (prizeType == (int)PRISE_ITEM.Coin)
        {
            GlobalData.CurrentUser.Coin += priseNum;
            SelfUserInfo.Coin += priseNum;
            HallLogic.m_selfinfo.iMoney += priseNum;
            Log("-------RewardsModule.cs-----RefreshUserMoney---Coin=" + GlobalData.CurrentUser.Coin + "---priseNum=" + priseNum);
        }
        else if (prizeType == (int)PRISE_ITEM.Score)
        {
            HallLogic.m_selfinfo.iScores += priseNum;
            Log("-------RewardsModule.cs-----RefreshUserMoney---Score=" + HallLogic.m_selfinfo.iScores + "---priseNum=" + priseNum);
        }
        else
        {
            Log("------RewardsModule.cs----RefreshUserMoney----not handle this prize type---" + prizeType + "--" + (PRISE_ITEM)prizeType);
            Debug.LogError("------RewardsModule.cs----RefreshUserMoney----not handle this prize type---" + prizeType + "--" + (PRISE_ITEM)prizeType);
        }
        CallRefreshMoneyBack();
    }

    /// <summary>
    /// Shows and clears the cached recovery message. It does nothing when none is waiting, so
    /// Start, Update and HandleMsgs can all call it.
    /// </summary>
    protected void HandleCachedRecoveryMsg()
    {
        if (null == s_RecoveryMsg)
        {
            return;
        }
        HandleRecoveryMsg((WPServer_RecoverCury)s_RecoveryMsg.msg);
        s_RecoveryMsg = null;
    }
    protected void HandleRecoveryMsg(WPServer_RecoverCury msg)
    {
        Log("------HandleRecoveryMsg------msg.iValvecrny=" + msg.iValvecrny + "---msg.iPriseNum=" + msg.iPriseNum);
        string txt = GetLanguageText("rewards_recovercury");
        // The language text carries the literal placeholders valvecrny and prizenum, which are
        // replaced by the message's values.
        txt = txt.Replace("valvecrny", msg.iValvecrny.ToString()).Replace("prizenum", msg.iPriseNum.ToString());

        PopMessageUtil.showPopMessage(txt, 1);
    }

    private void OnDestroy()
    {
        if (CommModule.Singleton != null)
        {
            // Unregisters so a destroyed module receives no further messages.
            CommModule.Singleton.UnRegUiMsgHandler(HandleMsgs);
        }
    }

    public static String GetLanguageText(String key)
    {
        return TextManager.GetLanguageText(TEXT_PATH, key);
    }

    /// <summary>
    /// 特定时段奖励: 有未领的就弹出领取面板, 领取时向服务器领奖, 金币由服务器更新
    /// </summary>
    void ShowSpecialTimePanel(WPServer_Activity_Resp resp)
    {
        foreach (SpecialTimeAwardRespUnit unit in resp.Items)
        {
            // One panel per unit; if SetData rejects a unit (no prize entries, or already
            // accepted), its panel is destroyed at once.
            RewardsPopPanelBase panel = RewardsSpecialTimePanel.ShowPanel(gameObject);
            if (!panel.SetData(unit))
            {
                Destroy(panel.gameObject);
                continue;
            }
            // The lambda reads the panel's fields when the draw button fires, so it sends the
            // category, type and amount that SetData stored.
            panel.DoDrawPrize = () => HallModule.Singleton.SendFetchPrise(LoginUserId, 0, (PRISE_CATEGORY)panel.PrizeCategory, (PRISE_ITEM)panel.PrizeType, panel.PrizeNum);
        }
    }

    public static void AppendLoginRewards()
    {
        DayDoPanel.Show(true);
    }
}
