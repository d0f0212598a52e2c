/*
 * Declares a user count and a 1024-byte list; the nested SInfo pairs a user ID with money.
 */
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
	public class WP_MSG_ID_Resp_UserMoney : BasePacker
	{
		public class SInfo : BasePacker
		{
			public uint userID;

			public int Money;
		}

		public ushort wUserNum;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
		public byte[] listInfo;
	}
}
