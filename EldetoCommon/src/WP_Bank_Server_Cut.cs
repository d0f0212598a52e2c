/*
 * Incoming one-byte notice that a server connection dropped. CutType maps byte 0 to the main
 * server and 1 to the game server, and ToString prints the raw byte beside that name.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_Bank_Server_Cut : BasePacker
  {
    public enum OP
    {
      EM_CUT_MAINSERVER = 0,  // 主服务器中断
      EM_CUT_GAMESERVER = 1,  // 游戏服中断
    }
    public const int _SIZE = 1;  // = sizeof(char)  

    public byte byCutType;    //!< 中断类型

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref byCutType);
    }


    /// <summary>
    /// Unchecked cast, so bytes other than 0 and 1 come through as unnamed OP values.
    /// </summary>
    public OP CutType
    {
      get { return (OP)byCutType; }
    }
    public override string ToString()
    {
      return string.Format("{0}: {1}({2})", base.ToString(), byCutType, CutType);
    }
  }
}
