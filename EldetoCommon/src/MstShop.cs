/*
 * Defines fixed-layout binary messages for shop, stock and VIP traffic. Request classes override
 * packMsgBody to write their fields in a fixed order, and response classes override unpackMsgBody
 * to read fields back in a fixed order. Where the field sizes are shown, _SIZE equals their byte
 * sum; for the stock request that is 4+4+32=40. Text travels in fixed-size byte arrays exposed
 * through UTF-8 string properties. List responses read a count byte and a flag byte, then a raw
 * buffer that typed entries are parsed from.
 */
using System;
using System.Collections.Generic;

namespace Eldeto.Common
{
    [Serializable]
    public  class ShopUnitData : PropConfigUnitData
    {
        public const int _SIZE = 896;

        /// <summary>
        /// Does no parsing of its own and hands the raw bytes and their length straight to
        /// PropConfigUnitData.
        /// </summary>
        public ShopUnitData(byte[] data, int dataLen)
            : base(data, dataLen)
        {
        }
    }

    #region Wp
    [Serializable]
    public class WPServer_VIPConfigReq : BasePacker
    {
        public const int _SIZE = 8; //8

        public Int32 iParam1;
        public Int32 iParam2;
        /// <summary>
        /// The packField call order is the wire layout, so reordering these calls changes which
        /// value the receiver reads in each slot.
        /// </summary>
        protected override void packMsgBody()
        {
            packField(iParam1);
            packField(iParam2);
        }

        public WPServer_VIPConfigReq(int param1 = 0, int param2 = 0)
        {
            iParam1 = param1;
            iParam2 = param2;
        }
        public override string ToString()
        {
            return string.Format("{0}: param1={1}, param2={2}", base.ToString(),
                iParam1, iParam2);
        }
    }
    [Serializable]
    public class WPServer_ConfigVIPRightInfo : HeadBodyTail<VIPRight>
    {
        public const Int32 _SIZE = 1024;

        public int iVer;

