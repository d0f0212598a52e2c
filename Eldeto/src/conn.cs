/// <summary>
/// 渠道信息
/// </summary>
public static class conn
{
    // 推广渠道号
    public static string TGID = "";
    /// <summary>
    /// Reads GlobalData.GAME_ID on every access rather than keeping a copy.
    /// </summary>
    public static ushort GAME_ID { get { return GlobalData.GAME_ID; } }
}
