/*
 * Incoming three-byte room-state update: a one-byte position index, then a ushort of room
 * information, read in that order to match _SIZE of 3.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 刷新房间状态
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_UpdateRoomState : BasePacker
  {
    public const int _SIZE = 3;  // =sizeof(char) + sizeof(short)

    public byte byIndex;    //!< 位置
    public ushort iRoomInfo;   //!< 房间信息

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref byIndex);
      unpackField(ref iRoomInfo);
    }
  }
}
