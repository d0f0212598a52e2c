/*
 * Reads a 31-byte extension of server settings laid out as 1 + 11 + 2 + 4 * 4 + 1 bytes, with an
 * 11-byte money name that MoneyName decodes.
 */
namespace Eldeto.Common
{
	public class WPServer_Hal_ServerInfoEX : BasePacker
	{
		public const int _SIZE = 31;

		public byte byLowQueneUsersLimit;

		/// <summary>
		/// The length of 11 sets how many bytes unpack consumes between byLowQueneUsersLimit and
		/// wDBPort.
		/// </summary>
		public byte[] strMoneyName2 = new byte[11];

		public ushort wDBPort;

		public int iMaxUsers;

		public int iMinUsers;

		public int iMaxWatchers;

		public int iMaxForce;

		public byte bForceEqu;

		public string MoneyName
		{
			get
			{
				return Utils.Utf8BytesToUtf8String(this.strMoneyName2);
			}
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.byLowQueneUsersLimit);
			base.unpackField(this.strMoneyName2);
			base.unpackField(ref this.wDBPort);
			base.unpackField(ref this.iMaxUsers);
			base.unpackField(ref this.iMinUsers);
			base.unpackField(ref this.iMaxWatchers);
			base.unpackField(ref this.iMaxForce);
			base.unpackField(ref this.bForceEqu);
		}
	}
}
