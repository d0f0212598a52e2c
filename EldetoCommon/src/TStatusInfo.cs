/*
 * Tracks whether every expected acknowledgement for a request has arrived. SetInfo records the
 * request ids, a timeout and up to four acknowledgement ids, and each GetStatus call counts at
 * most one matching id until all are counted.
 */
using System;


namespace Eldeto.Common
{
    /// <summary>
    /// 用户状态信息，用于记录若干状态信息
    /// </summary>
    public class TStatusInfo
    {
        /// <summary>
        /// 期望状态信息
        /// </summary>
        private Pub.TMsgIds    m_msgIds;

        /// <summary>
        /// 期望状态反馈信息数组
        /// </summary>
        private Pub.TMsgIds[] m_ackMsgIdsAry;

        /// <summary>
        /// 已经检查过的状态反馈信息个数
        /// </summary>
        private int m_cntChecked;

        /// <summary>
        /// 请求超时时间
        /// </summary>
        private int m_timeout;

        /// <summary>
        /// 设置状态信息
        /// </summary>
        /// <param name="msgIds">设置的请求状态信息</param>
        /// <param name="timeout">设置超时限制</param>
        /// <param name="ackMsgIdsAry">设置的反馈状态信息</param>
        public bool SetInfo(Pub.TMsgIds msgIds,  int timeout, params Pub.TMsgIds[] ackMsgIdsAry)
        {
            m_msgIds = msgIds;
            m_timeout = timeout;
            m_cntChecked = 0;
            // Acknowledgements beyond four are dropped: passing A, B, C, D and E keeps only A to
            // D.
            int len = ackMsgIdsAry.Length < 4 ? ackMsgIdsAry.Length : 4;
            m_ackMsgIdsAry = new Pub.TMsgIds[len];
            Array.Copy(ackMsgIdsAry, m_ackMsgIdsAry, len);
            return true;
        }

        /// <summary>
        /// 获取状态信息
        /// </summary>
        /// <param name="ids">请求的数据报ID信息</param>
        public bool GetStatus(Pub.TMsgIds ids)
        {
            // With no pending set, either never set or already completed, the status is true.
            if (m_ackMsgIdsAry == null)
            {
                return true;
            }

            foreach (var tmpIds in m_ackMsgIdsAry)
            {
                if (tmpIds.Equals(ids))
                {
                    // A repeated id counts again, so expected acknowledgements A and B are
                    // satisfied by A arriving twice.
                    ++m_cntChecked;
                    break;
                }
            }

            // On completion the set is cleared, so later calls return true until SetInfo runs
            // again; an empty set completes on the first call.
            bool flag = (m_cntChecked == m_ackMsgIdsAry.Length);
            if (flag)
            {
                m_cntChecked = 0;
                m_ackMsgIdsAry = null;
            }
            return flag;
        }
    }
}
