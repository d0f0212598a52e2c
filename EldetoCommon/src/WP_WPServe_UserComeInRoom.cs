/*
 * Reads a 7-byte body of a 32-bit user ID, a 16-bit roomID and a one-byte roomStation, in that
 * order.
 */
namespace Eldeto.Common
{
	public class WP_WPServe_UserComeInRoom : BasePacker
	{
		public const int _SIZE = 7;

		public uint _userID;

		public ushort roomID;

		public byte roomStation;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this._userID);
			base.unpackField(ref this.roomID);
			base.unpackField(ref this.roomStation);
		}
	}
}
