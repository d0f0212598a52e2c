/*
 * Constants for the Upgrade game module: the game code passed with every request, the message ids
 * (client requests below 32, server broadcasts from 32 up) and the array sizes the message classes
 * use for their fields.
 */
using Eldeto.Common;

namespace Eldeto.Upgrade {
#region 消息定义
    public class UpgradeMsgs {
        // 游戏代号
        public const byte WGS_JY_UPGRADE_MSG = 25;
        // 具体消息
        public const byte WCUpGrade_MSG_SETRULE = 1;	// 设置, 调整规则，只有房主才可以调整
        public const byte WCUpGrade_MSG_CALLCHIEF = 2;	// 叫点，该我叫点或需要刷新时发送
        public const byte WCUpGrade_MSG_PLAYCARDS = 4;	// 我出牌
        public const byte WCUpGrade_MSG_SETTRUST = 6;	// 设置托管
#region 服务端广播
        public const byte WCUpGrade_MSG_GAMEBEGIN = 32;            // 游戏开始
        public const byte WCUpGrade_MSG_USERCALLCHIEF = 34;        // 玩家叫点
        public const byte WCUpGrade_MSG_USERFILLUPCARDS = 36;      // 玩家扣底
        public const byte WCUpGrade_MSG_USERPLAYCARDS = 37;        // 玩家出牌
        public const byte WCUpGrade_MSG_BatchLittleCardsEnd = 38;  // 玩家甩牌动画结束
        public const byte WCUpGrade_MSG_GAMEDATA = 47;             // 游戏断线重连包
        public const byte WCUpGrade_MSG_DEALEND = 48;              // 发牌完毕
        public const byte WCUpGrade_MSG_USER_TRUST = 53;           // 托管设置
        public const byte WCUpGrade_MSG_PLAYCARDEND = 55;          // 动画展示玩桌面家牌
        public const byte WCUpGrade_MSG_CLEARPLAYCARDS = 56;       // 重置桌面上玩家出的牌
        public const byte WCUpGrade_MSG_GAMEEND20 = 57;            // 服务端广播游戏结束消息
        public const byte WCUpGrade_MSG_USERRUNAWAY20 = 74;        // 玩家逃跑消息
#endregion

        public const int ROOM_MAX_USERS = 8;    // 每张桌子（房间的每个区域）最大人数

        public const byte _CUpGrade_USER_BASENUMS = 25;                              // 普通用户人数
        /// <summary>
        /// 25 + 8 = 33, the slot count of the GUICards card array.
        /// </summary>
        public const byte _CUpGrade_USER_MAXNUMS = _CUpGrade_USER_BASENUMS + 8;      // 最大用户
        /// <summary>
        /// Length of every table-card array and of the game-end upgrade scores.
        /// </summary>
        public const byte _CUpGrade_TABLENUMS = 8;
        /// <summary>
        /// Sizes the per-player arrays of the reconnection snapshot; the minimum below is also 4.
        /// </summary>
        public const int _CUpGrade_MAX_USERS = 4;
        public const int _CUpGrade_MIN_USERS = 4;
    };
#endregion
}
