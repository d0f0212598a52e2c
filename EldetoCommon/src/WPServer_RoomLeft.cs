/*
 * Packs a single request byte, set only through the constructor, as a one-byte body.
 */
namespace Eldeto.Common
{
	public class WPServer_RoomLeft : BasePacker
	{
		public const int _SIZE = 1;

		public byte byRequest;

		public WPServer_RoomLeft(byte request)
		{
			this.byRequest = request;
		}

		protected override void packMsgBody()
		{
			base.packField(this.byRequest);
		}
	}
}
