/*
 * Builds the request that sends the client's cached version of one configuration type, so the
 * server can answer with its own.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 校验缓存配置的版本号 WP_MSG_ID_CONFIGVERSION_REQ
    /// </summary>
    [Serializable]
    public class WPServer_ConfigVersionReq : BasePacker
    {
        /// <summary>
        /// 8 assumes the enum is packed as a 4-byte int.
        /// </summary>
        public const int _SIZE = 8; // = sizeof(int)*2

        public ENUM_VERSION_CONFIG ConfigVerType;   // 配置类型
        public Int32 iClientVer;                    // 客户端缓存的版本号

        protected override void packMsgBody()
        {
            // The type is packed before the version, matching the layout the server reads.
            packField(ConfigVerType);
            packField(iClientVer);
        }

        public WPServer_ConfigVersionReq(ENUM_VERSION_CONFIG verType, int clientVer)
        {
            ConfigVerType = verType;
            iClientVer = clientVer;
        }

        public override string ToString()
        {
            return string.Format("{0}: type={1}, clientVer={2}", base.ToString(), ConfigVerType, iClientVer);
        }
    }
}
