/*
 * Heartbeat message that holds a user ID and a counter. Packing and unpacking handle the same two
 * fields in the same order, so a packet the server echoes back decodes into the values that were
 * sent.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 心跳 WP_MSG_ID_HEART_RATE_EX, 服务器原样回送
    /// </summary>
    [Serializable]
    public class WPServer_Heart_RateEx : BasePacker
    {
        /// <summary>
        /// Eight bytes: the 4-byte user ID followed by the 4-byte count.
        /// </summary>
        public const int _SIZE = 8;
        public uint dwUserID;
        public int iCount;

        public WPServer_Heart_RateEx() { }

        public WPServer_Heart_RateEx(uint userId, int count)
        {
            dwUserID = userId;
            iCount = count;
        }

        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(iCount);
        }

        protected override void unpackMsgBody()
        {
            unpackField(out dwUserID);
            unpackField(out iCount);
        }
    }
}
