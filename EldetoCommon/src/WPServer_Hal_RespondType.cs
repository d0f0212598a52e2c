/*
 * Packs and unpacks a single four-byte iType symmetrically; its OP enum defines only iNetSpeed,
 * which is 0.
 */
namespace Eldeto.Common
{
	public class WPServer_Hal_RespondType : BasePacker
	{
		public enum OP
		{
			iNetSpeed
		}

		public const int _SIZE = 4;

		public int iType;

		protected override void packMsgBody()
		{
			base.packField(this.iType);
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.iType);
		}
	}
}
