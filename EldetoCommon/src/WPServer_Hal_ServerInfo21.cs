/*
 * Reads a 50-byte block of hall server settings: watcher and room caps, tax, bonus, fees, time
 * limits, flags, and the money name and unit. The two 7-byte text buffers are private and are read
 * only as decoded strings through MoneyName and MoneyUnit.
 */
namespace Eldeto.Common
{
	public class WPServer_Hal_ServerInfo21 : BasePacker
	{
		public const int _SIZE = 50;

		/// <summary>
		/// The buffer length fixes how many bytes unpack consumes, so changing the 7 shifts every
		/// field read after it.
		/// </summary>
		private byte[] strMoneyName = new byte[7];

		private byte[] strMoneyUnit = new byte[7];

		public byte iMaxWatchers;

		public byte bIsVisitorRoom;

		public short iMaxRooms;

		public float fTaxRate;

		public byte byTaxMethod;

		public byte bHasTreasureBox;

		public float fBonusRate;

		public short iRoundGameFee;

		public short sOnlineTimeFee;

		public int iLowRoundLimitTime;

		public short fGameFeePerSecond;

		public short sLowLimitOnlineTime;

		public byte byGameFeeMethod;

		public byte byRuleId;

		public ushort wFlagId;

		public float fMoneyRate;

		public ushort wPortion;

		public string MoneyName
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(this.strMoneyName);
			}
		}

		public string MoneyUnit
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(this.strMoneyUnit);
			}
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.iMaxWatchers);
			base.unpackField(ref this.bIsVisitorRoom);
			base.unpackField(ref this.iMaxRooms);
			base.unpackField(ref this.fTaxRate);
			base.unpackField(ref this.byTaxMethod);
			base.unpackField(ref this.bHasTreasureBox);
			base.unpackField(ref this.fBonusRate);
			base.unpackField(ref this.iRoundGameFee);
			base.unpackField(ref this.sOnlineTimeFee);
			base.unpackField(ref this.iLowRoundLimitTime);
			base.unpackField(ref this.fGameFeePerSecond);
			base.unpackField(ref this.sLowLimitOnlineTime);
			base.unpackField(ref this.byGameFeeMethod);
			base.unpackField(ref this.byRuleId);
			base.unpackField(ref this.wFlagId);
			// Wire order differs from declaration order: the money strings come after wFlagId and
			// before fMoneyRate, so treat this call sequence, not the field list, as the layout.
			base.unpackField(this.strMoneyName);
			base.unpackField(this.strMoneyUnit);
			base.unpackField(ref this.fMoneyRate);
			base.unpackField(ref this.wPortion);
		}
	}
}
