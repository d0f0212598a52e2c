/*
 * Defines byte ids for match-server messages: one main id and sub ids from 0x20 to 0x40, mostly in
 * request and response pairs, plus int length constants. HallModule.HandleMessages matches these
 * sub ids only when idMain equals WMATCH_SERVER_MSG. It treats list-style responses as multi-part
 * packets and the login-GS notice as the trigger for connecting to a game server.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// Holds only constants; because C# const values are copied into referencing code at compile
    /// time, changing one requires rebuilding every assembly that uses it.
    /// </summary>
    public class WmMsgs
    {
        #region Message

        /// <summary>
        /// The sub ids below only have their meaning under this main id; HandleMessages switches on
        /// sub ids separately for each main id, so the same byte can mean something else elsewhere.
        /// </summary>
        public const byte WMATCH_SERVER_MSG = 0x07;

        // 请求报名比赛
        public const byte MATCH_MSG_MATCHENTRY_REQ = 0x20;
        // 响应报名比赛
        public const byte MATCH_MSG_MATCHENTRY_LIST_RESP = 0x21;
        // 请求比赛详情
        public const byte MATCH_MSG_MATCHENTRY_DETAIL_REQ = 0x22;
        // 响应比赛详情
        public const byte MATCH_MSG_MATCHENTRY_DETAIL_RESP = 0x23;
        // 报名比赛
        public const byte MATCH_MSG_MATCHENTRY_ACT_REQ = 0x24;
        // 报名比赛结果
        public const byte MATCH_MSG_MATCHENTRY_ACT_RESP = 0x25;
        // 比赛推送信息
        public const byte MATCH_MSG_PUSHUIMSG = 0x26;
        // 比赛推送状态信息
        public const byte MATCH_MSG_PUSHUIMSG_UPDATE = 0x27;
        // 请求比赛排名
        public const byte MATCH_MSG_RANK_REQ = 0x28;
        // 响应比赛排名
        public const byte MATCH_MSG_RANK_RESP = 0x29;
        // 赛事服务器通知玩家登录GS服务器
        public const byte MATCH_MSG_REQ_CLIENT_LOGIN_GS = 0x2a;
        // 请求奖励房列表
        public const byte MATCH_MSG_AWARDROOM_REQ = 0x2b;
        // 响应奖励房列表
        public const byte MATCH_MSG_AWARDROOM_LIST_RESP = 0x2c;
        // 请求领取奖券
        public const byte MATCH_MSG_AWARDROOM_PICKUP = 0x2d;
        // 请求领取奖金券包
        public const byte MATCH_MSG_AWARDROOM_PICKUP_BAG = 0x2e;
        // 领取奖券结果
        public const byte MATCH_MSG_AWARDROOM_PICKUP_RESP = 0x2f;
        // 主动推送比赛排名信息
        public const byte MATCH_MSG_RANK_UPDATE = 0x30;
        // 通知比赛报名费退还-WP
        public const byte MATCH_MSG_MATCH_CUTRETURN = 0x31;
        // 响应比赛报名规则-WP
        public const byte MATCH_MSG_MATCHENTRY_RULE_RESP = 0x32;
        // 比赛节订阅赛事-WP
        public const byte MATCH_MSG_MATCHENTRY_SUB_REQ = 0x34;
        // 比赛节响应订阅赛事结果-WP
        public const byte MATCH_MSG_MATCHENTRY_SUB_RESP = 0x35;

        // 请求奖品房列表展示2.0
        public const byte MATCH_MSG_AWARDROOM_REQ2 = 0x36;
        // 响应奖品房列表展示2.0
        public const byte MATCH_MSG_AWARDROOM_LIST_RESP2 = 0x37;
        // 盘盘赢数据传输
        public const byte MATCH_MSG_PICPASS_LIST = 0x38;

        // 请求置顶赛事列表
        public const byte MATCH_MSG_MATCHENTRYTOP_REQ = 0x39;
        // 响应置顶赛事列表
        public const byte MATCH_MSG_MATCHENTRYTOP_LIST_RESP = 0x3a;
        // 响应节支持直接显示赛事列表
        public const byte MATCH_MSG_MATCHENTRYSUB_LIST_RESP2 = 0x3b;
        // 比赛详情2.0
        public const byte MATCH_MSG_MATCHENTRY_DETAIL_REQ2 = 0x3c;
        // 比赛报名2.0
        public const byte MATCH_MSG_MATCHENTRY_RULE_RESP2 = 0x3e;

        // 请求赛事统计数据
        public const byte MATCH_MSG_MATCHENTRYSTATS_QUERY = 0x3f;     
        // 响应赛事统计数据
        public const byte MATCH_MSG_MATCHENTRYSTATS_LIST_RESP = 0x40;


        #endregion


        #region ID for len

        /// <summary>
        /// Size constants typed as int, kept apart from the byte message ids; each value equals the
        /// number in its name.
        /// </summary>
        public const int ID_MATCH_LEN_16 = 16;
        public const int ID_MATCH_LEN_32 = 32;
        public const int ID_MATCH_LEN_64 = 64;
        public const int ID_MATCH_LEN_49 = 49;   // 报名提示信息，需要加入银行卡尾号信息，后台报名时无法获取，故新增加一个字节；发送给IOS的时候要减去1
        public const int ID_MATCH_LEN_128 = 128;
        public const int ID_MATCH_LEN_256 = 256;
        public const int ID_MATCH_LEN_512 = 512;
        public const int ID_MATCH_LEN_768 = 768;
        public const int ID_MATCH_LEN_1000 = 1000;

        #endregion
    }
}
