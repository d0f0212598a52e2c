namespace Eldeto.Common
{
    /// <summary>
    /// 第三方登录类型
    /// </summary>
    public enum emLoginType3rd : byte
    {
        /// <summary>
        /// Starts at 1, so a zero byte matches no named login type.
        /// </summary>
        com_ydt_yd = 1,
    }
}
