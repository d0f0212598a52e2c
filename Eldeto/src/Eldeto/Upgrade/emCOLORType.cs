namespace Eldeto.Upgrade {
    // 花色索引(4字节), 与 Card.Type 一致: 0黑桃 1红桃 2方块 3梅花, 王为 4
    public enum emCOLORType {
        clSpade = 0,
        clHeart = 1,
        clDiamond = 2,
        clClub = 3,
        clSum = 4,          // 花色数
        /// <summary>
        /// clSum and clInvalid share 4, one past the last suit index.
        /// </summary>
        clInvalid = 4,      // 无花色(大小王)
    }
}
