/*
 * Reads the online counts of the game servers as a ushort count followed by a fixed 1024-byte
 * buffer of GS_NUM_NODE records.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 各游戏服务器的在线人数 WP_MSG_ID_GS_USERS_RESP
    /// </summary>
    [Serializable]
    public class WPServer_GSUser_Resp : BasePacker
    {
        /// <summary>
        /// 1026 is the 2-byte count plus the 1024-byte buffer.
        /// </summary>
        public const int _SIZE = 1026;  // = sizeof(ushort) + sizeof(byte)*1024, 布局同WPServer_ScoreLimitList

        public ushort wNum;                         // 个数
        public byte[] listInfo = new byte[1024];    // GS_NUM_NODE列表

        /// <summary>
        /// Rebuilt from the first wNum records on each access, so callers should keep the result
        /// instead of reading the property in a loop.
        /// </summary>
        public List<GS_NUM_NODE> Items
        {
            get
            {
                return ItemsHelper.GetItems<GS_NUM_NODE>(listInfo, wNum);
            }
        }

        protected override void unpackMsgBody()
        {
            unpackField(out wNum);
            unpackField(listInfo);
        }

        public override string ToString()
        {
            return FmtHelper.ToString(string.Format("{0}: num={1}", base.ToString(), wNum), Items);
        }
    }
}
