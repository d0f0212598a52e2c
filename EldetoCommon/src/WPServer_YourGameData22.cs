/*
 * Reads a 60-byte record of the player's own game data: score, money, rights, win and lose totals,
 * entry limits, bank value, experience, charms and relive time. Two raw bytes hold packed bit
 * fields, which are decoded and updated through the bRunAway, bLimitIP, bHasBankPsw and bMaxCut
 * properties.
 */
namespace Eldeto.Common
{
	public class WPServer_YourGameData22 : BasePacker
	{
		public const int _SIZE = 60;

		public int lScore;

		public int eMoney;

		public uint dwRight;

		public int lTotal;

		public int lWin;

		public int lLose;

		/// <summary>
		/// Bits 0-6 are bRunAway and bit 7 is bLimitIP; for example, a raw 133 reads as bRunAway 5
		/// and bLimitIP 1.
		/// </summary>
		private byte _bf_RunAway_LimitIP;

		public byte bCut;

		public int lMinScore;

		public ushort wDifScore;

		/// <summary>
		/// Bit 0 is bHasBankPsw and bits 1-7 are bMaxCut; a raw 11 reads as bHasBankPsw 1 and
		/// bMaxCut 5.
		/// </summary>
		private byte _bf_HasBankPsw_MaxCut;

		public ushort wMinNetSpeed;

		public byte bMaxRunAway;

		public int eBankValue;

		public uint dwBeginExperience;

		public uint dwDegree;

		public ushort wThisExperience;

		public ushort wCurrExperience;

		public int iCharms;

		public int iReliveTime;

		public byte bRunAway
		{
			get
			{
				return (byte)(this._bf_RunAway_LimitIP & 127);
			}
			set
			{
				// Keeps the existing top bit and stores only the low 7 bits of value, so 200 is
				// stored as 72.
				this._bf_RunAway_LimitIP = (byte)((this._bf_RunAway_LimitIP & 128) | (value & 127));
			}
		}

		public byte bLimitIP
		{
			get
			{
				return (byte)((this._bf_RunAway_LimitIP >> 7) & 1);
			}
			set
			{
				this._bf_RunAway_LimitIP = (byte)((this._bf_RunAway_LimitIP & 127) | (value << 7 & 128));
			}
		}

		public byte bHasBankPsw
		{
			get
			{
				return (byte)(this._bf_HasBankPsw_MaxCut & 1);
			}
			set
			{
				this._bf_HasBankPsw_MaxCut = (byte)((this._bf_HasBankPsw_MaxCut & 254) | (value & 1));
			}
		}

		public byte bMaxCut
		{
			get
			{
				return (byte)((this._bf_HasBankPsw_MaxCut >> 1) & 127);
			}
			set
			{
				// Shifts past bit 0 and masks, which drops the value's top bit: 130 is stored and
				// read back as 2.
				this._bf_HasBankPsw_MaxCut = (byte)((this._bf_HasBankPsw_MaxCut & 1) | (value << 1 & 254));
			}
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.lScore);
			base.unpackField(ref this.eMoney);
			base.unpackField(ref this.dwRight);
			base.unpackField(ref this.lTotal);
			base.unpackField(ref this.lWin);
			base.unpackField(ref this.lLose);
			base.unpackField(ref this._bf_RunAway_LimitIP);
			base.unpackField(ref this.bCut);
			base.unpackField(ref this.lMinScore);
			base.unpackField(ref this.wDifScore);
			base.unpackField(ref this._bf_HasBankPsw_MaxCut);
			base.unpackField(ref this.wMinNetSpeed);
			base.unpackField(ref this.bMaxRunAway);
			base.unpackField(ref this.eBankValue);
			base.unpackField(ref this.dwBeginExperience);
			base.unpackField(ref this.dwDegree);
			base.unpackField(ref this.wThisExperience);
			base.unpackField(ref this.wCurrExperience);
			base.unpackField(ref this.iCharms);
			base.unpackField(ref this.iReliveTime);
		}

		public override string ToString()
		{
			// lWin * 1.0 makes the division floating-point, so an lTotal of 0 yields infinity or
			// NaN instead of throwing.
			return string.Format("{0}: score={1}, money={2}, win/total={3}/{4}={5:P2}, lose={6}, bCut={7}", new object[]
			{
				base.ToString(),
				this.lScore,
				this.eMoney,
				this.lWin,
				this.lTotal,
				this.lWin * 1.0 / this.lTotal,
				this.lLose,
				this.bCut
			});
		}
	}
}
