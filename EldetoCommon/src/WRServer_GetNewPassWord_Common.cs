/*
 * Builds the password recovery request: a sort ID, then three strings copied as UTF-8 into arrays
 * of 50, 16 and 16 bytes, packed in that order.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 注册服务器: 用手机验证码取回密码
    /// </summary>
    [Serializable]
    public class WRServer_GetNewPassWord_Common : BasePacker
    {
        /// <summary>
        /// 84 bytes.
        /// </summary>
        public const int _SIZE = 2 + 50 + 16 + 16;
        public ushort wSortID;
        private byte[] strTGID = new byte[50];
        private byte[] strMobile = new byte[16];
        private byte[] strCheckCode = new byte[16];

        public WRServer_GetNewPassWord_Common(ushort sortId, string tgid, string mobile, string checkCode)
        {
            wSortID = sortId;
            // A string whose UTF-8 form is longer than its array makes CopyTo throw, so inputs
            // must stay within 50, 16 and 16 bytes.
            Utils.Utf8StringToUtf8Bytes(tgid).CopyTo(strTGID, 0);
            Utils.Utf8StringToUtf8Bytes(mobile).CopyTo(strMobile, 0);
            Utils.Utf8StringToUtf8Bytes(checkCode).CopyTo(strCheckCode, 0);
        }

        protected override void packMsgBody()
        {
            packField(wSortID);
            packField(strTGID);
            packField(strMobile);
            packField(strCheckCode);
        }
    }
}
