/*
 * Gives shared hall, login, task, reward and match code one place to reach game-specific behavior.
 * The static Instance() hands back whatever GameConfig.Instance() returns, so callers only ever
 * hold the base type. Most members are abstract. RegisterMsg and ShowPropShop default to doing
 * nothing. HandleCutUserReturn by default logs the message, flags a disconnect return and loads
 * the gaming scene.
 */
using System;
using UnityEngine;
using Eldeto.Common;

/// <summary>
/// 各个游戏的配置基类; Instance() 给出本游戏的 GameConfig
/// </summary>
public abstract class BaseConfig : UnityEngine.Object
{
    /// <summary>
    /// Holds no state of its own; every call goes straight to GameConfig.Instance().
    /// </summary>
    public static BaseConfig Instance()
    {
        return GameConfig.Instance();
    }

    public abstract ushort GetGameID();
    public abstract string[] GetIpPort();
    public abstract string GetHelpContent(GameObject parent);
    public abstract void OnStartLogoScene(GameObject parent);
    public abstract int GetLoginAniSpeed();
    public abstract void InitWhenLogin(CommModule common);
    public abstract void EnterShop();
    public abstract void EnterAwardRoom();
    public abstract int GetMoney();
    public abstract void SetMoney(int money);
    public abstract GameObject InitHallTop();
    public abstract GameObject InitHallRoomList();
    public abstract GameObject InitHallUserGuide(string msg);
    public abstract void ShowConsummateAward();
    public abstract bool ClickRoom(ClickRoom c);
    public abstract bool ShowHonor();
    public abstract int GetCommonInfoResMoney(WPServer_CommonInfo_Res msg);
    public abstract void taskShowTask();
    public abstract void taskShowNewTaskHint(GameObject gameObject);
    public abstract void taskSendGetAllTaskDataMsg(int gameIDP, int userIDP);
    public abstract void taskHandleTaskMsgs(MsgItem item);
    public abstract void taskLoginTask(long userIDP, int version = 2);
    public abstract string getMoenyLevel(long money);
    public abstract void RewardsAddLoginUiToHall();
    public abstract void RewardsAddMoneyCallBack(Action callBack);
    public abstract void HallStart();
    public abstract void LoginSuccess(uint uid);
    public abstract int GetStartTipNum();
    public abstract bool IsMatchGaming { get; }
    public abstract void MatchInitWhenLogin();
    public abstract void MatchClearAfterGame();
    public abstract void MatchUpdateMoneyByRankResp(MatchRank_Unit[] rankList);

    // 大厅的消息按钮; 本游戏没有要登记的
    public virtual void RegisterMsg(GameObject btnMsg)
    {
    }

    // 大厅的道具商店入口; 本游戏没有
    public virtual void ShowPropShop(GameObject parent)
    {
    }

    /// <summary>
    /// 断线前还在房间里: 回到游戏
    /// </summary>
    public virtual void HandleCutUserReturn(WP_WPServe_CutUser_Return msg)
    {
        DebugManager.Log("HandleCutUserReturn {0}", msg);
        // The flag is set before the scene load is requested, so it is already true by the time
        // the gaming scene starts.
        Global.bIsBreakReturn = true;
        SceneManager.LoadAppScenes("gaming");
    }
}
