using Eldeto.Common;

/// <summary>
/// 道具请求
/// </summary>
public static class PropsMsgSend
{
    // 使用背包中的道具, 回应为 WPServer_UseItemResp
    public static void SEND_MSG_USE_ITEM_REQ(int itemId, int param1, int param2)
    {
        // param1 and param2 pass through unchanged. PropsUI always sends 0, 0.
        CommModule.SendUsePropItemReq((ENUM_PROPS_ID)itemId, param1, param2);
    }
}
