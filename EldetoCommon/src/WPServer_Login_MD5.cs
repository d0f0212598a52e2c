/*
 * Login request for a password that is already encoded: the base constructor encodes an empty
 * string, and PasswordMd5 then replaces that value with the one given.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 用已加密的密码登录 WP_MSG_ID_LOGIN_MD5, 字段同 WPServer_Login
    /// </summary>
    [Serializable]
    public class WPServer_Login_MD5 : WPServer_Login
    {
        public WPServer_Login_MD5(string name, string pswMd5, bool isVisitor, string bindCode)
            : base(name, "", isVisitor, bindCode)
        {
            PasswordMd5 = pswMd5;
        }
    }
}
