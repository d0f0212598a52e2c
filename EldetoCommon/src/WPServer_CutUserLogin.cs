/*
 * Incoming four-byte body holding one user ID, which unpackMsgBody reads as a single uint to match
 * _SIZE.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_CutUserLogin : BasePacker
  {
    public const int _SIZE = 4;

    public uint userID;  // 用户 ID

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref userID);
    }
  }
}
