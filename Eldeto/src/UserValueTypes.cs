/// <summary>
/// 大厅需要向服务器刷新的玩家数值, 每一位对应一种请求(见 RoomChoose.RefreshUserValues)
/// </summary>
[System.Flags]
public enum UserValueTypes
{
    /// <summary>
    /// Powers of two so values combine as flags; ALL is 15.
    /// </summary>
    NULL = 0,
    COMMON_INFO = 1,    // 通用信息(金币/积分)
    USER_INFO = 2,      // 玩家资料(金券等)
    HONOR = 4,          // 荣誉
    GOLD_INGOT = 8,     // 元宝(宝石)
    ALL = COMMON_INFO | USER_INFO | HONOR | GOLD_INGOT,

    // 商店购买后按货币说的名字, 对应上面的请求
    Gewm = GOLD_INGOT,  // 宝石
    /// <summary>
    /// GoldPoint and Golden both map to the USER_INFO request.
    /// </summary>
    GoldPoint = USER_INFO,
    Golden = USER_INFO,
    Coin = COMMON_INFO,
}
