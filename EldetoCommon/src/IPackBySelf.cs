namespace Eldeto.Common
{
    /// <summary>
    /// 自己打包整条消息(含消息头)到buffer, 返回长度
    /// </summary>
    public interface IPackBySelf
    {
        int PackMe(byte[] buffer);
    }
}
