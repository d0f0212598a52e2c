using System;
using Eldeto.Common;

namespace Eldeto.gd
{
	/// <summary>
	/// 玩家出牌结果
	/// </summary>
	public class sPlayResult : BasePacker
	{
		public const Int32 _SIZE = 1;
		public PlayFailResult FailReason { get { return _FailReason; } }

		private readonly String[] FAIL_INFO = new[]
		{
			"玩家打出手中不存在的牌",
			"玩家出牌不合理(牌型不一致/出牌比之前的牌小)",
			"玩家在非出牌阶段出牌",
			"还没轮到该玩家出牌",
			"牌数据非法",
		};

		public String FailInfo
		{
			get
			{
				// The table index is the enum value, so FAIL_INFO must follow PlayFailResult's
				// order. Codes at or past its length give "UNKNOWN ERROR".
				return (Byte)_FailReason >= FAIL_INFO.Length   // 在定义范围外了
					? "UNKNOWN ERROR"
					: FAIL_INFO[(Byte)_FailReason];
			}
		}

		private PlayFailResult _FailReason;

		protected override void unpackMsgBody()
		{
			unpackField(ref _FailReason);
		}
	}
}
