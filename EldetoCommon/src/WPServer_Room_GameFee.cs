/*
 * Incoming 16-byte record of four ints, read in the order round time, total time, round fee, total
 * fee. The read order alone decides which int is which, so swapping two calls would swap round and
 * total values.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 本局/累计游戏时间，本局/累计游戏费，来自WPServer_ComeInRoom，16 Bytes
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Room_GameFee : BasePacker
  {
    public const int _SIZE = 16;  // = sizeof(int) * 4;

    public int iRoundGameTime;  /// 本局游戏时间
    public int iTotalGameTime;  /// 累计游戏时间
    public int iRoundGameFee;  /// 本局游戏费
    public int iTotalGameFee;  /// 累计游戏费

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iRoundGameTime);
      unpackField(ref iTotalGameTime);
      unpackField(ref iRoundGameFee);
      unpackField(ref iTotalGameFee);
    }
  }
}
