/// <summary>
/// 玩家背包中的一种道具
/// </summary>
public class ItemData
{
    public int iItemID;     // 道具ID
    public int iItemNum;    // 数量
    public int iSta;        // 0: 按数量使用; 否则为限时道具
    /// <summary>
    /// Meaningful only when iSta is non-zero. Compare it against server time.
    /// </summary>
    public int iExpireTime; // 限时道具的到期时间(服务器时间, 秒)
}
