namespace Eldeto.Common
{
    /// <summary>
    /// 公告展现形式
    /// </summary>
    public enum EM_SHOW_TYPE : byte
    {
    }
}
