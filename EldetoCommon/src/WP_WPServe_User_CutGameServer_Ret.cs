/*
 * Reads a result byte, a user count byte and a 1024-byte list buffer, 1 + 1 + 1024 = 1026 bytes.
 */
namespace Eldeto.Common
{
	public class WP_WPServe_User_CutGameServer_Ret : BasePacker
	{
		public enum _RES
		{
			eSuccess,
			eFail = -1
		}

		public const int _SIZE = 1026;

		public byte byRes;

		public byte byUserNum;

		public byte[] listInfo = new byte[1024];

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.byRes);
			base.unpackField(ref this.byUserNum);
			base.unpackField(this.listInfo);
		}
	}
}
