/*
 * Reads a one-byte userStation; _userStation is only a read-only alias of that field, and ToString
 * prints it as station.
 */
namespace Eldeto.Common
{
	public class WPServer_HALL_UserReady : BasePacker
	{
		public const int _SIZE = 1;

		public byte _userStation
		{
			get
			{
				return this.userStation;
			}
		}

		public byte userStation;

		protected override void unpackMsgBody()
		{
			base.unpackField(ref this.userStation);
		}

		public override string ToString()
		{
			return string.Format("{0}: station={1}", base.ToString(), this.userStation);
		}
	}
}
