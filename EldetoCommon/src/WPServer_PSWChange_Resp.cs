/*
 * Decodes the reply that says whether a user's password has been changed: a 4-byte user ID, then
 * the flag, which _SIZE counts as one byte.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 密码是否改过的应答 WP_MSG_ID_PSWCHANGE_RESP
    /// </summary>
    [Serializable]
    public class WPServer_PSWChange_Resp : BasePacker
    {
        public const int _SIZE = 5;
        public int iUserID;
        public bool isChanged;

        protected override void unpackMsgBody()
        {
            unpackField(out iUserID);
            unpackField(out isChanged);
        }
    }
}
