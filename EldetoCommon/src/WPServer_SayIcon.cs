// 发送动态表情
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 发送动态表情请求
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_SayIconReq : BasePacker
  {
    /// <summary>
    /// 8 bytes = the main icon ID int followed by the sub icon ID int.
    /// </summary>
    public const int _SIZE = 8;  // = sizeof(int)*2;
    public int iIconMainID;  /// 主 Icon ID
    public int iIconSubID;   /// 附 Icon ID

    /// <summary>
    /// The main ID is written before the sub ID, the same order in which WPServer_SayIcon reads
    /// them after the user ID.
    /// </summary>
    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(iIconMainID);
      packField(iIconSubID);
    }

    /// <summary>
    /// Leaves both icon IDs at 0 until the public fields are set.
    /// </summary>
    public WPServer_SayIconReq()
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_FUNCTION, GAMELOGON_COMMAND.SUB_WPSERVER_SAYICON_REQ)
    {
    }

    public WPServer_SayIconReq(int idMain, int idSub)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_FUNCTION, GAMELOGON_COMMAND.SUB_WPSERVER_SAYICON_REQ)
    {
      iIconMainID = idMain;
      iIconSubID = idSub;
    }

    public override string ToString()
    {
      // Joins the two icon IDs with "--".
      return string.Format("{0}: iconId={1}--{2}", base.ToString(), iIconMainID, iIconSubID);
    }
  }

  /// <summary>
  /// 发送动态表情请求应答
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_SayIconResp : BasePacker
  {
    /// <summary>
    /// 4 bytes = one result int. Per the field comment, 0 means sent, 1 means not enough coins and
    /// 2 means failure.
    /// </summary>
    public const int _SIZE = 4;  // = sizeof(int);

    public int iResult;           /// 返回结果，0:表示成功时发送 ，1:金币不足 ，2:失败
    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iResult);
    }


    public bool Result
    {
      get { return !(iResult == 0); }
    }

    public override string ToString()
    {
      return string.Format("{0}: {1}({2})", GetType(), iResult, Result);
    }
  }

  /// <summary>
  /// 发送动态表情结果
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_SayIcon : BasePacker
  {
    /// <summary>
    /// 12 bytes = 4-byte user ID + main icon ID + sub icon ID.
    /// </summary>
    public const int _SIZE = 12;  // = sizeof(int)*3;

    public uint dwUserID;  /// 用户ID
    public int iIconMainID;  /// 主 Icon ID
    public int iIconSubID;   /// 附 Icon ID

    /// <summary>
    /// Reads the user ID first, then the main and sub icon IDs.
    /// </summary>
    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref dwUserID);
      unpackField(ref iIconMainID);
      unpackField(ref iIconSubID);
    }

    public override string ToString()
    {
      // Starts with the runtime type name instead of the base text.
      return string.Format("{0}: {1},{2},{3}", GetType(), dwUserID, iIconMainID, iIconSubID);
    }
  }
}
