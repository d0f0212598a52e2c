/*
 * Phone-binding operation kinds as single bits, so several can be OR-combined into one byte.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 手机绑定操作类型, 可组合
    /// </summary>
    public enum EM_BIND_TYPE : byte
    {
        EBT_NULL = 0,
        EBT_NEW = 0x01,
        EBT_SIM = 0x02,
        EBT_BIND = 0x04,
        EBT_VERIFY = 0x08,
        EBT_OPEARATION = 0x10,
    }
}
