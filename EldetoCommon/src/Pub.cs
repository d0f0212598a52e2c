/*
 * Holds process-wide connection settings in static fields that SetSvrIpPort and SetProxyIpPort
 * overwrite at run time, together with the id pair types used in frame headers and handler calls.
 */
using System;
using Eldeto.Common;

namespace Eldeto
{
    /// <summary>
    /// 公共定义: 消息号, 服务器地址, 游戏ID
    /// </summary>
    public class Pub
    {
        public struct TMsgIds
        {
            public byte idMain;
            public byte idSub;
            public bool isUiMsg;
            public uint idUnknown;

            public TMsgIds(byte idMain, byte idSub)
                : this(idMain, idSub, false, 0)
            {
            }

            public TMsgIds(byte idMain, byte idSub, bool isUiMsg, uint idUnknown)
            {
                this.idMain = idMain;
                this.idSub = idSub;
                this.isUiMsg = isUiMsg;
                this.idUnknown = idUnknown;
            }

            public override string ToString()
            {
                return string.Format("({0},{1})", idMain, idSub);
            }
        }

        /// <summary>
        /// A class wrapper around a TMsgIds, which MsgPktManager hands to the unknown-message
        /// handler.
        /// </summary>
        public class CMsgIds
        {
            public TMsgIds ids;

            public CMsgIds(byte idMain, byte idSub, bool isUiMsg, uint idUnknown)
            {
                ids = new TMsgIds(idMain, idSub, isUiMsg, idUnknown);
            }
        }

        public enum SocketResult
        {
            OK = 0,
            ConnectFailed,
            SendFailed,
            ReceiveFailed,
            Closed,
        }

        // 中心服务器
        public static string CENTER_SERVER_HOST = "login.game.example";
        public static int CENTER_SERVER_PORT = 5170;
        // 注册服务器
        public static string WRS_IP = "login.game.example";
        public static int WRS_PORT = 5060;

        public static ushort GAME_ID = 218;
        public static bool PACK_GAME_MSGS;

        public static void SetSvrIpPort(string ctsHost, int ctsPort, string regHost, int regPort, ushort gameId, bool packGameMsgs, bool forceLog = false)
        {
            CENTER_SERVER_HOST = ctsHost;
            CENTER_SERVER_PORT = ctsPort;
            WRS_IP = regHost;
            WRS_PORT = regPort;
            // A game id of 0 keeps the current GAME_ID.
            if (gameId != 0)
                GAME_ID = gameId;
            PACK_GAME_MSGS = packGameMsgs;
            // The OR can only switch info logging on, never off.
            Debug.LogInfo |= forceLog;
        }

        public static void SetProxyIpPort(string ip, int port)
        {
            // The fixed flag needs both a non-empty ip and a nonzero port, but the ip and port are
            // stored either way.
            WpMsgs.PROXY_IP_PORT_FIXED = !string.IsNullOrEmpty(ip) && port != 0;
            WpMsgs.PROXY_SERVER_IP = ip;
            WpMsgs.PROXY_SERVER_PORT = port;
        }

        /// <summary>
        /// 设置项 ELDETO_SERVER ("主机" 或 "主机:端口"): 代码中的 *.example 主机都指向这里
        /// </summary>
        public static void ResolveHost(ref string host, ref int port)
        {
            // Only host names ending in .example are rewritten; other hosts, and null, pass
            // through unchanged.
            if (host == null || !host.EndsWith(".example"))
                return;
            string setting = Environment.GetEnvironmentVariable("ELDETO_SERVER");
            if (string.IsNullOrEmpty(setting))
                setting = "127.0.0.1";
            // An unset variable falls back to a loopback host. A value of gw:6000 gives host gw
            // and port 6000, a plain gw leaves port as passed in, and a non-numeric port makes
            // int.Parse throw.
            string[] parts = setting.Split(':');
            host = parts[0];
            if (parts.Length > 1)
                port = int.Parse(parts[1]);
        }
    }
}
