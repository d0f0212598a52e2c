/*
 * Incoming five-byte deposit reply: the 4-byte deposited amount, then a 1-byte result code.
 * Success is true only for result 0, the same rule as the withdrawal reply.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_Bank_SaveMoney_Result : BasePacker
  {
    public const int _SIZE = 5;  // = sizeof(int)+sizeof(char)  

    public int iSaveValue;    //!< 存入数量
    public byte byResult; //!< 结果

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iSaveValue);
      unpackField(ref byResult);
    }

    public bool Success
    {
      get { return byResult == 0; }
    }
  }
}
