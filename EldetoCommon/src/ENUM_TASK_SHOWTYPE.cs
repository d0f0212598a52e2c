namespace Eldeto.Common
{
    /// <summary>
    /// 任务展现形式
    /// </summary>
    public enum ENUM_TASK_SHOWTYPE : byte
    {
    }
}
