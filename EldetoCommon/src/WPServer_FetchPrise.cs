/*
 * Builds a prize claim request with the user ID, a 64-bit request ID, the prize category and type,
 * and a count. The fields are packed in declaration order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 领取奖励 WP_MSG_ID_FETCH_PRISE
    /// </summary>
    [Serializable]
    public class WPServer_FetchPrise : BasePacker
    {
        /// <summary>
        /// 24 is 4 for the user ID, 8 for the long request ID, then three 4-byte fields with each
        /// enum counted as an int.
        /// </summary>
        public const int _SIZE = 4 + 8 + 4 + 4 + 4; // 24

        public uint dwUserID;               // 用户ID
        public long i64AskID;               // 请求ID
        public PRISE_CATEGORY eCategory;    // 奖品类别
        public PRISE_ITEM ePriseType;       // 奖品类型
        public int iPriseNum;               // 数量

        public WPServer_FetchPrise(uint userId, long askID, PRISE_CATEGORY category, PRISE_ITEM priseType, int priseNum)
        {
            dwUserID = userId;
            i64AskID = askID;
            eCategory = category;
            ePriseType = priseType;
            iPriseNum = priseNum;
        }

        /// <summary>
        /// The order must match the server's layout. The request ID is the one 8-byte field.
        /// </summary>
        protected override void packMsgBody()
        {
            packField(dwUserID);
            packField(i64AskID);
            packField(eCategory);
            packField(ePriseType);
            packField(iPriseNum);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, askId={2}, category={3}, type={4}, num={5}",
                base.ToString(), dwUserID, i64AskID, eCategory, ePriseType, iPriseNum);
        }
    }
}
