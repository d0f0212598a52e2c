/*
 * Builds the rank-list request, which also carries the sender's own current figures. The
 * constructor takes all eleven fields in one call, and packMsgBody writes them in declaration
 * order: the paging part (type, page, rows per page, last refresh time), then the logo byte,
 * score, 64-bit honour, gold points, money, wins and total games. ToString lists all eleven for
 * logs.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 排行榜请求 WpMsgs2.WP_MSG_ID_RANK_REQ, 附带自己的当前数据
    /// </summary>
    [Serializable]
    public class _WPServer_Rank_Req : BasePacker
    {
        /// <summary>
        /// Sums as 16 bytes for the four paging ints, 1 for the logo, 4 for the score, 8 for the
        /// honour and 16 for the last four ints, giving 45, which leaves no room for padding after
        /// the single byte.
        /// </summary>
        public const int _SIZE = 4 * 4 + 1 + 4 + 8 + 4 * 4; // 45

        public int iType;           // 排行类型
        public int iPage;           // 页号
        public int iShowListNum;    // 每页条数
        public int iLastRefTime;    // 上次刷新时间
        public byte byLogo;         // 头像
        public int iScore;          // 积分
        public long i64Honour;      // 荣耀值
        public int iGoldPoint;      // 金券
        public int iMoney;          // 金币
        public int iWin;            // 胜局
        public int iJuShu;          // 总局数

        public _WPServer_Rank_Req(int type, int page, int showListNum, int lastRefTime,
            byte logo, int score, long honour, int goldPoint, int money, int win, int jushu)
        {
            iType = type;
            iPage = page;
            iShowListNum = showListNum;
            iLastRefTime = lastRefTime;
            byLogo = logo;
            iScore = score;
            i64Honour = honour;
            iGoldPoint = goldPoint;
            iMoney = money;
            iWin = win;
            iJuShu = jushu;
        }

        protected override void packMsgBody()
        {
            packField(iType);
            packField(iPage);
            packField(iShowListNum);
            packField(iLastRefTime);
            // The one byte sits between int fields, so moving it changes the offset of every field
            // packed after it.
            packField(byLogo);
            packField(iScore);
            packField(i64Honour);
            packField(iGoldPoint);
            packField(iMoney);
            packField(iWin);
            packField(iJuShu);
        }

        public override string ToString()
        {
            return string.Format("{0}: type={1}, page={2}, showNum={3}, lastRef={4}, logo={5}, score={6}, honour={7}, goldPoint={8}, money={9}, win={10}, jushu={11}",
                base.ToString(), iType, iPage, iShowListNum, iLastRefTime, byLogo, iScore, i64Honour, iGoldPoint, iMoney, iWin, iJuShu);
        }
    }
}
