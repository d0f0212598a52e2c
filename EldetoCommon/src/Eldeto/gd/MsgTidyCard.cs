using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 整理倒计时
	/// </summary>
	public class MsgTidyCard : BasePacker
	{
		public const Int32 _SIZE = 1;
		/// <summary>
		/// A single byte, so the countdown can only run from 0 to 255 seconds.
		/// </summary>
		public Byte bySeconds = 0;

		protected override void unpackMsgBody()
		{
			unpackField(ref this.bySeconds);
		}

		public override string ToString()
		{
			return String.Format("MsgTidyCard: bySeconds = {0}", bySeconds);
		}
	}
}
