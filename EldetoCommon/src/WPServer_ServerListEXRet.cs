/*
 * Decodes a list of up to 100 ServerNodeEX entries: a 2-byte count, then a fixed buffer with 100
 * slots, of which count are decoded when Items is read.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 服务器场次列表 WP_MSG_ID_SERVERLIST_EX_RET: 个数 + ServerNodeEX[]
    /// </summary>
    [Serializable]
    public class WPServer_ServerListEXRet : BasePacker
    {
        public const int _SIZE = 2 + ServerNodeEX._SIZE * 100;
        public ushort count;
        private byte[] listInfo = new byte[ServerNodeEX._SIZE * 100];

        /// <summary>
        /// Decoded again on every access.
        /// </summary>
        public List<ServerNodeEX> Items { get { return ItemsHelper.GetItems<ServerNodeEX>(listInfo, count); } }

        protected override void unpackMsgBody()
        {
            unpackField(out count);
            unpackField(listInfo);
        }
    }
}
