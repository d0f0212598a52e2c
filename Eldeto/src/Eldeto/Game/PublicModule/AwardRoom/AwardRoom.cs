/*
 * Caches the match prize list and drives the hall's pending-prize badge. Show and SetAwardNum use
 * the cached list once it is loaded; until then they call Request, which registers HandleMsg on
 * first use and asks the server. When the reply marked as the end arrives, the list is replaced
 * and marked loaded. The badge count is then refreshed, and a Show that was waiting is replayed.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Eldeto.Common;

namespace Eldeto.Game.PublicModule.AwardRoom
{
    /// <summary>
    /// 领奖室: 比赛赢得的奖品列表, 大厅上显示待领的个数
    /// </summary>
    public static class AwardRoom
    {
        public static List<AwardRoom_Unit2> AwardList = new List<AwardRoom_Unit2>();
        public static bool IsLoadAwardList;

        private static GameObject awardHint;
        private static bool registered;
        private static bool showWhenLoaded;

        /// <summary>
        /// 显示奖品列表
        /// </summary>
        public static void Show()
        {
            // Records whether this call had to defer. The replay from HandleMsg runs with the list
            // loaded, so it sets the flag back to false.
            showWhenLoaded = !IsLoadAwardList;
            if (showWhenLoaded)
            {
                Request();
                return;
            }
            if (AwardList.Count == 0)
            {
                Dialog.ShowOnlyMessage("领奖室里还没有奖品");
                return;
            }
            StringBuilder sb = new StringBuilder();
            foreach (AwardRoom_Unit2 a in AwardList)
                sb.AppendFormat("{0} x{1}  {2}\n", a.Name, a.aNum, a.Desc);
            Dialog.ShowOnlyMessage(sb.ToString().TrimEnd('\n'));
        }

        /// <summary>
        /// 大厅的领奖提示: 显示待领奖品的个数, 没有时隐藏
        /// </summary>
        public static void SetAwardNum(GameObject hint)
        {
            // The badge is kept so a later server reply can update it.
            awardHint = hint;
            if (IsLoadAwardList)
                retSetAwardNum(AwardList.Count);
            else
                Request();
        }

        public static void retSetAwardNum(int num)
        {
            // Nothing can be updated until SetAwardNum has supplied a badge.
            if (awardHint == null)
                return;
            awardHint.SetActive(num > 0);
            UILabel label = awardHint.GetComponentInChildren<UILabel>();
            if (label != null)
                label.text = num.ToString();
        }

        private static void Request()
        {
            if (!registered)
            {
                registered = true;
                CommModule.AddStaticUiMsgHandler(HandleMsg);
            }
            CommModule.ReqAwardRoom(HallLogic.m_selfinfo.dwUserID, GlobalData.GAME_ID, 0);
        }

        private static bool HandleMsg(MsgItem item)
        {
            if (item.idMain != WmMsgs.WMATCH_SERVER_MSG || item.idSub != WmMsgs.MATCH_MSG_AWARDROOM_LIST_RESP2)
                return true;
            MatchSvr_AwardRoom_List_Resp2 resp = (MatchSvr_AwardRoom_List_Resp2)item.msg;
            // Only a reply with IsEnd set is used, and its Items become the whole list.
            if (resp.IsEnd)
            {
                AwardList = new List<AwardRoom_Unit2>(resp.Items);
                IsLoadAwardList = true;
                retSetAwardNum(AwardList.Count);
                if (showWhenLoaded)
                    Show();
            }
            return true;
        }
    }
}
