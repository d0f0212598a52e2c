/// <summary>
/// 大厅返回码
/// </summary>
public class CommD
{
    public enum HALL_ERROR
    {
        /// <summary>
        /// Zero means success; no other codes are listed here.
        /// </summary>
        HALL_ERR_SUCC = 0,
    }
}
