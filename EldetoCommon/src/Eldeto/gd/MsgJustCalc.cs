using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 实时结算
	/// </summary>
	public class MsgJustCalc : BasePacker
	{
		public const Int32 _SIZE = 122;
		public Int32[] iScore = new Int32[4];
		public ROOM_ScoreMoney realscores;
		public Byte db;
		public Int32 bombrate;
		public Byte user;

		/// <summary>
		/// Read order differs from declaration order: realscores comes before iScore.
		/// </summary>
		protected override void unpackMsgBody()
		{
			unpackField(ref this.realscores);
			unpackField(this.iScore);
			unpackField(ref db);
			unpackField(ref bombrate);
			unpackField(ref user);
		}
	}
}
