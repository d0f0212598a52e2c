/*
 * Builds the login request. The name and bind code are stored as UTF-8 in fixed-size byte arrays,
 * the password is passed through CSecurity.GameLoginPwdEncode before it is stored, and packMsgBody
 * writes the four fields in wire order. This class defines packing only and adds no unpack step.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 登录 WP_MSG_ID_LOGIN: 密码为小写后的MD5
    /// </summary>
    [Serializable]
    public class WPServer_Login : BasePacker
    {
        /// <summary>
        /// 49 + 33 + 1 + 16 bytes, matching the four fields that packMsgBody writes.
        /// </summary>
        public const int _SIZE = 99;
        protected byte[] name = new byte[49];
        protected byte[] psw = new byte[33];
        public byte bVisitor;
        protected byte[] szBindCode = new byte[16];

        public WPServer_Login() { }

        public WPServer_Login(string name, string psw, bool isVisitor, string bindCode)
        {
            Name = name;
            // Callers pass the plain password and it is encoded here; WPServer_Login_MD5 replaces
            // this value afterwards.
            PasswordMd5 = CSecurity.GameLoginPwdEncode(psw);
            bVisitor = (byte)(isVisitor ? 1 : 0);
            Utils.Utf8StringToUtf8Bytes(bindCode).CopyTo(szBindCode, 0);
        }

        public string Name
        {
            get { return Utils.Utf8BytesToUtf8String(name); }
            set
            {
                // Zeroing first stops a shorter new name from keeping the trailing bytes of an
                // earlier one.
                Array.Clear(name, 0, name.Length);
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(name, 0);
            }
        }

        public string PasswordMd5
        {
            get { return Utils.Utf8BytesToUtf8String(psw); }
            set { Utils.Utf8StringToUtf8Bytes(value).CopyTo(psw, 0); }
        }

        protected override void packMsgBody()
        {
            packField(name);
            packField(psw);
            packField(bVisitor);
            packField(szBindCode);
        }

        public override string ToString()
        {
            return string.Format("{0}: {1}, visitor={2}", base.ToString(), Name, bVisitor);
        }
    }
}
