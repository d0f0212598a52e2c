namespace Eldeto.Upgrade {
    // 游戏状态(4字节), 依次推进: 设置规则 < 上一轮 < 发牌 <= 叫主 < 埋底 < 打牌 < 一轮结算 < 结束
    public enum emGameStateUG {
        /// <summary>
        /// Numbers rise as the game progresses, so states can be compared with &lt; and &gt;.
        /// </summary>
        gsSetRule = 0,          // 设置规则, 等待准备
        gsPreviousRound = 1,    // 上一局
        gsDealCard = 2,         // 发牌
        gsCallChief = 3,        // 叫主
        gsFillUpCard = 4,       // 庄家埋底
        gsPlayCard = 5,         // 打牌
        gsRoundClearing = 6,    // 一局结算
        gsEnd = 7,              // 结束
    }
}
