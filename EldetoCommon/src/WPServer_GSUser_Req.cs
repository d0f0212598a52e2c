/*
 * Builds the request for online user counts of each game server: a user ID, a game ID and a value
 * chosen by the caller, packed as three 4-byte ints.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 请求各游戏服务器的在线人数 WP_MSG_ID_GS_USERS_REQ
    /// </summary>
    [Serializable]
    public class WPServer_GSUser_Req : BasePacker
    {
        public const int _SIZE = 12;  // = sizeof(int)*3

        public uint dwUserID;    // 用户ID
        public int iGameID;      // 游戏ID
        public int iUserData;    // 用户自定义

        /// <summary>
        /// userData defaults to 0 when the caller does not need it.
        /// </summary>
        public WPServer_GSUser_Req(uint userId, int gameId, int userData = 0)
        {
            dwUserID = userId;
            iGameID = gameId;
            iUserData = userData;
        }

        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(iGameID);
            packField(iUserData);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, gameId={2}, userData={3}", base.ToString(), dwUserID, iGameID, iUserData);
        }
    }
}
