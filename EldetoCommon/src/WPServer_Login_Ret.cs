/*
 * Decodes the login reply: a result code, a 32-bit flag word and a 128-byte UTF-8 failure text,
 * read in that order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 登录返回 WP_MSG_ID_LOGIN_RET: iRes 0 成功; dwRetVal 为验证标志位; 失败时 FailInfo 为原因
    /// </summary>
    [Serializable]
    public class WPServer_Login_Ret : BasePacker
    {
        /// <summary>
        /// 4 + 4 + 128 bytes.
        /// </summary>
        public const int _SIZE = 136;
        public int iRes;
        public uint dwRetVal;
        private byte[] strFailInfo = new byte[128];

        /// <summary>
        /// Any nonzero iRes counts as failure, whether it is positive or negative.
        /// </summary>
        public bool Success { get { return iRes == 0; } }
        public string FailInfo { get { return Utils.Utf8BytesToUtf8String(strFailInfo); } }

        protected override void unpackMsgBody()
        {
            unpackField(out iRes);
            unpackField(out dwRetVal);
            unpackField(strFailInfo);
        }

        public override string ToString()
        {
            // The flag word prints in hex; for example, 5 shows as 0x5.
            return string.Format("{0}: {1}, ret=0x{2:X}, {3}", base.ToString(), iRes, dwRetVal, FailInfo);
        }
    }
}
