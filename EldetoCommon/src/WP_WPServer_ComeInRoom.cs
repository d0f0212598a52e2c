/*
 * Packs a 16-bit roomID and a one-byte roomStation, 3 bytes, for sending. The two-argument
 * constructor fills them from its table and chair arguments, and the empty constructor leaves both
 * at 0.
 */
namespace Eldeto.Common
{
	public class WP_WPServer_ComeInRoom : BasePacker
	{
		public const int _SIZE = 3;

		public ushort roomID;

		public byte roomStation;

		public WP_WPServer_ComeInRoom(ushort idTable, byte idChair)
		{
			this.roomID = idTable;
			this.roomStation = idChair;
		}

		public WP_WPServer_ComeInRoom()
		{
		}

		protected override void packMsgBody()
		{
			base.packField(this.roomID);
			base.packField(this.roomStation);
		}

		public override string ToString()
		{
			return string.Format("{0}: room={1}, station={2}", base.ToString(), this.roomID, this.roomStation);
		}
	}
}
