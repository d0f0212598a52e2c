/*
 * Builds the outgoing request for the wheel and daily-login rewards: the constructor fills the
 * user, game and version fields, and packMsgBody writes them in that same order, 4 + 2 + 2 = 8
 * bytes as _SIZE counts, while ToString adds them to the base text for logs.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 转盘与每日登陆奖励请求 WP_MSG_ID_ACTIVITY_REQ
    /// </summary>
    [Serializable]
    public class _WPServer_Activity_Req : BasePacker
    {
        public const int _SIZE = 4 + 2 + 2; // 8

        public int iUserID;         // 用户ID
        public ushort wGameID;      // 游戏ID
        public ushort wVersion;     // 版本号

        public _WPServer_Activity_Req(int userId, ushort gameId, ushort version)
        {
            iUserID = userId;
            wGameID = gameId;
            wVersion = version;
        }

        protected override void packMsgBody()
        {
            packField(iUserID);
            packField(wGameID);
            packField(wVersion);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, gameId={2}, version={3}", base.ToString(), iUserID, wGameID, wVersion);
        }
    }
}
