using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 惩罚托管次数
	/// </summary>
	public class sTrustPunish : BasePacker
	{
		/// <summary>
		/// 8 = four single bytes plus a 4-byte nLeftDuration.
		/// </summary>
		public const Int32 _SIZE = 8;
		public Byte nPunishType = 0;
		public Byte byTrustUser = 0;	// 托管玩家
		public Byte nLeftTimes = 0;		// 剩余次数
		public Byte mRes = 0;
		public Int32 nLeftDuration = 0;	// 剩余时长

		/// <summary>
		/// mRes is read so that nLeftDuration starts at offset 4.
		/// </summary>
		protected override void unpackMsgBody()
		{
			unpackField(ref this.nPunishType);
			unpackField(ref this.byTrustUser);
			unpackField(ref this.nLeftTimes);
			unpackField(ref this.mRes);
			unpackField(ref this.nLeftDuration);
		}

		public override string ToString()
		{
			return String.Format("sTrustPunish: byTrustUser = {0}, nLeftTimes={1}, nLeftDuration={2}, nPunishType={3}",
				byTrustUser, nLeftTimes, nLeftDuration, nPunishType);
		}
	}
}
