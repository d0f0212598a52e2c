namespace Eldeto.Common
{
    /// <summary>
    /// 注册任务的变量: 只用来区分任务
    /// </summary>
    public struct VarReg
    {
    }
}
