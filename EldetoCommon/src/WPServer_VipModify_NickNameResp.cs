using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP修改昵称返回 WP_MSG_ID_VIP_MODIFY_NICKNAME_RESP, 字段同 WPServer_Modify_Info_Res: iRes 0 成功, 否则 FailInfo 为失败原因
    /// </summary>
    [Serializable]
    public class WPServer_VipModify_NickNameResp : WPServer_Modify_Info_Res
    {
    }
}
