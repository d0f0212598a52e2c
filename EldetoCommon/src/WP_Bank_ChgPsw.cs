/*
 * Outgoing 40-byte bank password change. packMsgBody writes the 20-byte old-password buffer, then
 * the 20-byte new one; callers fill the public arrays directly.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable]
  [StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_Bank_ChgPsw : BasePacker
  {
    public const int _SIZE = 40;  // = sizeof(char)*20*2;

    public byte[] strOldPsw = new byte[20];    // 旧银行密码
    public byte[] strNewPsw = new byte[20];    // 新银行密码

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(strOldPsw);
      packField(strNewPsw);
    }
  }
}
