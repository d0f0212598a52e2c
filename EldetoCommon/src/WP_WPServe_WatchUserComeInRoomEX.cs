/*
 * Reads a 76-byte record of ID, room, station, money, score, and win, lose and total counts,
 * followed by a 49-byte nickname that NickName decodes.
 */
namespace Eldeto.Common
{
	public class WP_WPServe_WatchUserComeInRoomEX : BasePacker
	{
		public const int _SIZE = 76;

		public uint _userID;

		public ushort roomID;

		public byte roomStation;

		public int Money;

		public int iScore;

		public uint dwWinNum;

		public uint dwLoseNum;

		public uint dwTotalNum;

		/// <summary>
		/// Unlike the 103-byte variant, this buffer is public, and it follows dwTotalNum directly
		/// on the wire.
		/// </summary>
		public byte[] strNickName = new byte[49];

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
			base.unpackField(ref this.Money);
			base.unpackField(ref this.iScore);
			base.unpackField(ref this.dwWinNum);
			base.unpackField(ref this.dwLoseNum);
			base.unpackField(ref this.dwTotalNum);
			base.unpackField(this.strNickName);
		}
	}
}
