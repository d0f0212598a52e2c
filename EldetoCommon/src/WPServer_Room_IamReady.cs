/*
 * Packs one request byte, byRequest, as the whole one-byte message body.
 */
namespace Eldeto.Common
{
	public class WPServer_Room_IamReady : BasePacker
	{
		public const int _SIZE = 1;

		public byte byRequest;

		protected override void packMsgBody()
		{
			base.packField(this.byRequest);
		}
	}
}
