/*
 * Outgoing request holding game, room, server and user IDs, packed as two 16-bit values then two
 * 32-bit values for a 12-byte body.
 */
using System;

namespace Eldeto.Common
{
    [Serializable]
    public class WPServer_ClickWealthBox : BasePacker
    {
        public const int _SIZE = 12;

        // 游戏 ID
        public ushort wGameID;

        // 房间 ID
        public ushort wRoomID;

        // 服务器 ID
        public uint dwServerID;

        // 用户 ID
        public uint dwUserID;

        public WPServer_ClickWealthBox()
        {
        }

        public WPServer_ClickWealthBox(ushort gameID, ushort roomID, uint serverID, uint userID)
        {
            wGameID = gameID;
            wRoomID = roomID;
            dwServerID = serverID;
            dwUserID = userID;
        }

        /// <summary>
        /// Packing order is the wire layout and must stay game, room, server, user to match the
        /// 12-byte size.
        /// </summary>
        protected override void packMsgBody()
        {
            packField(wGameID);
            packField(wRoomID);
            packField(dwServerID);
            packField(dwUserID);
        }
    }
}
