/*
 * Reads a single byte, bShowChargeDialog, as the whole message body.
 */
namespace Eldeto.Common
{
	public class WPServer_YouLeftRoom_Score : BasePacker
	{
		public const int _SIZE = 1;

		public byte bShowChargeDialog;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.bShowChargeDialog);
		}
	}
}
