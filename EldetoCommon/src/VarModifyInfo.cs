namespace Eldeto.Common
{
    /// <summary>
    /// 修改资料任务的变量: 只用来区分任务
    /// </summary>
    public struct VarModifyInfo
    {
    }
}
