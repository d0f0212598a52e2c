/*
 * Decodes a 4-byte server timestamp and also stores it in the static tmSvrNow, which every reader
 * shares, so the most recently decoded reply wins.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 服务器时间戳应答 WP_MSG_ID_SERVER_TIME_RESP, 收到后记为当前服务器时间
    /// </summary>
    [Serializable]
    public class WP_WPServer_ServerTimeResp : BasePacker
    {
        public const int _SIZE = 4;
        public static uint tmSvrNow;
        public uint tmNow;

        protected override void unpackMsgBody()
        {
            unpackField(out tmNow);
            tmSvrNow = tmNow;
        }
    }
}
