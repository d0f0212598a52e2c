/*
 * Holds a private chat line between two user IDs with an RGB colour; ChatString reads and writes
 * the 256-byte buffer through the GBK conversions of Utils, passing a limit of Length - 1.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
	public class WP_MSG_ID_Private_Chat : BasePacker
	{
		public uint dwSrcUser;

		public uint dwDestUser;

		public byte r;

		public byte g;

		public byte b;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
		public byte[] strData = new byte[256];

		public string ChatString
		{
			get
			{
				return Utils.GBKBytesToUtf8String(this.strData);
			}
			set
			{
				Utils.Utf8StringToGBKBytes(value, this.strData.Length - 1).CopyTo(this.strData, 0);
			}
		}
	}
}
