/*
 * Reads a 7-byte body of user ID, 16-bit roomID and one-byte roomStation, 4 + 2 + 1 bytes, and
 * ToString labels each value.
 */
namespace Eldeto.Common
{
	public class WP_WPServe_SelfComeInRoom : BasePacker
	{
		public const int _SIZE = 7;

		public uint userID;

		public ushort roomID;

		public byte roomStation;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.userID);
			base.unpackField(ref this.roomID);
			base.unpackField(ref this.roomStation);
		}

		public override string ToString()
		{
			return string.Format("{0}: userId={1}, room={2}, station={3}", new object[]
			{
				base.ToString(),
				this.userID,
				this.roomID,
				this.roomStation
			});
		}
	}
}
