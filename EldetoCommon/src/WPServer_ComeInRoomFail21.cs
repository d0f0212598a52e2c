/*
 * Incoming two-byte notice that entering a game failed. unpackMsgBody reads the failure-state
 * byte, then the byte that flags whether to show the recharge dialog.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 进入游戏失败的返回通知
  /// 失败状态标志
  /// 需要显示充值对话框标志
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_ComeInRoomFail21 : BasePacker
  {
    public const int _SIZE = 2;  // = sizeof(byte)*2;

    public byte bState;  // 失败状态
    public byte bShowChargeDialog;  // -1 :显示充值对话框


    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref bState);
      unpackField(ref bShowChargeDialog);
    }
  }
}
