namespace Eldeto.Common
{
    /// <summary>
    /// 换桌任务的变量: 只用来区分任务
    /// </summary>
    public struct VarChangeTable
    {
    }
}
