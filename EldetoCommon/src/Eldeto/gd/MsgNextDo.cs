using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	public class MsgNextDo : BasePacker
	{
		/// <summary>
		/// 8 bytes: a 4-byte _Do plus two 2-byte arrays.
		/// </summary>
		public const Int32 _SIZE = 8;

		public Int32 _Do;
		public Byte[] users = new Byte[2];
		public Byte[] usersRet = new Byte[2];

		protected override void unpackMsgBody()
		{
			unpackField(ref this._Do);
			unpackField(this.users);
			unpackField(this.usersRet);
		}

		/// <summary>
		/// Plain cast with no range check, so unknown codes show as bare numbers.
		/// </summary>
		public NextDo Do
		{
			get
			{
				return (NextDo)this._Do;
			}
		}

		public override String ToString()
		{
			return String.Format("{0}: {1}({2}), users={3}, usersRet={4}", base.ToString(), this._Do, this.Do, Utils.AryToString(this.users, false), Utils.AryToString(this.usersRet, false));
		}
	}
}
