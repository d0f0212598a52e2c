/*
 * Reads a 16-bit roomID and then a one-byte roomStation, 3 bytes in total, and ToString prints
 * both after the base text.
 */
namespace Eldeto.Common
{
	public class WP_WPServe_CutUser_Return : BasePacker
	{
		public const int _SIZE = 3;

		public ushort roomID;

		public byte roomStation;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.roomID);
			base.unpackField(ref this.roomStation);
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}, {2}", base.ToString(), this.roomID, this.roomStation);
		}
	}
}
