namespace Eldeto.Common
{
    /// <summary>
    /// 查询密码是否改过任务的变量: 只用来区分任务
    /// </summary>
    public struct VarPhoneReg2
    {
    }
}
