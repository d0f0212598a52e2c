/*
 * Incoming one-byte result of a bank password change. Success is true only when byResult is 0, and
 * every other byte value counts as failure.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_Bank_ChgPsw_Result : BasePacker
  {
    public const int _SIZE = 1;  // = sizeof(char)  

    public byte byResult;     //!< 结果

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref byResult);
    }

    public bool Success
    {
      get { return byResult == 0; }
    }
  }
}
