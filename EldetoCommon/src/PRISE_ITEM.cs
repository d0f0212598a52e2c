/*
 * Item kinds start at 1, so default(PRISE_ITEM), which is 0, matches no named value.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 奖品类型
    /// </summary>
    public enum PRISE_ITEM
    {
        Jin = 1,
        Coin = 2,
        Score = 3,
    }
}
