/*
 * Incoming six-byte reply with a 4-byte result followed by a 2-byte online player count. Success
 * is true only when iRes is 0, and wUserNum can hold at most 65535.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable, StructLayout(LayoutKind.Sequential, Pack=MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Resp_GameUser_Num : BasePacker
  {
    public const int _SIZE = 6;  // = sizeof(int) + sizeof(ushort)
    public enum _RES
    {
      eFail = -1,
      eSuccess = 0,
    }

    /// <summary>
    /// 调用结果
    /// </summary>
    public int iRes;

    /// <summary>
    /// 游戏在线人数
    /// </summary>
    public ushort wUserNum;

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iRes);
      unpackField(ref wUserNum);
    }

    public bool Success
    {
      get { return iRes == 0; }
    }
  }
}
