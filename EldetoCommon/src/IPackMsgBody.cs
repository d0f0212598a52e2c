namespace Eldeto.Common
{
    /// <summary>
    /// 打包消息体, 同时给出消息号和长度
    /// </summary>
    public interface IPackMsgBody
    {
        byte[] Pack(out Pub.CMsgIds ids, out int size);
    }
}
