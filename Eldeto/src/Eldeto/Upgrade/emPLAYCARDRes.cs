namespace Eldeto.Upgrade {
    // 出牌结果(4字节)
    public enum emPLAYCARDRes {
        prOk = 0,           // 出牌成功
        prWin = 1,          // 出牌成功, 且本圈最大
        /// <summary>
        /// Values 2 and up are rejections. Both 0 and 1 mean the play was accepted.
        /// </summary>
        prNum = 2,          // 张数不对
        prErr = 3,          // 出牌错误
        prDis = 4,          // 有该花色(主)不出
        prBatchLittle = 5,  // 甩牌失败
    }
}
