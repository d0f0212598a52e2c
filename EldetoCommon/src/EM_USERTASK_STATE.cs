namespace Eldeto.Common
{
    /// <summary>
    /// 用户任务状态
    /// </summary>
    public enum EM_USERTASK_STATE
    {
    }
}
