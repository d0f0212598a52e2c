/*
 * Reads a 103-byte per-user room entry: seat, sex, run-away and cut counts, money, score, win,
 * lose and total counts, a 64-bit honour value, four iUserData integers and a 49-byte nickname.
 * userID and NickName expose the stored ID and the decoded name read-only, and WinRate derives the
 * ratio that ToString shows.
 */
namespace Eldeto.Common
{
	public class WP_WPServe_UserComeInRoomEX : BasePacker
	{
		public const int _SIZE = 103;

		public uint _userID;

		public uint userID
		{
			get
			{
				return this._userID;
			}
		}

		public ushort roomID;

		public byte roomStation;

		public byte bSex;

		public byte bRunAway;

		public byte bCut;

		public int Money;

		public int iScore;

		public uint dwWinNum;

		public uint dwLoseNum;

		public uint dwTotalNum;

		public long i64Honour;

		public int iUserData0;

		public int iUserData1;

		public int iUserData2;

		public int iUserData3;

		/// <summary>
		/// This private buffer is read last in unpack, and its 49 bytes complete the 103-byte
		/// total.
		/// </summary>
		private byte[] strNickName = new byte[49];

		public string NickName
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(this.strNickName);
			}
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this._userID);
			base.unpackField(ref this.roomID);
			base.unpackField(ref this.roomStation);
			base.unpackField(ref this.bSex);
			base.unpackField(ref this.bRunAway);
			base.unpackField(ref this.bCut);
			base.unpackField(ref this.Money);
			base.unpackField(ref this.iScore);
			base.unpackField(ref this.dwWinNum);
			base.unpackField(ref this.dwLoseNum);
			base.unpackField(ref this.dwTotalNum);
			base.unpackField(ref this.i64Honour);
			base.unpackField(ref this.iUserData0);
			base.unpackField(ref this.iUserData1);
			base.unpackField(ref this.iUserData2);
			base.unpackField(ref this.iUserData3);
			base.unpackField(this.strNickName);
		}

		public float WinRate
		{
			get
			{
				// A zero dwTotalNum is replaced by 1, so zero games gives a rate of 0 rather than
				// NaN; 3 wins out of 4 gives 0.75, which ToString shows as 75.00%.
				return this.dwWinNum * 1f / ((this.dwTotalNum != 0u) ? this.dwTotalNum : 1u);
			}
		}

		public override string ToString()
		{
			return string.Format("{0}: userId={1}, room={2}, station={3}, sex={4}, runAway={5}, cut={6}, money={7}, score={8}, win/total={9}/{10}={11:P2}, lose={12}, nickName={13}, honor={14}", new object[]
			{
				base.ToString(),
				this.userID,
				this.roomID,
				this.roomStation,
				this.bSex,
				this.bRunAway,
				this.bCut,
				this.Money,
				this.iScore,
				this.dwWinNum,
				this.dwTotalNum,
				this.WinRate,
				this.dwLoseNum,
				this.NickName,
				this.i64Honour
			});
		}
	}
}
