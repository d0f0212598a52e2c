/*
 * Reads one fragment of the VIP level rights configuration together with its version number.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// VIP等级权益配置 WP_MSG_ID_VIP_CONFIG_CLASSRIGHT_INFO, 分包, 布局同WPServer_ConfigVIPRightInfo
    /// </summary>
    [Serializable]
    public class WPServer_ConfigVIPClassRightInfo : HeadBodyTail<VIPClassRight>
    {
        /// <summary>
        /// 1030 is the count byte, the flag byte, the 4-byte iVer and the 1024-byte buffer.
        /// </summary>
        public const Int32 _SIZE = 1 + 1 + 4 + 1024; // 1030

        public int iVer;

        protected override void unpackMsgBody()
        {
            // Here bNum comes before flag, then the version, then the entries.
            unpackField(ref bNum);
            unpackField(ref flag);
            unpackField(ref iVer);
            unpackField(buff);
        }
        public override string ToString()
        {
            return string.Format("{0}: iVer={1}", base.ToString(), iVer);
        }

    }
}
