/*
 * Incoming eight-byte notice that a user left the game: a uint user ID, then an int reason code,
 * where EM_LEAVE_ITEMKICK (1) marks removal by an item. iReason stays a raw int and is not cast to
 * the enum here. Description simply returns ToString, which prints the runtime type name, the user
 * ID and the reason.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 用户离开游戏，扩展
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_WPServer_UserLeftRoomEx : BasePacker
  {
    public enum EM_LEAVE_TYPE
    {
      EM_LEAVE_ITEMKICK = 1,  // 道具T人
    }
    public const int _SIZE = 8;  // = sizeof(int)*2;

    public uint dwUserID;  // 用户 ID
    public int iReason;  // 离开原因

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref dwUserID);
      unpackField(ref iReason);
    }

    public override string ToString()
    {
      return string.Format("{0}: {1},{2}", GetType(), dwUserID, iReason);
    }

    public string Description
    {
      get { return ToString(); }
    }
  }
}
