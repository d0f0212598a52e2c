/*
 * Reads one nine-byte table-user record; _SIZE is 4 + 1 + 4 for the three fields, unpacked in
 * declaration order.
 */
namespace Eldeto.Common
{
	public class ST_Simple_TableUser : BasePacker
	{
		public const int _SIZE = 9;

		public uint userID;

		public byte byStates;

		public int Money;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.userID);
			base.unpackField(ref this.byStates);
			base.unpackField(ref this.Money);
		}
	}
}