        /// <summary>
        /// bNum, flag and buff are inherited from HeadBodyTail, and iVer is read between the flag
        /// and the buffer. This order must match the sender's layout byte for byte.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(ref bNum);
            unpackField(ref flag);
            unpackField(ref iVer);
            unpackField(buff);
        }
        public override string ToString()
        {
            return string.Format("{0}: iVer={1}", base.ToString(), iVer);
        }

    }

    [Serializable]
    public class WPServer_ConfigVIPCardInfo : HeadBodyTail<VIPCard>
    {
        public const Int32 _SIZE = 1024;

        public int iVer;

        /// <summary>
        /// Same layout as the VIP right message (count, flag, iVer, then buffer), with VIPCard as
        /// the entry type.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(ref bNum);
            unpackField(ref flag);
            unpackField(ref iVer);
            unpackField(buff);
        }
        public override string ToString()
        {
            return string.Format("{0}: iVer={1}", base.ToString(), iVer);
        }

    }
    #endregion

    #region wp stock
    [Serializable]
    public class WPServer_ShopStockReq : BasePacker
    {
        public const Int32 _SIZE = 40;//32+8

        public Int32 iType;
        public Int32 iParam1;

        /// <summary>
        /// Fixed 32-byte slot that is packed whole; the Carrier property reads and writes it as
        /// UTF-8 text.
        /// </summary>
        public Byte[] sCarrier = new Byte[32];

        public string Carrier
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(this.sCarrier);
            }
            set
            {
                // Copies the encoded bytes in at offset 0 without clearing the array, so bytes
                // from an earlier, longer value stay after the new text.
                Utils.Utf8StringToUtf8Bytes(value).CopyTo(this.sCarrier, 0);
            }
        }

        protected override void packMsgBody()
        {
            packField(iType);
            packField(iParam1);
            packField(sCarrier);
        }

        /// <summary>
        /// The version argument is stored through the Carrier property, so it ends up in the
        /// sCarrier bytes.
        /// </summary>
        public WPServer_ShopStockReq(int type, string version, int param1)
        {
            iType = type;
            iParam1 = param1;
            Carrier = version;
        }
        public override string ToString()
        {
            return string.Format("{0}: iType={1}, iParam1={2}, version={3}", base.ToString(),
                iType, iParam1, Carrier);
        }
    }

    [Serializable]
    public class ShopStockUnit : BasePacker
    {
        public const Int32 _SIZE = 16;
        public int id;//道具id
        public Int32 iStock;//库存
        public Int32 iStockTotal;//库存总
        public Int32 iPeriod;

        /// <summary>
        /// Four Int32 reads in this order give the 16 bytes of _SIZE.
        /// </summary>
        protected override void unpackMsgBody()
        {
            unpackField(ref this.id);
            unpackField(ref this.iStock);
            unpackField(ref this.iStockTotal);
            unpackField(ref this.iPeriod);
        }
        public override string ToString()
        {
            return string.Format("{0}: id={1}, iStock={2}, iStockTotal={3},iPeriod={4}", base.ToString(),
              this.id, iStock, iStockTotal, iPeriod);
        }
    }


    [Serializable]
    public class WPServer_ShopStockListResp : BasePacker
    {
        /// <summary>
        /// Two bytes for iNum and flag, four for iType, plus the 1024-byte entry buffer, giving
        /// 1030.
        /// </summary>
        public const Int32 _SIZE = 2+4+1024;

        public byte iNum;
        public byte flag;
        public Int32 iType;

        public Byte[] strBuff = new Byte[1024];
        /// <summary>
        /// Not cached; each read passes strBuff and iNum to ItemsHelper.GetItems, so every access
        /// builds a new list from the buffer.
        /// </summary>
        public List<ShopStockUnit> Items
        {
            get
            {
                return ItemsHelper.GetItems<ShopStockUnit>(this.strBuff, this.iNum);
            }
        }
     
        protected override void unpackMsgBody()
        {
            unpackField(ref this.iNum);
            unpackField(ref this.flag);
            unpackField(ref this.iType);
            unpackField(this.strBuff);
        }
        public override string ToString()
        {
            string str =string.Format("{0}: num={1}, flag={2}, iType={3}", base.ToString(),
                    this.iNum, this.flag, this.iType);

            // Logs every parsed entry as a side effect, but the returned string holds only the
            // header fields.
            foreach (ShopStockUnit item in Items)
            {
                Debug.Log(item.ToString());
                Debug.Log("-+++->>id={0}, iStock={1}, iStockTotal={2},iPeriod={3}", item.id, item.iStock, item.iStockTotal, item.iPeriod);
            }

            return str;
        }

        /// <summary>
        /// Each value is a separate bit (0x02, 0x04, 0x08), so one flag byte can carry more than
        /// one of them.
        /// </summary>
        public enum Flag_TYPE
        {
            eFlag_Head = 0x02,
            eFlag_Body = 0x04,
            eFlag_Tail = 0x08,
        }
        
    }


    #region 携带参数 购买

    [Serializable]
    public class WPServer_ShopBuyWithStrReq : BasePacker
    {
        /// <summary>
        /// The id Int32 plus the 32-byte carrier and 512-byte userinfo arrays.
        /// </summary>
        public const Int32 _SIZE = 4 + 32 + 512;

        public int id;
        public Byte[] carrier = new Byte[32];
        public Byte[] userinfo = new Byte[512];

        public string Carrier
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(this.carrier);
            }
            set
            {
                // Passes one less than the array length as the second argument, unlike the stock
                // request setter, which passes only the string.
                Utils.Utf8StringToUtf8Bytes(value, this.carrier.Length - 1).CopyTo(this.carrier, 0);
            }
        }
        public string Userinfo
        {
            get
            {
                return Utils.Utf8BytesToUtf8String(this.userinfo);
            }
            set
            {
                Utils.Utf8StringToUtf8Bytes(value, this.userinfo.Length - 1).CopyTo(this.userinfo, 0);
            }
        }
        /// <summary>
        /// Packed order is id, carrier, userinfo, even though the constructor takes userinfo before
        /// carrier.
        /// </summary>
        protected override void packMsgBody()
        {
            packField(this.id);
            packField(this.carrier);
            packField(this.userinfo);
        }

        /// <summary>
        /// The parameter named type is stored in id. Callers must pass userinfo second and carrier
        /// third.
        /// </summary>
        public WPServer_ShopBuyWithStrReq(int type,string userinfo, string carrier)
        {
            this.id = type;
            this.Carrier = carrier;
            this.Userinfo = userinfo;
        }
        public override string ToString()
        {
            return string.Format("{0}: id={1}, carrier={2}, userinfo={3}", base.ToString(), id, Carrier, Userinfo);
        }
    }
    #endregion
    #endregion
 
    #region 2015VIP版本改版：元宝福利包service

    /// <summary>
    /// 用户元宝信息查询（充值记录）消息
    /// </summary>
    [Serializable]
    public class WPServer_UserGoldIngotsReq : BasePacker
    {
        /// <summary>
        /// Two reserved Int32 fields; the constructor defaults both to zero.
        /// </summary>
        public const Int32 _SIZE = 8; //8

        //保留字段
        public Int32 iReserved1;
        public Int32 iReserved2;

        protected override void packMsgBody()
        {
            packField(iReserved1);
            packField(iReserved2);
        }

        public WPServer_UserGoldIngotsReq(int res1 = 0, int res2 = 0)
        {
            iReserved1 = res1;
            iReserved2 = res2;
        }
    }


    /// <summary>
    /// 用户是否可领返利（元宝大礼包返利状态查询）消息
    /// </summary>
    [Serializable]
    public class WPServer_UserGoldIngotsBackStatReq : BasePacker
    {
        /// <summary>
        /// Same 8-byte body as the gold ingot request: two reserved Int32 fields packed in order.
        /// </summary>
        public const Int32 _SIZE = 8; //8

        //保留字段
        public Int32 iReserved1;
        public Int32 iReserved2;

        protected override void packMsgBody()
        {
            packField(iReserved1);
            packField(iReserved2);
        }

        public WPServer_UserGoldIngotsBackStatReq(int res1 = 0, int res2 = 0)
        {
            iReserved1 = res1;
            iReserved2 = res2;
        }

    }

    #endregion

}
