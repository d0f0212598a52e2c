/*
 * Packs and unpacks the same one-byte byRequest, so the class serves both sending and receiving,
 * and ToString prints that byte.
 */
namespace Eldeto.Common
{
	public class WPServer_YouLeftRoom : BasePacker
	{
		public const int _SIZE = 1;

		public byte byRequest;

		protected override void packMsgBody()
		{
			base.packField(this.byRequest);
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.byRequest);
		}

		public override string ToString()
		{
			return string.Format("{0}: byRequest={1}", base.ToString(), this.byRequest);
		}
	}
}
