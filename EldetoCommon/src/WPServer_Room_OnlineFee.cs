/*
 * Incoming four-byte record of two signed shorts: the round value first and the running total
 * second, each ranging from -32768 to 32767.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 本局/累计上线费，来自WPServer_ComeInRoom，4 Bytes
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Room_OnlineFee : BasePacker
  {
    public const int _SIZE = 4;  // = sizeof(short) * 2;

    public short sRoundOnlineNum;  /// 本局
    public short sTotalOnlineNum;  /// 累计

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref sRoundOnlineNum);
      unpackField(ref sTotalOnlineNum);
    }
  }
}
