/*
 * Outgoing 24-byte bank withdrawal: a 4-byte amount followed by the 20-byte password buffer, which
 * callers fill in place before packing.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_Bank_Draw_Money : BasePacker
  {
    public const int _SIZE = 24;  // = sizeof(int)+sizeof(byte)*20;

    public int iDrawValue;  //!< 提取数量
    public byte[] strBankPassword = new byte[20];  //!< 银行密码

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(iDrawValue);
      packField(strBankPassword);
    }
  }
}
