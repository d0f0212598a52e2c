namespace ObnoRio
{
    /// <summary>
    /// 主消息号
    /// </summary>
    public enum Main : byte
    {
        /// <summary>
        /// Same value as MdmType.MDM_ID_WP_LIBO_WPSERVER; both come from WPS_SERVER_MSG.
        /// </summary>
        Login = Eldeto.Common.WpMsgs.WPS_SERVER_MSG,
    }
}
