/*
 * Reads the answer to a prize claim: the same user, request, category, type and count, plus a
 * result where 0 means success.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 领取奖励(WPServer_FetchPrise)的回应 WP_MSG_ID_FETCH_PRISE_RESP
    /// </summary>
    [Serializable]
    public class WPServer_FetchPriseResp : BasePacker
    {
        /// <summary>
        /// 28 is the request's 24 bytes plus the 4-byte result.
        /// </summary>
        public const int _SIZE = 4 + 8 + 4 + 4 + 4 + 4; // 28

        public uint dwUserID;       // 用户ID
        /// <summary>
        /// Holds the request ID sent with the claim, which links the answer to it.
        /// </summary>
        public long lAskID;         // 请求ID
        public int iCategory;       // 奖品类别
        public int iPriseType;      // 奖品类型
        public int iPriseNum;       // 数量
        public int iResult;         // 结果, 0 成功

        protected override void unpackMsgBody()
        {
            unpackField(out dwUserID);
            unpackField(out lAskID);
            unpackField(out iCategory);
            unpackField(out iPriseType);
            unpackField(out iPriseNum);
            unpackField(out iResult);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, askId={2}, category={3}, type={4}, num={5}, result={6}",
                base.ToString(), dwUserID, lAskID, iCategory, iPriseType, iPriseNum, iResult);
        }
    }
}
