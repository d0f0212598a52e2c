using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 设置贡牌方式
	/// </summary>
	public class MsgTribute : BasePacker
	{
		/// <summary>
		/// Matches MsgFriendPile's 120 for user plus pile, with 4 more for _ts.
		/// </summary>
		public const Int32 _SIZE = 124;

		public Byte user;
		public CCardPileEx pile = new CCardPileEx();
		public Int32 _ts;

		public TributeState ts
		{
			get
			{
				return (TributeState)this._ts;
			}
			set
			{
				this._ts = (Int32)value;
			}
		}

		protected override void unpackMsgBody()
		{
			unpackField(ref this.user);
			unpackField(ref this.pile);
			unpackField(ref this._ts);
		}

		/// <summary>
		/// Same order as unpackMsgBody (user, pile, _ts), so a round trip keeps each field.
		/// </summary>
		protected override void packMsgBody()
		{
			packField(this.user);
			packField(this.pile);
			packField(this._ts);
		}
	}
}
