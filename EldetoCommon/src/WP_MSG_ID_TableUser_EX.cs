/*
 * Decodes the players at a table: a 2-byte count and room for four ST_Simple_TableUser_EX entries,
 * of which wUserNum are decoded when Items is read.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 桌上玩家列表 WP_MSG_ID_HALL_TABLEUSER_EX: 个数 + ST_Simple_TableUser_EX[]
    /// </summary>
    [Serializable]
    public class WP_MSG_ID_TableUser_EX : BasePacker
    {
        public const int _SIZE = 2 + ST_Simple_TableUser_EX._SIZE * 4;
        public ushort wUserNum;
        private byte[] listInfo = new byte[ST_Simple_TableUser_EX._SIZE * 4];

        /// <summary>
        /// Each access decodes the buffer again.
        /// </summary>
        public List<ST_Simple_TableUser_EX> Items { get { return ItemsHelper.GetItems<ST_Simple_TableUser_EX>(listInfo, wUserNum); } }

        protected override void unpackMsgBody()
        {
            unpackField(out wUserNum);
            unpackField(listInfo);
        }
    }
}
