using System;
using System.Collections.Generic;
using Eldeto.Common;

namespace Eldeto.gd
{
    public class sSetTimerGD : BasePacker
    {
        /// <summary>
        /// 49 = 1 + 4 + 4 + 1 + 1 + 22 + 16, if each Boolean packs as one byte.
        /// </summary>
        public const Int32 _SIZE = 49;
        public Byte seat;         // 倒计时用户
        public UInt32 timerid;
        public UInt32 second;     // 倒计时时间
        public Boolean useui;
        public Boolean pause;
        public Byte[] clock = new Byte[22];
        public UInt16[] reserve = new UInt16[8];

        /// <summary>
        /// timerid is taken as UInt16 but stored as UInt32, so values set here stay within
        /// 0..65535.
        /// </summary>
        public sSetTimerGD(Byte seat = 0, UInt16 timerid = 0, UInt32 second = 0, 
            Boolean useui = false, Boolean pause = false, Byte[] clock = null, UInt16[] reserve = null)
		{
			this.seat = seat;
			this.timerid = timerid;
			this.second = second;
			this.useui = useui;
			this.pause = pause;
            // CopyTo throws if clock has more than 22 entries or reserve more than 8. Shorter
            // arrays leave the remaining entries zero.
            if (clock != null) clock.CopyTo(this.clock, 0);
            if (reserve != null) reserve.CopyTo(this.reserve, 0);
		}

        protected override void packMsgBody()
        {
            this.packField(this.seat);
            this.packField(this.timerid);
            this.packField(this.second);
            this.packField(this.useui);
            this.packField(this.pause);
            this.packField(this.clock);
            this.packField(this.reserve);
        }
        protected override void unpackMsgBody()
        {
            this.unpackField(ref this.seat);
            this.unpackField(ref this.timerid);
            this.unpackField(ref this.second);
            this.unpackField(ref this.useui);
            this.unpackField(ref this.pause);
            this.unpackField(this.clock);
            this.unpackField(this.reserve);
        }
        public override String ToString()
        {
            return String.Format("{0}: seat={1}, seconds={2}", base.ToString(), seat, second);
        }
    }
}
