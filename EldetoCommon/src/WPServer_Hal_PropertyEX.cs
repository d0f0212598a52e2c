/*
 * Reads room properties, currently just the prepare timeout in seconds, as a single 4-byte int.
 */
using System;

namespace Eldeto.Common
{
    /// <summary>
    /// 房间属性 WP_MSG_ID_HALL_PORPERTYEX
    /// </summary>
    [Serializable]
    public class WPServer_Hal_PropertyEX : BasePacker
    {
        public const int _SIZE = 4;

        public int PrepareTimeOut;      // 准备超时(秒)

        protected override void unpackMsgBody()
        {
            unpackField(out PrepareTimeOut);
        }

        public override string ToString()
        {
            return string.Format("{0}: prepareTimeOut={1}", base.ToString(), PrepareTimeOut);
        }
    }
}
