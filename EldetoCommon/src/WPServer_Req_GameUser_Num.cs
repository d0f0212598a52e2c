/*
 * Outgoing two-byte request that asks for the online player count of one game; packMsgBody writes
 * only the ushort game code.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable, StructLayout(LayoutKind.Sequential, Pack=MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Req_GameUser_Num : BasePacker
  {
    public const int _SIZE = 2;  // = sizeof(ushort)

    public ushort wGameID;  /// 游戏编码

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(wGameID);
    }
  }
}
