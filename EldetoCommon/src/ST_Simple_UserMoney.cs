/*
 * Reads an eight-byte pair of user ID and money, in that order; _SIZE is 4 + 4.
 */
namespace Eldeto.Common
{
	public class ST_Simple_UserMoney : BasePacker
	{
		public const int _SIZE = 8;

		public uint userID;

		public int Money;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.userID);
			base.unpackField(ref this.Money);
		}
	}
}
