using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 注册服务器取回密码返回, 字段同 WPServer_GetCheckCode_Res
    /// </summary>
    [Serializable]
    public class WRServer_NewPassWord_Common_Res : WPServer_GetCheckCode_Res
    {
    }
}
