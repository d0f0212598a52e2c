/*
 * Handles match-server messages and keeps MatchData current. Init clears the stored standing and
 * registers HandleMsgs as a static UI handler. Rank updates and reconnect replies update this
 * player's rank and participant count. The final rank list updates this player's score and rank
 * and is also passed in full to the game config. Pushed UI messages are logged and any text they
 * carry is shown as a hint.
 */
using Eldeto.Common;

namespace Eldeto.Game.PublicModule.Match
{
    /// <summary>
    /// 比赛消息: 名次、生命值(比赛分)和比赛提示
    /// </summary>
    public static class MatchModule
    {
        public static void Init()
        {
            MatchData.Clear();
            CommModule.AddStaticUiMsgHandler(HandleMsgs);
        }

        public static void Log(string msg)
        {
            DebugManager.Log("[Match] " + msg);
        }

        /// <summary>
        /// 比赛中不能离开牌桌
        /// </summary>
        public static bool IsCanLeaveGame()
        {
            // Outside a match, leaving is allowed without any message. Inside one, the player sees
            // a hint and false is returned.
            if (!MatchData.IsMatchGaming)
                return true;
            HintBox.Show("比赛进行中，不能离开", 3, false);
            return false;
        }

        private static bool HandleMsgs(MsgItem item)
        {
            // Every path returns true, whether or not the message was used.
            if (item.idMain != WmMsgs.WMATCH_SERVER_MSG)
                return true;
            uint self = HallLogic.m_selfinfo.dwUserID;
            switch (item.idSub)
            {
                case WmMsgs.MATCH_MSG_RANK_UPDATE:
                    {
                        MatchSvr_MatchRankUpdate msg = (MatchSvr_MatchRankUpdate)item.msg;
                        // Updates can name any participant; only those about this player change
                        // the stored rank.
                        if (msg.dwTargetUserID == self)
                        {
                            MatchData.Rank = msg.dwTargetRank;
                            MatchData.RankTotal = msg.rankTotal;
                        }
                        break;
                    }
                case WmMsgs.MATCH_MSG_RANK_RESP:
                    {
                        MatchSvr_MatchRank_Resp msg = (MatchSvr_MatchRank_Resp)item.msg;
                        // Only a message with IsEnd set is processed; earlier ones are ignored.
                        if (!msg.IsEnd)
                            break;
                        foreach (MatchRank_Unit u in msg.Items)
                        {
                            if (u.dwUserID == self)
                            {
                                MatchData.SelfLife = u.matchPoint;
                                MatchData.Rank = u.wRank;
                            }
                        }
                        // The whole list goes to the game config, even when this player is not in
                        // it.
                        BaseConfig.Instance().MatchUpdateMoneyByRankResp(msg.Items.ToArray());
                        break;
                    }
                case WmMsgs.MATCH_MSG_MATCH_CUTRETURN:
                    {
                        MatchSvr_Match_CutReturn msg = (MatchSvr_Match_CutReturn)item.msg;
                        if (msg.userID == self)
                        {
                            MatchData.Rank = msg.rank;
                            MatchData.RankTotal = msg.rankTotal;
                        }
                        break;
                    }
                case WmMsgs.MATCH_MSG_PUSHUIMSG:
                    {
                        MatchSvr_MatchPushUIMsg msg = (MatchSvr_MatchPushUIMsg)item.msg;
                        Log(msg.ToString());
                        // A message with empty StrParam is only logged, not shown.
                        if (!string.IsNullOrEmpty(msg.StrParam))
                            HintBox.Show(msg.StrParam, 3, false);
                        break;
                    }
            }
            return true;
        }
    }
}
