/*
 * Reads a fixed four-byte room entry, two 16-bit values unpacked in the order shown; _SIZE is 2 +
 * 2.
 */
namespace Eldeto.Common
{
	public class ST_Simple_RoomInfo : BasePacker
	{
		public const int _SIZE = 4;

		public ushort wActID;

		public ushort wUsers;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.wActID);
			base.unpackField(ref this.wUsers);
		}
	}
}
