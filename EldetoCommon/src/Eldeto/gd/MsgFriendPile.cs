using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	public class MsgFriendPile : BasePacker
	{
		public const Int32 _SIZE = 120;

		public Byte user;
		public CCardPileEx pile = new CCardPileEx();

		/// <summary>
		/// The user byte is read before the pile. The order must match the sender's layout.
		/// </summary>
		protected override void unpackMsgBody()
		{
			unpackField(ref this.user);
			unpackField(ref this.pile);
		}
	}
}
