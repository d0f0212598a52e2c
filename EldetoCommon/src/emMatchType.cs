namespace Eldeto.Common
{
    /// <summary>
    /// 比赛类型
    /// </summary>
    public enum emMatchType : byte
    {
    }
}
