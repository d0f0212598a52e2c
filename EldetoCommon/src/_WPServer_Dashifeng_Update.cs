/*
 * Reads the server's 大师分 update: unpackMsgBody fills the user id and then the score in that fixed
 * order, 4 + 4 = 8 bytes as _SIZE counts, and ToString adds both to the base text.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 大师分更新 WP_MSG_ID_USER_DASHIFENG_UPDATE
    /// </summary>
    [Serializable]
    public class _WPServer_Dashifeng_Update : BasePacker
    {
        public const int _SIZE = 4 + 4; // 8

        public uint dwUserID;       // 用户ID
        public int dashifeng;       // 大师分

        protected override void unpackMsgBody()
        {
            unpackField(out dwUserID);
            unpackField(out dashifeng);
        }

        public override string ToString()
        {
            return string.Format("{0}: userId={1}, dashifeng={2}", base.ToString(), dwUserID, dashifeng);
        }
    }
}
