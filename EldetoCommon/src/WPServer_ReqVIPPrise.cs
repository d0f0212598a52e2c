/*
 * Builds the VIP gift request from four values set in the constructor and packs them in
 * declaration order; there is no unpack step.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 请求vip礼金礼包及充值信息 WP_MSG_ID_REQ_VIP_PRISE
    /// </summary>
    [Serializable]
    public class WPServer_ReqVIPPrise : BasePacker
    {
        /// <summary>
        /// Counts eOp as 4 bytes, then the 2-byte game ID and two 4-byte ints.
        /// </summary>
        public const int _SIZE = 4 + 2 + 4 + 4; // 14

        public EM_VIP_PRISE_OP eOp;     // 操作
        public ushort wGameID;          // 游戏ID
        public int iUserID;             // 用户ID
        public int iUserData;           // 用户自定义

        public WPServer_ReqVIPPrise(EM_VIP_PRISE_OP op, ushort gameId, int userId, int userData)
        {
            eOp = op;
            wGameID = gameId;
            iUserID = userId;
            iUserData = userData;
        }

        protected override void packMsgBody()
        {
            // The order of these calls sets the byte layout; _SIZE assumes op, game ID, user ID,
            // then user data.
            packField(eOp);
            packField(wGameID);
            packField(iUserID);
            packField(iUserData);
        }

        public override string ToString()
        {
            return string.Format("{0}: op={1}, gameId={2}, userId={3}, userData={4}",
                base.ToString(), eOp, wGameID, iUserID, iUserData);
        }
    }
}
