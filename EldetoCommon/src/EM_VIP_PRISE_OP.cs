namespace Eldeto.Common
{
    /// <summary>
    /// VIP奖励操作
    /// </summary>
    public enum EM_VIP_PRISE_OP
    {
    }
}
