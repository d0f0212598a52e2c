using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 快速注册返回, 字段同 WPServer_Modify_Info_Res: iRes 0 成功, 否则 FailInfo 为失败原因
    /// </summary>
    [Serializable]
    public class WRServer_RegisterQuickly_Res : WPServer_Modify_Info_Res
    {
    }
}
