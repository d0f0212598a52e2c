/*
 * Incoming 20-byte reply after an item operation: five ints read in the order operation, item,
 * count, target user and result. OptType casts iOpt to the nested enum, and Success is true only
 * when iResult is 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 道具购买操作后的应答协议
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_ItemActionResp : BasePacker
  {
    public const int _SIZE = 20;  // = sizeof(int)*5;

    /// <summary>
    /// 购买道具类型
    /// </summary>
    public enum EM_ITEMOPT_TYPE
    {
      BUY = 0,
      PRESENT = 1,
      AWARD = 2, //系统奖励
    }

    public int iOpt;  // 操作方式，EM_ITEMOPT_TYPE
    public int iItemID;  // 购买ID
    public int iItemNum;  // 购买数量
    public int iUserID;  // 表情对象
    public int iResult;  // 结果 0:成功 1:金币不足 2:用户超限 3:道具超限 4:道具对象丢失 255:失败

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iOpt);
      unpackField(ref iItemID);
      unpackField(ref iItemNum);
      unpackField(ref iUserID);
      unpackField(ref iResult);
    }


    /// <summary>
    /// Unchecked cast, so an iOpt outside 0 to 2 comes through as an unnamed enum value.
    /// </summary>
    public EM_ITEMOPT_TYPE OptType
    {
      get { return (EM_ITEMOPT_TYPE)iOpt; }
    }
    public bool Success
    {
      get { return iResult == 0; }
    }

    public override string ToString()
    {
      // Prints the raw numbers only, not the enum name.
      return string.Format("{0}: {1},{2},{3},{4},{5}", base.ToString(), iOpt, iItemID, iItemNum, iUserID, iResult);
    }
  }
}
