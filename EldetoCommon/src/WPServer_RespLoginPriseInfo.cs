/*
 * Decodes one packet of the login reward table. flag marks the packet as first, middle or last,
 * and bNum says how many PerfectAwardUnit entries of the 1024-byte buffer are in use.
 * UpdateItemsAll passes the decoded entries to the static WPServer_RespLoginPriseInfoAll, which
 * collects them across packets.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    /// <summary>
    /// 登录奖励配置 WP_MSG_ID_RESP_LOGINPRISEINFO, 可分多包(flag: 0x02头 0x04中 0x08尾), 由UpdateItemsAll汇总
    /// </summary>
    [Serializable]
    public class WPServer_RespLoginPriseInfo : BasePacker
    {
        // 布局: flag, bNum, 然后bNum个PerfectAwardUnit(类型,ID,数量)
        public const int _SIZE = 1 + 1 + 1024; // 1026

        public byte flag;       // 开始和结束位标志
        public byte bNum;       // 本包奖励个数
        private byte[] buff = new byte[1024];

        public bool IsBegin
        {
            // Bit 0x02. A table that fits in one packet can set both begin and end; for example,
            // flag 0x0A makes IsBegin and IsEnd both true.
            get { return (flag & 0x02) != 0; }
        }

        public bool IsMiddle
        {
            get { return (flag & 0x04) != 0; }
        }

        public bool IsEnd
        {
            get { return (flag & 0x08) != 0; }
        }

        public List<PerfectAwardUnit> Items
        {
            get
            {
                // Each read calls GetItems on the buffer again, with bNum as the count.
                return ItemsHelper.GetItems<PerfectAwardUnit>(buff, bNum);
            }
        }

        protected override void unpackMsgBody()
        {
            unpackField(out flag);
            unpackField(out bNum);
            unpackField(buff);
        }

        public override string ToString()
        {
            // For flag 0x0A the text shows 0x0A(H|.|T).
            return FmtHelper.ToString(string.Format("{0}: flag=0x{1:X2}({2}|{3}|{4}), cnt={5}",
                base.ToString(), flag, IsBegin ? "H" : ".", IsMiddle ? "B" : ".", IsEnd ? "T" : ".", bNum), Items);
        }

        public void UpdateItemsAll()
        {
            // Call this once per received packet, in arrival order, because a begin packet resets
            // the collected list.
            WPServer_RespLoginPriseInfoAll.AddItems(Items, IsBegin, IsEnd);
        }
    }
}
