/*
 * Decodes a VIP update: the level, then the expiry time, as two 4-byte signed ints read in that
 * order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP信息更新 WP_MSG_ID_VIP_UPDATE
    /// </summary>
    [Serializable]
    public class WPServer_UserVipUpdate : BasePacker
    {
        public const Int32 _SIZE = 8; // = sizeof(int)*2

        public Int32 vipId;         // VIP等级(0未开通)
        public Int32 vipExpired;    // 过期时间

        protected override void unpackMsgBody()
        {
            unpackField(out vipId);
            unpackField(out vipExpired);
        }

        public override string ToString()
        {
            // Both values print raw; the expiry is not converted to a date.
            return string.Format("{0}: vipId={1}, vipExpired={2}", base.ToString(), vipId, vipExpired);
        }
    }
}
