/*
 * Packs byMoneyType and byUserType as a two-byte body; OP1 and OP2 name their values, each
 * starting at 0.
 */
namespace Eldeto.Common
{
	public class WP_MSG_ID_Request_UserMoney : BasePacker
	{
		public enum OP1
		{
			EM_MONEY,
			EM_SCORE
		}

		public enum OP2
		{
			EM_SEAT_USER,
			EM_ALL_USER
		}

		public const int _SIZE = 2;

		public byte byMoneyType;

		public byte byUserType;

		protected override void packMsgBody()
		{
			base.packField(this.byMoneyType);
			base.packField(this.byUserType);
		}
	}
}
