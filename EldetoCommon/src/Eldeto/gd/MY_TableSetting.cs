using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 桌子属性
	/// </summary>
	public class MY_TableSetting : BasePacker
	{
		public const Int32 _SIZE = 256;
		public Byte[] strDat = new Byte[_SIZE];

		/// <summary>
		/// Reads one fixed 256-byte block. Its contents are not interpreted here.
		/// </summary>
		protected override void unpackMsgBody()
		{
			unpackField(this.strDat);
		}
	}
}
