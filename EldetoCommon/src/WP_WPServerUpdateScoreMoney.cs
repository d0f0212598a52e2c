/*
 * Reads an eight-byte pair of user ID and eMoney, 4 + 4 bytes, and ToString prints them after the
 * base text and an equals sign.
 */
namespace Eldeto.Common
{
	public class WP_WPServerUpdateScoreMoney : BasePacker
	{
		public const int _SIZE = 8;

		public uint _userID;

		public int eMoney;

		public override string ToString()
		{
			return string.Format("{0} = {1}, {2}", base.ToString(), this._userID, this.eMoney);
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this._userID);
			base.unpackField(ref this.eMoney);
		}
	}
}
