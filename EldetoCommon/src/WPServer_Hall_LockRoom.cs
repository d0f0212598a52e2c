/*
 * Packs a single 16-bit roomID for sending; _SIZE is 2.
 */
namespace Eldeto.Common
{
	public class WPServer_Hall_LockRoom : BasePacker
	{
		public const int _SIZE = 2;

		public ushort roomID;

		protected override void packMsgBody()
		{
			base.packField(this.roomID);
		}
	}
}
