/*
 * Reads a user count and a 1024-byte buffer; Items parses the buffer into wUserNum nine-byte
 * ST_Simple_TableUser records.
 */
using System.Collections.Generic;

namespace Eldeto.Common
{
	public class WP_MSG_ID_TableUSer : BasePacker
	{
		public const int _SIZE = 1026;

		public ushort wUserNum;

		/// <summary>
		/// At nine bytes per record, 1024 bytes hold at most 113 whole entries.
		/// </summary>
		public byte[] listInfo = new byte[1024];

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.wUserNum);
			base.unpackField(this.listInfo);
		}

		public List<ST_Simple_TableUser> Items
		{
			get
			{
				return ItemsHelper.GetItems<ST_Simple_TableUser>(this.listInfo, this.wUserNum);
			}
		}
	}
}
