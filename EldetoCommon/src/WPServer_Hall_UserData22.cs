/*
 * Reads a user list as a count byte and a 1024-byte buffer, which Items turns into
 * WPServer_Hall_UserData22_Node records through ItemsHelper. Each node is a user record with ID,
 * state, money, score, room, seat, sex and a 49-byte name decoded by Name.
 */
using System.Collections.Generic;

namespace Eldeto.Common
{
	public class WPServer_Hall_UserData22_Node : BasePacker
	{
		/// <summary>
		/// 4 + 1 + 4 + 4 + 1 + 1 + 1 + 49 = 65 bytes.
		/// </summary>
		public const int _SIZE = 65;

		public uint _userID;

		public byte bState;

		public int eMoney;

		public int lScores;

		public byte roomID;

		public byte roomStation;

		public byte bSex;

		public byte[] strName = new byte[49];

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this._userID);
			base.unpackField(ref this.bState);
			base.unpackField(ref this.eMoney);
			base.unpackField(ref this.lScores);
			base.unpackField(ref this.roomID);
			base.unpackField(ref this.roomStation);
			base.unpackField(ref this.bSex);
			base.unpackField(this.strName);
		}

		public string Name
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(this.strName);
			}
		}

		public override string ToString()
		{
			return string.Format("{0}: userId={1}, state={2}, eMoney={3}, lScores={4}, roomId={5}, station={6}, sex={7}, name={8}", new object[]
			{
				base.ToString(),
				this._userID,
				this.bState,
				this.eMoney,
				this.lScores,
				this.roomID,
				this.roomStation,
				this.bSex,
				this.Name
			});
		}
	}

	public class WPServer_Hall_UserData22 : BasePacker
	{
		public const int _SIZE = 1025;

		public byte bSize;

		/// <summary>
		/// At 65 bytes per node, 1024 bytes hold at most 15 whole nodes, which is 975 bytes.
		/// </summary>
		public byte[] dataInfo = new byte[1024];

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.bSize);
			base.unpackField(this.dataInfo);
		}

		public List<WPServer_Hall_UserData22_Node> Items
		{
			get
			{
				// Called on every read of Items, with bSize passed as the item count.
				return ItemsHelper.GetItems<WPServer_Hall_UserData22_Node>(this.dataInfo, this.bSize);
			}
		}

		public override string ToString()
		{
			return FmtHelper.ToString<WPServer_Hall_UserData22_Node>(base.ToString(), this.Items, true);
		}
	}
}
