/*
 * Incoming 256-byte general hint. unpackMsgBody fills the private buffer, and HintString decodes
 * it through Utils on each read, so ToString shows the decoded text after the base description.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 通用提示消息
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WP_WPServer_Hint_Msg : BasePacker
  {
    public const int _SIZE = 256;

    private byte[] hintStr = new byte[256];  ///提示文字

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(hintStr);
    }

    public string HintString
    {
      get { return Utils.Utf8BytesToUtf8String(hintStr); }
    }

    public override string ToString()
    {
      return string.Format("{0}: {1}", base.ToString(), HintString);
    }
  }
}
