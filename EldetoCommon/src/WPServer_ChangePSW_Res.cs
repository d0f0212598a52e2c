using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 修改密码返回 WP_MSG_ID_CHANGEPSW_RES, 字段同 WPServer_Modify_Info_Res: iRes 0 成功, 否则 FailInfo 为失败原因
    /// </summary>
    [Serializable]
    public class WPServer_ChangePSW_Res : WPServer_Modify_Info_Res
    {
    }
}
