namespace Eldeto.Upgrade {
    // 叫主类型(4字节): cf1..cf4 单张, cf5..cf8 一对, 花色次序同 emCOLORType; cf9 小王对, cf10 大王对
    public enum emCHIEFType {
        cfUnkown = 0,
        /// <summary>
        /// Pairs use the same suit order as singles, so pair = single + 4. For example, spade
        /// single 1 becomes spade pair 5.
        /// </summary>
        cf1 = 1,
        cfSpadeSingle = cf1,
        cfHeartSingle = 2,
        cfDiamondSingle = 3,
        cf4 = 4,
        cfClubSingle = cf4,
        cf5 = 5,
        cfSpadePair = cf5,
        cfHeartPair = 6,
        cfDiamondPair = 7,
        cfClubPair = 8,
        cf9 = 9,
        cfJaPair = cf9,
        cf10 = 10,
        cfJbPair = cf10,
    }
}
