/*
 * Links match features to this game's screens. It starts the match module at login and adds a
 * match entry to the hall header when race servers exist. During a match it hides the change-table
 * button and shows the match base score in a hint.
 */
using UnityEngine;
using Eldeto.Common;

namespace Eldeto.Game.PublicModule.Match
{
    /// <summary>
    /// 比赛与本游戏界面的衔接
    /// </summary>
    public static class MatchAdapt
    {
        public static void InitMatchWhenLogin()
        {
            MatchModule.Init();
        }

        /// <summary>
        /// 有比赛房间时在大厅顶栏加比赛入口(预设 Prefabs/Match/match_entry)
        /// </summary>
        public static void AddUiToHall()
        {
            // With no race servers, no entry is added.
            if (HallLogic.raceserverlist.Count == 0)
                return;
            GameObject header = GameObject.Find("header");
            GameObject entry = Object.Instantiate(Util.loadPrefab("Prefabs/Match/match_entry")) as GameObject;
            entry.transform.parent = header.transform;
            entry.transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// 比赛中换桌按钮没用
        /// </summary>
        public static void HideMatchNoUseBtns()
        {
            GameObject change = GameObject.Find("changeButton");
            if (change != null)
                change.SetActive(false);
        }

        public static void ShowBaseScore(uint baseScore)
        {
            // [ffff00] is an NGUI color tag that turns the score yellow.
            HintBox.Show(string.Format("比赛底分 [ffff00]{0}", baseScore), 3, false);
        }
    }
}
