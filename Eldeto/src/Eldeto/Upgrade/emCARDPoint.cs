namespace Eldeto.Upgrade {
    // 点数索引(4字节): 2..K 为 0..11, A 为 12, 小王 13, 大王 14 (中间的点数按序)
    public enum emCARDPoint {
        cp2 = 0,
        cp5 = 3,
        cp6 = 4,
        cp9 = 7,
        cp10 = 8,
        cp13 = 11,      // K
        /// <summary>
        /// The jokers come after A (12), so point values run up to 14.
        /// </summary>
        cpJa = 13,      // 小王
        cpJb = 14,      // 大王
    }
}
