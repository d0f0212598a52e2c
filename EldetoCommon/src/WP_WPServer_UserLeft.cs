/*
 * Reads a single 32-bit user ID as the four-byte body, and ToString prints it.
 */
namespace Eldeto.Common
{
	public class WP_WPServer_UserLeft : BasePacker
	{
		public const int _SIZE = 4;

		public uint _userID;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this._userID);
		}

		public override string ToString()
		{
			return string.Format("{0}: userID = {1}", base.ToString(), this._userID);
		}
	}
}
