/*
 * Builds the task reward request from six values set in the constructor and packs them in
 * declaration order. The class uses sequential layout with the packer's pack size.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  #region WP_MSG_ID_TASK_REWARD_REQ 请求任务奖励

  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Reward_Req : BasePacker
  {
    /// <summary>
    /// The request-type enum is counted as one of the two ints: 4 + 6 + 4 + 4 bytes.
    /// </summary>
    public const int _SIZE = 18;  // = sizeof(int) + sizeof(ushort)*3 + sizeof(int)*2;

    public WPServer_Task_Reward_Req(uint userId, ushort gameId, ushort version, ushort needUrl, EM_REWARD_REQ_TYPE reqType, int taskId)
    {
      dwUserID = userId;
      wGameID = gameId;
      wVersion = version;
      wNeedUrl = needUrl;
      eReqType = reqType;
      iTaskID = taskId;
    }

    public uint dwUserID;  ///客户端用户ID
    public ushort wGameID;  /// 游戏ID
    public ushort wVersion;  /// 版本号
    /// <summary>
    /// Holds whatever the caller passes; nothing here limits it to 0 or 1.
    /// </summary>
    public ushort wNeedUrl;  /// 是否需要图标地址
    public EM_REWARD_REQ_TYPE eReqType;  /// 请求类型
    public int iTaskID;  /// 0代表全部领取,否则表示某个ID

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(dwUserID);
      // Keep this order to match _SIZE: the ID, the three ushorts, the enum, then the task ID.
      packField(wGameID);
      packField(wVersion);
      packField(wNeedUrl);
      packField(eReqType);
      packField(iTaskID);
    }

    public override string ToString()
    {
      return string.Format("{0} : userId={1}, gameId={2}, version={3}, needUrl={4}, reqType={5}, taskId={6}",
        base.ToString(), dwUserID, wGameID, wVersion, wNeedUrl, eReqType, iTaskID);
    }
  }

  #endregion
}
