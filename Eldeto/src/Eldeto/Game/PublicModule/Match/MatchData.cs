/*
 * Holds the player's match standing in shared static fields, which MatchModule writes and Clear
 * resets. IsMatchGaming is computed on each read rather than stored. It is true only when the
 * current game server id is nonzero and equals the server_id of some room in
 * HallLogic.raceserverlist.
 */
using System.Collections;
using Eldeto.Common;

namespace Eldeto.Game.PublicModule.Match
{
    /// <summary>
    /// 比赛的状态: 当前所在的游戏服务器是比赛房间时即在比赛中
    /// </summary>
    public static class MatchData
    {
        public static int SelfLife;     // 自己的生命值(比赛分)
        public static uint Rank;        // 自己的名次
        public static uint RankTotal;   // 参赛人数

        public static bool IsMatchGaming
        {
            get
            {
                uint id = CommModule.GameSvrId;
                if (id == 0)
                    return false;
                // Iterates a shallow Clone of the list, so changes to the original during the loop
                // cannot break the enumeration.
                foreach (ServerRoom room in (ArrayList)HallLogic.raceserverlist.Clone())
                {
                    if ((uint)room.server_id == id)
                        return true;
                }
                return false;
            }
        }

        public static void Clear()
        {
            SelfLife = 0;
            Rank = 0;
            RankTotal = 0;
        }
    }
}
