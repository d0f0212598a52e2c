namespace Eldeto.Common
{
    /// <summary>
    /// 游戏物品类型
    /// </summary>
    public enum eGameUnitType : byte
    {
    }
}
