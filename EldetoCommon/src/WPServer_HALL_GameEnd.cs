/*
 * Reads only a one-byte roomID as the message body, matching a _SIZE of 1.
 */
namespace Eldeto.Common
{
	public class WPServer_HALL_GameEnd : BasePacker
	{
		public const int _SIZE = 1;

		public byte roomID;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.roomID);
		}
	}
}
