/*
 * Supplies the game-specific answers behind the BaseConfig hooks. These are fixed values such as
 * the game id, server endpoints and tip count, prefab instances for the hall, and pass-through
 * calls into the shop, award room, task, rewards, props and match modules. Money reads and writes
 * go to the score field of HallLogic.m_selfinfo, so every caller of GetMoney and SetMoney shares
 * one value. The login hooks reset Playing.AlwaysNotReady, initialise props and register the
 * common module's unknown-message handler.
 */
using PB.Cache;
using UnityEngine;
using Eldeto.Common;
using Eldeto.Game.PublicModule.Match;
using Eldeto.Game.PublicModule.AwardRoom;

public class GameConfig : BaseConfig
{
    protected static BaseConfig instance;
    /// <summary>
    /// Creates the GameConfig on the first call and returns that same object, typed as BaseConfig,
    /// on every later call.
    /// </summary>
    public static BaseConfig Instance()
    {
        if (instance == null)
        {
            instance = new GameConfig();
        }
        return instance;
    }
    public override ushort GetGameID()
    {
        return 218;
    }

    public override string[] GetIpPort()
    {
        return new string[] { "game.example", "5190", "game.example", "5050" };
    }
    public override string GetHelpContent(GameObject parent)
    {
        return TextManager.LoadText("Text/help", "helpContent");
    }

    public override void OnStartLogoScene(GameObject parent)
    {
    }

    public override int GetLoginAniSpeed()
    {
        return 4;
    }

    public override void InitWhenLogin(CommModule common)
    {
        Playing.AlwaysNotReady = false;
        Props.init();
        GameModule.Singleton.RegisterMsgHandler(null, common.HandleUnknownMessages, true);
    }

    public override void EnterShop()
    {
        UIShop.Show(0);
    }
    public override void EnterAwardRoom()
    {
        AwardRoom.Show();
    }
    public override int GetMoney()
    {
        return HallLogic.m_selfinfo.iScores;
    }
    public override void SetMoney(int money)
    {
        HallLogic.m_selfinfo.iScores = money;
    }
    public override GameObject InitHallTop()
    {
        MatchAdapt.AddUiToHall();
        // Match UI is attached to the hall through MatchAdapt; the returned object is a fresh,
        // empty GameObject.
        return new GameObject();	
    }
    public override GameObject InitHallRoomList()
    {
        return Instantiate(Resources.Load("Prefabs/room_list")) as GameObject;
    }

    public override GameObject InitHallUserGuide(string msg)
    {
        GameObject gm = Instantiate(Resources.Load("Prefabs/guideUser")) as GameObject;
        // A null or empty msg keeps whatever text the prefab's first UILabel already has.
        if (!string.IsNullOrEmpty(msg))
        {
            gm.GetComponentInChildren<UILabel>().text = msg;
        }
        return gm;
    }

    public override void ShowConsummateAward()
    {
    }

    public override bool ClickRoom(ClickRoom c)
    {
        return false;
    }

    /// <summary>
    /// 是否需要显示游戏中才有的称号
    /// </summary>
    /// <returns></returns>
    public override bool ShowHonor()
    {
        return true;
    }

    public override int GetCommonInfoResMoney(WPServer_CommonInfo_Res msg)
    {
        return msg.iScore;
    }
    public override void taskShowTask()
    {
        TaskUtil.ShowTask();
    }
    public override void taskShowNewTaskHint(GameObject gameObject)
    {
        TaskUtil.ShowNewTaskHint(gameObject);
    }
    public override void taskSendGetAllTaskDataMsg(int gameIDP, int userIDP)
    {
        TaskUtil.sendGetAllTaskDataMsg(gameIDP, userIDP);
    }
    public override void taskHandleTaskMsgs(MsgItem item)
    {
        TaskUtil.HandleTaskMsgs(item);
    }
    public override void taskLoginTask(long userIDP, int version = 2)
    {
        TaskUtil.loginTask(userIDP, 3);
    }

    /// <summary>
    /// Returns the label of the first bracket whose bound the amount is below: under -100 gives
    /// "-100", -100 to -1 gives "0", 0 to 99 gives "100", 100 to 499 gives "500", 500 to 999 gives
    /// "1,000", and 1000 or more gives "no_limit". For example, 250 fails the first three checks
    /// and returns "500".
    /// </summary>
    public override string getMoenyLevel(long money)
    {
        if (money < -100)
        {
            return "-100";
        }
        if (money < 0)
        {
            return "0";
        }
        else if (money < 100)
        {
            return "100";
        }
        else if (money < 500)
        {
            return "500";
        }
        else if (money < 1000)
        {
            return "1,000";
        }

        return "no_limit";
    }
    public override void RewardsAddLoginUiToHall()
    {
        RewardsModule.AppendLoginRewards();
    }

    public override void RewardsAddMoneyCallBack(System.Action callBack)
    {
        // Adds to the event rather than replacing it, so each call stacks one more callback.
        RewardsModule.RefreshMoneyCallBack += callBack;
    }

    public override void HallStart()
    {
        GameObject gm = GameObject.Find("AwardHint");
        AwardRoom.SetAwardNum(gm);
    }


    public override void LoginSuccess(uint uid)
    {
        Props.setData(uid);
    }

    public override int GetStartTipNum()
    {
        return 16;
    }
    
    public override bool IsMatchGaming
    {
        get { return MatchData.IsMatchGaming; }
    }

    public override void MatchInitWhenLogin()
    {
        MatchAdapt.InitMatchWhenLogin();
    }
    
    public override void MatchClearAfterGame()
    {
        Playing.AlwaysNotReady =false;
    }

    /// <summary>
    /// Copies each seated user's match points into both Score and Money, but only while the gaming
    /// scene is loaded and both collections hold entries.
    /// </summary>
    public override void MatchUpdateMoneyByRankResp(MatchRank_Unit[] rankList)
    {
        var users = Playing.users;
        if (users == null || rankList == null)
        {
            return;
        }
        if (users.Count == 0 || rankList.Length == 0)
        {
            return;
        }
        if (!Application.loadedLevelName.Equals("gaming"))
        {
            return;
        }
        foreach (var user in users.Values)
        {
            // Linear search: the first rank entry with the same user id wins, and users with no
            // entry keep their current values.
            for (int i = 0; i < rankList.Length; i++)
		    {
                if (user.userId == rankList[i].dwUserID)
                {
                    user.Score = rankList[i].matchPoint;
                    user.Money = rankList[i].matchPoint;
                    break;
                }
		    }
        }
    }
}
