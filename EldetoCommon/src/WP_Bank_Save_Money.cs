/*
 * Outgoing four-byte bank deposit request whose body is the single int amount written by
 * packMsgBody.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_Bank_Save_Money : BasePacker
  {
    public const int _SIZE = 4;  // = sizeof(int)  

    public int iSaveValue;  //!< 存入数量

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(iSaveValue);
    }
  }
}
