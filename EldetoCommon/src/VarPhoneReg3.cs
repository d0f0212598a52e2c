namespace Eldeto.Common
{
    /// <summary>
    /// 手机注册任务(连接代理)的变量: 只用来区分任务
    /// </summary>
    public struct VarPhoneReg3
    {
    }
}
