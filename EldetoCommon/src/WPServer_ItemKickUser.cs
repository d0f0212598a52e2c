/*
 * Request and reply for removing a user with an item. The request packs a target user ID and a
 * reserved int under SUB_WPSERVER_ITEM_KICKUSER_REQ, and the reply unpacks the target ID and a
 * result int. Both bodies are 8 bytes: a 4-byte uint followed by a 4-byte int.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// C->S 请求T人结构
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_ItemKickUserReq : BasePacker
  {
    public const int _SIZE = 8;  // = sizeof(int)*2;

    public uint iTargetUserID;  // T除对象
    public int iReserved;  // 保留参数

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(iTargetUserID);
      packField(iReserved);
    }

    public WPServer_ItemKickUserReq()
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_FUNCTION, GAMELOGON_COMMAND.SUB_WPSERVER_ITEM_KICKUSER_REQ)
    {
    }

    /// <summary>
    /// res goes into iReserved, which packMsgBody sends unchanged after the target ID.
    /// </summary>
    public WPServer_ItemKickUserReq(uint userId, int res)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_FUNCTION, GAMELOGON_COMMAND.SUB_WPSERVER_ITEM_KICKUSER_REQ)
    {
      iTargetUserID = userId;
      iReserved = res;
    }
  }

  /// <summary>
  /// S->C T人结构
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_ItemKickUserResp : BasePacker
  {
    public const int _SIZE = 8;  // = sizeof(int)*2;

    public uint iTargetUserID;    // T除对象
    public int iResult;  // 保留参数

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iTargetUserID);
      unpackField(ref iResult);
    }


    public bool Success
    {
      get { return !(iResult == 0); }
    }

    public override string ToString()
    {
      // Uses GetType() instead of base.ToString(), so the output starts with the runtime type name
      // only.
      return string.Format("{0}: {1},{2}({3})", GetType(), iTargetUserID, iResult, Success);
    }
  }
}
