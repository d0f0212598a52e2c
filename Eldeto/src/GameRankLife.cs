/*
 * Shows the player's own rank and life value in a hint box, but only during a match; the rank part
 * is left out when the rank is zero or below.
 */
using Eldeto.Game.PublicModule.Match;

/// <summary>
/// 比赛中显示自己的名次和生命值
/// </summary>
public static class GameRankLife
{
    public static void Show()
    {
        if (!MatchData.IsMatchGaming)
            return;
        string rank = MatchData.Rank > 0 ? string.Format("第 {0}/{1} 名  ", MatchData.Rank, MatchData.RankTotal) : "";
        HintBox.Show(string.Format("{0}生命值 [ffff00]{1}", rank, MatchData.SelfLife), 3, false);
    }
}
