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
		public byte[] strData;

		public string ChatString
		{
			get
			{
				return Utils.GBKBytesToUtf8String(this.strData);
			}
			set
			{
				Utils.Utf8StringToGBKBytes(value, 0).CopyTo(this.strData, 0);
			}
		}
	}
}
