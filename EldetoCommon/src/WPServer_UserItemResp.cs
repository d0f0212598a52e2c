/*
 * Decodes one packet of the user's inventory through HeadBodyTail<UserItemUnit>: user ID, server
 * time, flag, count, then the 1024-byte item buffer.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 玩家背包(WPServer_UserItemReq 的回应) WP_MSG_ID_USER_ITEM_RESP
    /// </summary>
    [Serializable]
    public class WPServer_UserItemResp : HeadBodyTail<UserItemUnit>
    {
        public const int _SIZE = 4 + 4 + 1 + 1 + 1024; // 1034

        public uint dwUserID;       // 用户ID
        public uint tmServer;       // 服务器当前时间(秒), 到期时间以此为准

        protected override void unpackMsgBody()
        {
            unpackField(out dwUserID);
            unpackField(out tmServer);
            // Same field order as WPServer_UserEffectList, so both have the same 1034-byte layout.
            unpackField(out flag);
            unpackField(out bNum);
            unpackField(buff);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, tm={2}", base.ToString(), dwUserID, tmServer);
        }
    }
}
