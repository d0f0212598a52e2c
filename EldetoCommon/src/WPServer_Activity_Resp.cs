/*
 * Reads one fragment of the activity response: a flag, a count, then the buffer of award entries.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 活动(特定时段奖励)的回应 WP_MSG_ID_ACTIVITY_RESP: 分片的 SpecialTimeAwardRespUnit 列表
    /// </summary>
    [Serializable]
    public class WPServer_Activity_Resp : HeadBodyTail<SpecialTimeAwardRespUnit>
    {
        protected override void unpackMsgBody()
        {
            // Here flag is read before bNum.
            unpackField(out flag);
            unpackField(out bNum);
            unpackField(buff);
        }
    }
}
