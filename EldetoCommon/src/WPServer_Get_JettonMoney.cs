/*
 * Outgoing six-byte request with a user ID and a game code; packMsgBody writes the 4-byte uint,
 * then the 2-byte ushort.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable, StructLayout(LayoutKind.Sequential, Pack=MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Get_JettonMoney : BasePacker
  {
    public const int _SIZE = 6;  // = sizeof(uint)+sizeof(short)

    public uint dwUserID;  //!< 用户ID
    public ushort wGameID;  //!< 游戏编码

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(dwUserID);
      packField(wGameID);
    }
  }
}
