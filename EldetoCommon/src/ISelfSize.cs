namespace Eldeto.Common
{
    /// <summary>
    /// 变长元素: 拆包后给出自己占用的字节数
    /// </summary>
    public interface ISelfSize
    {
        int GetSize();
    }
}
