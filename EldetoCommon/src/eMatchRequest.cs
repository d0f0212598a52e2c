namespace Eldeto.Common
{
    /// <summary>
    /// 比赛请求类型 0: 匹配, 1: 报名, 2: 查询
    /// </summary>
    public enum eMatchRequest : byte
    {
    }
}
