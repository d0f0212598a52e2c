namespace Eldeto.Common
{
    /// <summary>
    /// 大厅接口返回码
    /// </summary>
    public enum WPApiError
    {
        /// <summary>
        /// Zero means success. WPServer_ChangeLogo_Resp.Success compares its raw int result with
        /// this value.
        /// </summary>
        enResult_OK = 0,
    }
}
