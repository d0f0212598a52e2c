/*
 * Same shape as the extended list, but with room for 20 ServerNode entries. The whole buffer is
 * always read, and count chooses how many entries are decoded.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 服务器列表 WP_MSG_ID_SERVERLIST_RET: 个数 + ServerNode[]
    /// </summary>
    [Serializable]
    public class WPServer_ServerListRet : BasePacker
    {
        public const int _SIZE = 2 + ServerNode._SIZE * 20;
        public ushort count;
        private byte[] listInfo = new byte[ServerNode._SIZE * 20];

        public List<ServerNode> Items { get { return ItemsHelper.GetItems<ServerNode>(listInfo, count); } }

        protected override void unpackMsgBody()
        {
            unpackField(out count);
            unpackField(listInfo);
        }

        public override string ToString()
        {
            // Builds the text from Items, so each call decodes the list again.
            return FmtHelper.ToString(base.ToString(), Items);
        }
    }
}
