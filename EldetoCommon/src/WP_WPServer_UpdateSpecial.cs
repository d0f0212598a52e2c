/*
 * Decodes an update of the user's honour value: a 4-byte user ID, then an 8-byte count.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 更新除金币外的特殊货币(荣耀值) WP_MSG_ID_HALL_UPDATESPECIAL
    /// </summary>
    [Serializable]
    public class WP_WPServer_UpdateSpecial : BasePacker
    {
        public const int _SIZE = 4 + 8; // 12

        public uint userID;
        public long i64Honour; // 当前荣耀值

        protected override void unpackMsgBody()
        {
            unpackField(out userID);
            // Read as a long, which is why _SIZE adds 8.
            unpackField(out i64Honour);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}, {2}", base.ToString(), userID, i64Honour);
        }
    }
}
