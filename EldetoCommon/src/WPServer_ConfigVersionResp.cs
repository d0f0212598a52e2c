/*
 * Reads the server's version number for one configuration type, to compare with the client's
 * cached copy.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 缓存配置的服务器版本号 WP_MSG_ID_CONFIGVERSION_RESP
    /// </summary>
    [Serializable]
    public class WPServer_ConfigVersionResp : BasePacker
    {
        public const int _SIZE = 8; // = sizeof(int)*2

        public ENUM_VERSION_CONFIG ConfigVerType;   // 配置类型
        public Int32 iServerVer;                    // 服务器版本号

        protected override void unpackMsgBody()
        {
            // The enum comes first, as in the request, followed by the 4-byte version.
            unpackField(ref ConfigVerType);
            unpackField(out iServerVer);
        }

        public override string ToString()
        {
            return string.Format("{0}: type={1}, serverVer={2}", base.ToString(), ConfigVerType, iServerVer);
        }
    }
}
