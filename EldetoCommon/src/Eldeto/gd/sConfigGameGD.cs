using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 服务器配置信息
	/// </summary>
	public class sConfigGameGD : BasePacker
	{
		public const Int32 _SIZE = 82;
		/// <summary>
		/// Plain cast with no range check. A type byte outside emConfigType still converts.
		/// </summary>
		public emConfigType ConfigType
		{
			get
			{
				return (emConfigType)m_byType;
			}
		}
		public Byte m_byType;
		public Byte m_byUser;
		public Int32 m_bySecond;
		public Byte m_bySecIdx;     // 出牌秒数选项序号
		public Byte m_nBaseIdx;     // 底分选项序号
        public UInt32 m_nBaseScore;  // 当局底分
		public Int32[] m_nRates = new Int32[UserCount.COUNT_THREE];
		public Int32[] m_nTimes = new Int32[UserCount.COUNT_THREE];
        public Int32 m_nDefaultTime;   // 默认托管秒数
        public Int32 m_nCanPlayMoney;  // 允许登录1房间的最低金币数
        public Int32 m_nCanPlayRate;   // 允许登录1房间的最高倍率
        public Byte m_eCanPlayType;    // 登录模式：1-允许金币或倍率满足则进入房间 0-倍率/金币都满足时才进入房间
        public Byte m_eInGameCanPlayType; // 对局中IP登录模式：1-允许金币或倍率满足则进入房间 0-倍率/金币都满足时才进入房间
        public UInt32[] m_nReserve = new UInt32[8];

		/// <summary>
		/// Needed beside the all-optional constructor: new sConfigGameGD() binds here, because C#
		/// prefers the overload with no omitted optional parameters.
		/// </summary>
		public sConfigGameGD()
		{
		}

		/// <summary>
		/// The array fields are never reassigned here, so their lengths and the packed size stay
		/// fixed whatever arrays are passed.
		/// </summary>
		public sConfigGameGD(Byte byType = 0, Byte byUser = 0, Int32 bySecond = 0,
            Byte bySecIdx = 0, Byte nBaseIdx = 0, UInt32 nBaseScore = 0,
			Int32[] nRates = null, Int32[] nTimes = null,
            Int32 nDefaultTime = 0, Int32 nCanPlayMoney = 0, Int32 nCanPlayRate = 0,
            Byte eCanPlayType = 0, Byte eInGameCanPlayType = 0,
            UInt32[] nReserve = null)
		{
			this.m_byType = byType;
            this.m_byUser = byUser;
            this.m_bySecond = bySecond;
            this.m_bySecIdx = bySecIdx;
            this.m_nBaseIdx = nBaseIdx;
            this.m_nBaseScore = nBaseScore;
            ArrayCopy(nRates, this.m_nRates);
            ArrayCopy(nTimes, this.m_nTimes);
            this.m_nDefaultTime = nDefaultTime;
            this.m_nCanPlayMoney = nCanPlayMoney;
            this.m_nCanPlayRate = nCanPlayRate;
            this.m_eCanPlayType = eCanPlayType;
            this.m_eInGameCanPlayType = eInGameCanPlayType;
            ArrayCopy(nReserve, this.m_nReserve);
		}

		/// <summary>
		/// This list and unpackMsgBody must keep the same order and stay in step with _SIZE. Adding
		/// a field means editing both.
		/// </summary>
		protected override void packMsgBody()
		{
			packField(this.m_byType);
			packField(this.m_byUser);
			packField(this.m_bySecond);
			packField(this.m_bySecIdx);
			packField(this.m_nBaseIdx);
            packField(this.m_nBaseScore);
			packField(this.m_nRates);
			packField(this.m_nTimes);
            packField(this.m_nDefaultTime);
            packField(this.m_nCanPlayMoney);
			packField(this.m_nCanPlayRate);
			packField(this.m_eCanPlayType);
            packField(this.m_eInGameCanPlayType);
            packField(this.m_nReserve);
		}

		protected override void unpackMsgBody()
		{
			unpackField(ref this.m_byType);
			unpackField(ref this.m_byUser);
			unpackField(ref this.m_bySecond);
			unpackField(ref this.m_bySecIdx);
			unpackField(ref this.m_nBaseIdx);
            unpackField(ref this.m_nBaseScore);
			unpackField(this.m_nRates);
			unpackField(this.m_nTimes);
            unpackField(ref this.m_nDefaultTime);
            unpackField(ref this.m_nCanPlayMoney);
			unpackField(ref this.m_nCanPlayRate);
			unpackField(ref this.m_eCanPlayType);
            unpackField(ref this.m_eInGameCanPlayType);
            unpackField(this.m_nReserve);
		}

		public override String ToString()
		{
			return String.Format("{0}: type={1}({2}), station={3}/0, m_nBaseScore ={4}, m_nRates ={5}, m_bySecond={6}, play=({7} -- {8})",
				base.ToString(), this.m_byType, ConfigType, this.m_byUser,
                this.m_nBaseScore, this.m_nRates[0], this.m_bySecond, this.m_nReserve[0], this.m_nReserve[1]);
		}
	}
}
