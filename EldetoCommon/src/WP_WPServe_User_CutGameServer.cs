/*
 * Packs a single byRequest byte as the whole one-byte body.
 */
namespace Eldeto.Common
{
	public class WP_WPServe_User_CutGameServer : BasePacker
	{
		public const int _SIZE = 1;

		public byte byRequest;

		protected override void packMsgBody()
		{
			base.packField(this.byRequest);
		}
	}
}
