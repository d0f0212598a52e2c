/*
 * Holds a room count and a ushort room array that is marshalled at OP._MAX_NUMS, 512, entries.
 */
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
	public class WPServer_Hal_PlayingRoomList : BasePacker
	{
		public enum OP
		{
			_MAX_NUMS = 512
		}

		public ushort wNums;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)OP._MAX_NUMS)]
		public ushort[] room;
	}
}
