namespace Eldeto.Common
{
    /// <summary>
    /// 公告发送源
    /// </summary>
    public enum EM_SOURCE_TYPE : byte
    {
    }
}
