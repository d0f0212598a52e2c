/*
 * Outgoing one-byte body that carries a room position index; packMsgBody writes only byIndex,
 * matching _SIZE of 1.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_ClientRoomIndex : BasePacker
  {
    public const int _SIZE = 1;  // = sizeof(char);

    public byte byIndex;    //!< 位置

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(byIndex);
    }  
  }
}
