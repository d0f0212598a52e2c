using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 注册服务器获取验证码返回, 字段同 WPServer_GetCheckCode_Res
    /// </summary>
    [Serializable]
    public class WRServer_CheckCode_Common_Res : WPServer_GetCheckCode_Res
    {
    }
}
