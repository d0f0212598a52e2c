/*
 * Holds a result code and a 128-byte failure text. The properties turn these into a bool and a
 * string, and unpackMsgBody reads them in that order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 修改资料返回 WP_MSG_ID_MODIFY_INFO_RES: iRes 0 成功, 否则 FailInfo 为失败原因
    /// </summary>
    [Serializable]
    public class WPServer_Modify_Info_Res : BasePacker
    {
        /// <summary>
        /// 4 + 128 bytes.
        /// </summary>
        public const int _SIZE = 132;
        public int iRes;
        private byte[] strFailInfo = new byte[128];

        public bool Success
        {
            get { return iRes == 0; }
            // Setting true stores 0 and false stores -1, so reading Success back gives the value
            // that was set.
            set { iRes = value ? 0 : -1; }
        }

        public string FailInfo
        {
            get { return Utils.Utf8BytesToUtf8String(strFailInfo); }
            set
            {
                // Cleared first so that a shorter message does not keep the tail of an earlier
                // one.
                Array.Clear(strFailInfo, 0, strFailInfo.Length);
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(strFailInfo, 0);
            }
        }

        protected override void unpackMsgBody()
        {
            unpackField(out iRes);
            unpackField(strFailInfo);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}, {2}", base.ToString(), iRes, FailInfo);
        }
    }
}
