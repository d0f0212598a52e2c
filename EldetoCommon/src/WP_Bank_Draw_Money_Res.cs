/*
 * Incoming five-byte withdrawal reply: a 4-byte remaining balance, then a 1-byte result, read in
 * that order. Success holds only when byResult is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 提取应答
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_Bank_Draw_Money_Res : BasePacker
  {
    public const int _SIZE = 5;  // = sizeof(int)+sizeof(char);

    public int iDrawValue;      //!< 结余数量
    public byte byResult;   //!< 结果

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iDrawValue);
      unpackField(ref byResult);
    }

    public bool Success
    {
      get { return byResult == 0; }
    }
  }
}
