/*
 * Holds one game room's server ID, name, current and maximum users, money type and address, filled
 * in one step by the constructor.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 游戏房间(游戏服务器)
    /// </summary>
    public class ServerRoom
    {
        public int server_id;
        public string name;
        public int users;
        public int maxUsers;
        public int moneyType;
        public uint dwIP;
        public uint dwPort;
        // 场次 1..3
        public int level;

        /// <summary>
        /// level is not a parameter, so a new room keeps level 0, outside the 1..3 range, until it
        /// is assigned separately.
        /// </summary>
        public ServerRoom(int serverId, string name, int users, int maxUsers, int moneyType, uint ip, uint port)
        {
            this.server_id = serverId;
            this.name = name;
            this.users = users;
            this.maxUsers = maxUsers;
            this.moneyType = moneyType;
            this.dwIP = ip;
            this.dwPort = port;
        }
    }
}
