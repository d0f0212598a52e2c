/// <summary>
/// 聊天气泡的方位, 与 Oritation 同值: 1 下, 2 右, 3 上, 4 左
/// </summary>
public enum DirLTRB
{
    /// <summary>
    /// Values start at 1 and must stay equal to Oritation's.
    /// </summary>
    BOTTOM = 1,
    RIGHT = 2,
    TOP = 3,
    LEFT = 4
}
