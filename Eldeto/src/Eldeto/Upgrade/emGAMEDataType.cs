/*
 * Game data packet kinds; only the reconnect-entry value is defined here.
 */
namespace Eldeto.Upgrade {
    // 游戏数据包类型(4字节)
    public enum emGAMEDataType {
        gtCutUserComeIn = 1,    // 断线用户重新进入
    }
}
