namespace Eldeto.Common
{
    /// <summary>
    /// 场次: 初级, 中级, 高级 (HallLogic.LevelServerList的下标)
    /// </summary>
    public enum FIELD_TYPE
    {
        PRIMARY = 0,
        MIDDLE = 1,
        SENIOR = 2,
        /// <summary>
        /// COUNT is the number of levels, not a level. Use it to size arrays and to bound loops
        /// over the members above.
        /// </summary>
        COUNT = 3,
    }
}
