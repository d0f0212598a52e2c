namespace Eldeto.Common
{
    /// <summary>
    /// 任务区域类型
    /// </summary>
    public enum EM_TASK_AREATYPE
    {
    }
}
