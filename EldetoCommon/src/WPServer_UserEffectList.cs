/*
 * Decodes one packet of a user's effect list through HeadBodyTail<UserEffectUnit>. The owner ID
 * and server time are read before the flag, the count and the 1024-byte buffer.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 玩家的道具效果列表(WPServer_UserEffectList_Req 的回应, 效果变化时也推送) WP_MSG_ID_USER_EFFECT_LIST
    /// </summary>
    [Serializable]
    public class WPServer_UserEffectList : HeadBodyTail<UserEffectUnit>
    {
        public const int _SIZE = 4 + 4 + 1 + 1 + 1024; // 1034

        public uint dwUserID;       // 效果所属的用户
        public uint tmServer;       // 服务器当前时间(秒)

        protected override void unpackMsgBody()
        {
            unpackField(out dwUserID);
            unpackField(out tmServer);
            // Flag comes before count here, the reverse of WPServer_ShopConfigInfo.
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
