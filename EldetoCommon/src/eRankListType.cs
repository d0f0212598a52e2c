namespace Eldeto.Common
{
    /// <summary>
    /// 排行榜类型
    /// </summary>
    public enum eRankListType : byte
    {
    }
}
