namespace Eldeto.Common
{
    /// <summary>
    /// 手机注册取验证码任务的变量: 只用来区分任务
    /// </summary>
    public struct VarPhoneReg0
    {
    }
}
