/// <summary>
/// 可存入 DataCache 的数据: 自己转成字节, 自己从字节还原
/// </summary>
public abstract class DataCacheSerialize
{
    /// <summary>
    /// SetBytes must be able to restore these bytes.
    /// </summary>
    public abstract byte[] GetBytes();

    /// <summary>
    /// 从字节还原, 失败返回 false
    /// </summary>
    public abstract bool SetBytes(byte[] bytes);
}
