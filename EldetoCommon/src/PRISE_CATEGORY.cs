namespace Eldeto.Common
{
    /// <summary>
    /// 奖品类别
    /// </summary>
    public enum PRISE_CATEGORY
    {
    }
}
