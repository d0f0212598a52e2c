/*
 * Holds room entry limits and permission flags, such as minimum score, score difference, cut and
 * run-away caps, network speed and IP limits, as public fields.
 */
namespace Eldeto.Common
{
	public class WPServer_Config29 : BasePacker
	{
		public enum OP
		{
			_PSW_LEN = 17
		}

		public int lMinScore;

		public byte bUpdateGamePSW;

		public ushort wDifScore;

		public byte bMaxCut;

		public byte bLimitIP_3;

		public ushort wMinNetSpeed;

		public byte bLimitIP;

		public byte bAllowInvite;

		public byte bMaxRunAway;

		public byte bAllowPrivateChat;

		public string GamePSW
		{
			get
			{
				return "<TODO>";
			}
		}
	}
}
