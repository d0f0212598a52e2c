/*
 * Builds the request for a mobile verification code: a 2-byte sort ID, then the number as UTF-8 in
 * a 16-byte array.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 注册服务器: 获取手机验证码
    /// </summary>
    [Serializable]
    public class WRServer_GetCheckCode_Common : BasePacker
    {
        public const int _SIZE = 18;
        public ushort wSortID;
        private byte[] strMobile = new byte[16];

        public WRServer_GetCheckCode_Common(ushort sortId, string mobile)
        {
            wSortID = sortId;
            // A number whose UTF-8 form is longer than 16 bytes does not fit, and CopyTo throws.
            Utils.Utf8StringToUtf8Bytes(mobile).CopyTo(strMobile, 0);
        }

        protected override void packMsgBody()
        {
            packField(wSortID);
            packField(strMobile);
        }
    }
}
