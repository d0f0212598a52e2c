using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 广播管牌信息
	/// </summary>
	public class MsgNewPile : BasePacker
	{
		public const Int32 _SIZE = 120;

		public Byte turn;
		public CCardPileEx pile = new CCardPileEx();

		/// <summary>
		/// The pile is read before turn. Swapping these two lines would misread both fields.
		/// </summary>
		protected override void unpackMsgBody()
		{
			unpackField(ref this.pile);
			unpackField(ref this.turn);
		}

		public override String ToString()
		{
			return String.Format("{0}: turn={1}", base.ToString(), this.turn);
		}
	}
}
