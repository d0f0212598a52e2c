/*
 * Reads the one-byte result the server sends for a failed room entry, and exposes it both raw as
 * bState and cast to the STATE enum.
 */
namespace Eldeto.Common
{
	public class WPServer_ComeInRoomFail : BasePacker
	{
		/// <summary>
		/// Values run from 0 to 23 in declaration order, plus 255; for example, a bState of 14 maps
		/// to FAIL_PSW_FAIL.
		/// </summary>
		public enum STATE
		{
			SUCCESS,
			FAIL_ALREADYUSER,
			FAIL_NALLOW_SCORE_L,
			FAIL_NALLOW_SCORE_H,
			FAIL_NALLOW_RUNAWAY_H,
			FAIL_NALLOW_CUT_H,
			FAIL_NALLOW_NETSPEED_H,
			FAIL_NALLOW_IP_H,
			FAIL_USER_SCORE_L,
			FAIL_USER_SCORE_H,
			FAIL_USER_RUNAWAY_H,
			FAIL_USER_CUT_H,
			FAIL_USER_NETSPEED_H,
			FAIL_USER_IP_H,
			FAIL_PSW_FAIL,
			FAIL_YOURSCORE_L,
			FAIL_NOPLAYING,
			FAIL_LOWPOINT,
			FAIL_GAMEBEGIN,
			FAIL_NOUSER,
			FAIL_WATCHERSFULL,
			FAIL_QUENEING,
			FAIL_MUST_QUENE,
			FAIL_FULL,
			FAIL_FAIL = 255
		}

		public const int _SIZE = 1;

		public byte bState;

		public WPServer_ComeInRoomFail.STATE State
		{
			get
			{
				return (WPServer_ComeInRoomFail.STATE)this.bState;
			}
		}

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.bState);
		}

		public override string ToString()
		{
			// A byte with no named value, such as 30, prints as the number in both slots, giving
			// "30(30)".
			return string.Format("{0}: {1}({2})", new object[]
			{
				base.ToString(),
				this.bState,
				this.State
			});
		}
	}
}
