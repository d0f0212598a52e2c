using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 托管设置
	/// </summary>
	public class MsgSetTrust : BasePacker
	{
		public const Int32 _SIZE = 2;
		public Byte m_IsTrust = 0; // 是否设置为托管状态
		public Byte m_byUser = 0; // 用户ID

		/// <summary>
		/// Any nonzero byte counts as trust on, not only 1.
		/// </summary>
		public bool InTrustState
		{
			get
			{
				return m_IsTrust != (byte)0;
			}
		}

		/// <summary>
		/// Two bytes, trust flag then user, matching _SIZE and the unpack order.
		/// </summary>
		protected override void packMsgBody()
		{
			packField(this.m_IsTrust);
			packField(this.m_byUser);
		}

		protected override void unpackMsgBody()
		{
			unpackField(ref this.m_IsTrust);
			unpackField(ref this.m_byUser);
		}

		public override String ToString()
		{
			return String.Format("{0}: isTrust={1}, user={2}", base.ToString(), this.m_IsTrust, this.m_byUser);
		}
	}
}
