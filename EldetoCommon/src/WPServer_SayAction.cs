/*
 * Builds a player action request from four values set in the constructor and packs them in
 * declaration order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 玩家动作请求 WP_MSG_ID_SAY_ACTION
    /// </summary>
    [Serializable]
    public class WPServer_SayAction : BasePacker
    {
        /// <summary>
        /// Counts the action enum as 4 bytes, alongside the two user IDs and the parameter.
        /// </summary>
        public const int _SIZE = 16; // = sizeof(int)*4

        public uint dwUserID;       // 发起者
        public uint dwTargetID;     // 目标
        public ENUM_ACTION eAction; // 动作
        public int iParam;          // 参数

        public WPServer_SayAction(uint who, uint target, ENUM_ACTION action, int param)
        {
            dwUserID = who;
            dwTargetID = target;
            eAction = action;
            iParam = param;
        }

        protected override void packMsgBody()
        {
            // The sender's ID is written before the target's; swapping these two calls swaps who
            // acts on whom.
            packField(dwUserID);
            packField(dwTargetID);
            packField(eAction);
            packField(iParam);
        }

        public override string ToString()
        {
            return string.Format("{0}: who={1}, target={2}, action={3}, param={4}",
                base.ToString(), dwUserID, dwTargetID, eAction, iParam);
        }
    }
}
