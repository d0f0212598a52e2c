/// <summary>
/// 座位相对自己的方位: 1 自己(下), 2 右, 3 对面(上), 4 左
/// </summary>
public enum Oritation
{
    /// <summary>
    /// These numbers are the keys of Playing.users and the results of getStation. There is no 0.
    /// </summary>
    BOTTOM = 1,
    RIGHT = 2,
    TOP = 3,
    LEFT = 4
}
