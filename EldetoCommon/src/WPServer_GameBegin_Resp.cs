/*
 * Reads the service information sent when a game begins: game and room IDs as ushorts, server and
 * user IDs, and the seconds left.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 游戏开始时的服务信息 WP_MSG_ID_GAMEBEGIN_RESP
    /// </summary>
    [Serializable]
    public class WPServer_GameBegin_Resp : BasePacker
    {
        /// <summary>
        /// 16 is two 2-byte IDs followed by three 4-byte fields.
        /// </summary>
        public const int _SIZE = 2 + 2 + 4 + 4 + 4; // 16

        public ushort wGameID;      // 游戏 ID
        public ushort wRoomID;      // 房间 ID
        public uint dwServerID;     // 服务器 ID
        public uint dwUserID;       // 用户 ID
        public int iTimeLeft;       // 剩余时间(秒)

        protected override void unpackMsgBody()
        {
            unpackField(out wGameID);
            unpackField(out wRoomID);
            unpackField(out dwServerID);
            unpackField(out dwUserID);
            unpackField(out iTimeLeft);
        }

        public override string ToString()
        {
            return string.Format("{0}: game={1}, room={2}, server={3}, user={4}, timeLeft={5}",
                base.ToString(), wGameID, wRoomID, dwServerID, dwUserID, iTimeLeft);
        }
    }
}
