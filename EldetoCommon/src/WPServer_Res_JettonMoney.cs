/*
 * Incoming 12-byte reply to the chip request. unpackMsgBody reads the result, the chips the user
 * carries, then the chips in the bank. Success holds only for result 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  [Serializable, StructLayout(LayoutKind.Sequential, Pack=MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Res_JettonMoney : BasePacker
  {
    public enum _RES
    {
      eSuccess = 0,
      eFail = -1,
    }
    public const int _SIZE = 12;  // = sizeof(int)*3

    /// <summary>
    /// 请求筹码结果
    /// </summary>
    public int iRes;

    /// <summary>
    /// 用户身上筹码
    /// </summary>
    public int iJettonMoney;

    /// <summary>
    /// 银行里的筹码
    /// </summary>
    public int iBankMoney;

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iRes);
      unpackField(ref iJettonMoney);
      unpackField(ref iBankMoney);
    }

    public bool Success { get { return iRes == 0; } }
  }
}
