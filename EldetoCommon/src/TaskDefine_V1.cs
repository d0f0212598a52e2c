/*
 * Defines the wire messages of the task service under MAIN_WPSERVER_TASK. Requests pack a user ID,
 * a game ID and a version or user-data word into fixed bodies. The three list replies derive from
 * HeadBodyTail and read a flag, a record count and a data block, whose records are TaskSimpleInfo,
 * TaskPriseInfo or TaskState; each record type reports its fixed size through ISelfSize.
 * Single-task, prize-fetch and notice messages are flat records. In every body method here, the
 * call order sets the field order on the wire, so reordering calls breaks agreement with the peer.
 */
using System;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  #region SUB_WPSERVER_TASK_ANTETYPE_REQ SUB_WPSERVER_TASK_ANTETYPE_RESP任务列表

  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Antetype_Req : BasePacker
  {
    /// <summary>
    /// 8 bytes = 4-byte dwUserID + 2-byte wGameID + 2-byte wVersion, the three fields packMsgBody
    /// writes in that order.
    /// </summary>
    public const int _SIZE = 8;  // = sizeof(int)*2;

    public uint dwUserID;  /// 用户id
    public ushort wGameID;  /// 游戏ID
    public ushort wVersion = 2;  /// 版本号，暂时直接写2

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(dwUserID);
      packField(wGameID);
      packField(wVersion);
    }

    /// <summary>
    /// Leaves dwUserID and wGameID at 0 and wVersion at its initializer value 2, so the public
    /// fields must be assigned before the message is packed.
    /// </summary>
    public WPServer_Task_Antetype_Req()
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_ANTETYPE_REQ)
    {
    }
    /// <summary>
    /// Assigns all three body fields. The version argument defaults to 2, the same value as the
    /// field initializer, so both constructors agree unless a version is passed.
    /// </summary>
    public WPServer_Task_Antetype_Req(uint userId, ushort gameId, ushort version = 2)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_ANTETYPE_REQ)
    {
      dwUserID = userId;
      wGameID = gameId;
      wVersion = version;
    }

    public override string ToString()
    {
      return string.Format("{0}: userId={1}, gameId={2}, version={3}", base.ToString(), dwUserID, wGameID, wVersion);
    }
  }


  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class TaskSimpleInfo : BasePacker, ISelfSize
  {
    /// <summary>
    /// 1类任务结构,结构大小108Bytes
    /// </summary>
    public const int _SIZE = 108;  // sizeof(int) * 5 + sizeof(byte) * 4 + sizeof(int) * 3 + sizeof(byte) * 24 + sizeof(byte) * 48;

    public int iTaskID;  /// 任务ID
    public int iTaskAreaType;  ///任务分类类型\见本文件"51.任务系统指令"[TASK_ANTETYPE_GAME=0; TASK_ANTETYPE_SHOP=1; TASK_ANTETYPE_GROW=2;]
    public int iTaskIcon;	///任务图标
    public int iGoalNum;	///任务完成条件数值
    public byte byTaskIndex;	///索引值
    public byte byTaskDifficult;	///任务难易度    
    public byte byVisible;	///任务是否可见
    public byte byShowType;	///任务显示方式，是复选框、奖券还是图标（也可以定义为图标任务）
    public int iUserData1;  /// user use

    /// <summary>
    /// The cast does not check the range, so a byte with no matching ENUM_TASK_SHOWTYPE member
    /// comes through as an unnamed enum value instead of failing.
    /// </summary>
    public ENUM_TASK_SHOWTYPE ShowType
    {
      get { return (ENUM_TASK_SHOWTYPE)byShowType; }
    }
    /// <summary>
    /// Uses the same unchecked cast for the area-type int. The field comment lists 0, 1 and 2 as
    /// the defined kinds.
    /// </summary>
    public EM_TASK_AREATYPE TaskAreaType
    {
      get { return (EM_TASK_AREATYPE)iTaskAreaType; }
    }
    /// <summary>
    /// Any nonzero byte counts as visible, not only 1.
    /// </summary>
    public bool TaskVisible
    {
      get { return (byVisible != 0); }
    }

    /// <summary>
    /// Prints both the enum and the raw byShowType. iPriseID.Length is always the fixed array
    /// length 3, not the number of nonzero prize IDs.
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0}: taskId={1}, {2}/{3}, {4}, {5}, {6}, {7}, visible={8}, {9}, {10}, {11}, {12}, {13}",
        base.ToString(), iTaskID, ShowType, TaskAreaType, iTaskIcon, iGoalNum, byTaskIndex, byTaskDifficult, TaskVisible, byShowType, iUserData1, iPriseID.Length, TaskTitle, TaskInfo);
    }

    /// <summary>
    /// Reads the five ints and four bytes first, then the three fixed arrays. The arrays are passed
    /// without ref, so the call can only write into the existing buffers and cannot replace them.
    /// </summary>
    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iTaskID);
      unpackField(ref iTaskAreaType);
      unpackField(ref iTaskIcon);
      unpackField(ref iGoalNum);
      unpackField(ref byTaskIndex);
      unpackField(ref byTaskDifficult);
      unpackField(ref byVisible);
      unpackField(ref byShowType);
      unpackField(ref iUserData1);
      unpackField(iPriseID);
      unpackField(strTaskTitle);
      unpackField(strTaskInfo);
    }


    /// <summary>
    /// 108 bytes = five ints (20) + four bytes (4) + three prize ints (12) + 24 title bytes + 48
    /// description bytes, in the order unpackMsgBody reads them.
    /// </summary>
    public int GetSize()
    {
      return _SIZE;
    }

    /// <summary>
    /// Returns the record's own array, not a copy, so changes a caller makes to it show up in this
    /// record. Unused slots hold 0.
    /// </summary>
    public int[] PriseIDs
    {
      get { return iPriseID; }
    }
    /// <summary>
    /// Decodes the 24-byte UTF-8 buffer on every read, and TaskInfo does the same with the 48-byte
    /// buffer; neither result is cached.
    /// </summary>
    public string TaskTitle
    {
      get { return Utils.Utf8BytesToUtf8String(strTaskTitle); }
    }
    public string TaskInfo
    {
      get { return Utils.Utf8BytesToUtf8String(strTaskInfo); }
    }

    /////////////////////////////////部分数据
    int[] iPriseID = new int[3];		///对应的奖励物品数组（int型ID，不超过3个，不够补0）
    byte[] strTaskTitle = new byte[24];				///任务标题（UTF-8编码字串）
    byte[] strTaskInfo = new byte[48];					///任务详细描述（UTF-8编码字串）
  }

  /// <summary>
  /// 任务列表应答,结构大小:1024 Bytes
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Antetype_Resp : HeadBodyTail<TaskSimpleInfo>
  {
    public const int _SIZE = 1024;

    /// <summary>
    /// flag, bNum and buff are inherited from HeadBodyTail&lt;TaskSimpleInfo&gt;. The generic
    /// argument sets the record type that the data block holds.
    /// </summary>
    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref flag);  // 开始和结束位标志----1
      unpackField(ref bNum);  // 任务包个数----1
      unpackField(buff);  // 数据块
    }
  }

  #endregion

  #region SUB_WPSERVER_TASK_PRISEINFO_REQ SUB_WPSERVER_TASK_PRISEINFO_RESP任务奖励信息

  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_PriseInfo_Req : BasePacker
  {
    /// <summary>
    /// Same 8-byte layout as the task list request, with wUserData in place of the version word.
    /// </summary>
    public const int _SIZE = 8;  // = sizeof(int)*2;

    public uint dwUserID;  /// 用户id
    public ushort wGameID;  /// 游戏ID
    public ushort wUserData = 1;  /// 客户端 "1"

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(dwUserID);
      packField(wGameID);
      packField(wUserData);
    }

    public WPServer_Task_PriseInfo_Req()
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_PRISEINFO_REQ)
    {
    }
    /// <summary>
    /// wUserData defaults to 1, matching the field initializer used by the parameterless
    /// constructor.
    /// </summary>
    public WPServer_Task_PriseInfo_Req(uint userId, ushort gameId, ushort userData = 1)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_PRISEINFO_REQ)
    {
      dwUserID = userId;
      wGameID = gameId;
      wUserData = userData;
    }

    public override string ToString()
    {
      return string.Format("{0}: userId={1}, gameId={2}, userData={3}", base.ToString(), dwUserID, wGameID, wUserData);
    }
  }

  /// <summary>
  /// 奖励信息,结构大小52bytes
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class TaskPriseInfo : BasePacker, ISelfSize
  {
    /// <summary>
    /// 52 bytes = 4-byte prize ID + 48-byte UTF-8 description.
    /// </summary>
    public const int _SIZE = 52;  // = sizeof(int) + sizeof(byte) * 48;

    public int iPriseID;			///奖励物品ID
    byte[] strPriseDesc = new byte[48];				///物品描述（UTF-8编码字串）

    /// <summary>
    /// Decodes the description buffer on every read.
    /// </summary>
    public string PriseDesc
    {
      get { return Utils.Utf8BytesToUtf8String(strPriseDesc); }
    }

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iPriseID);
      unpackField(strPriseDesc);
    }

    public override string ToString()
    {
      return string.Format("{0}: {1}, {2}", base.ToString(), iPriseID, PriseDesc);
    }

    /// <summary>
    /// Must stay equal to the bytes unpackMsgBody consumes: 4 + 48 = 52.
    /// </summary>
    public int GetSize()
    {
      return _SIZE;
    }
  }

  /// <summary>
  /// 任务奖励信息，结构大小:1024 Bytes
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_PriseInfo_Resp : HeadBodyTail<TaskPriseInfo>
  {
     // 1024
    public const int _SIZE = 1024;

    /// <summary>
    /// Same flag, count and block order as the task list reply, here holding TaskPriseInfo records.
    /// </summary>
    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref flag);  // 开始和结束位标志----1
      unpackField(ref bNum);  // 任务包个数----1
      unpackField(buff);  // 数据块
    }
  }

  #endregion

  #region SUB_WPSERVER_TASK_USERINFO_REQ SUB_WPSERVER_TASK_USERINFO_RESP用户任务列表

  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Userinfo_Req : BasePacker
  {
    /// <summary>
    /// Same 8-byte layout and default version 2 as the task list request; only the sub command
    /// differs.
    /// </summary>
    public const int _SIZE = 8;  // = sizeof(int)*2;

    public uint dwUserID;		///客户端用户ID
    public ushort wGameID;		///游戏ID
    public ushort wVersion = 2;		///版本号，暂时直接写2

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(dwUserID);
      packField(wGameID);
      packField(wVersion);
    }

    public WPServer_Task_Userinfo_Req()
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_USERINFO_REQ)
    {
    }

    public WPServer_Task_Userinfo_Req(uint userId, ushort gameId, ushort version = 2)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_USERINFO_REQ)
    {
      dwUserID = userId;
      wGameID = gameId;
      wVersion = version;
    }

    public override string ToString()
    {
      return string.Format("{0}: userId={1}, gameId={2}, version={3}", base.ToString(), dwUserID, wGameID, wVersion);
    }
  }

  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class TaskState : BasePacker, ISelfSize
  {
    /// <summary>
    /// 12 bytes = three 4-byte ints: task ID, state and progress.
    /// </summary>
    public const int _SIZE = 12;  // = sizeof(big32Int) * 3;

    public int iTaskID;			///任务ID
    public int iTaskState;			///任务状态
    public int iAchievedNum;			///已完成数

    /// <summary>
    /// Read-only alias for iAchievedNum; it holds no separate value.
    /// </summary>
    public int iAchiefNum
    {
      get { return iAchievedNum; }
    }

    public override string ToString()
    {
      return string.Format("{0}: id={1}, state={2}({3}), achieveNum={4}", base.ToString(), iTaskID, State, iTaskState, iAchievedNum);
    }


    /// <summary>
    /// Unchecked cast, so a state number outside EM_USERTASK_STATE shows as an unnamed value.
    /// </summary>
    public EM_USERTASK_STATE State
    {
      get { return (EM_USERTASK_STATE)iTaskState; }
    }

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iTaskID);
      unpackField(ref iTaskState);
      unpackField(ref iAchievedNum);
    }

    public int GetSize()
    {
      return _SIZE;
    }
  }

  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Userinfo_Resp : HeadBodyTail<TaskState>
  {
    //1024
    public const int _SIZE = 1024;

    /// <summary>
    /// Unlike the other two list replies, this one starts with a user ID that is read before the
    /// flag.
    /// </summary>
    public uint iUserID;			///用户ID

    /// <summary>
    /// Returns only the base text, so iUserID does not appear in the output.
    /// </summary>
    public override string ToString()
    {
      return base.ToString();
    }

    /// <summary>
    /// iUserID must be read first, since it comes before the list header on the wire.
    /// </summary>
    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iUserID);
      unpackField(ref flag);		///开始和结束位标志
      unpackField(ref bNum);		///任务包个数
      unpackField(buff);		///数据块
    }
  }

  #endregion

  #region SUB_WPSERVER_TASK_SINGLE_REQ SUB_WPSERVER_TASK_SINGLE_RESP单个任务

  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Single_Req : BasePacker
  {
    /// <summary>
    /// 20 bytes = 4-byte user ID + two 2-byte words + three 4-byte ints.
    /// </summary>
    public const int _SIZE = 20;  // = sizeof(int)*5;

    /// <summary>
    /// The only constructor, so every field is set at creation. Unlike the other requests, version
    /// has no default; only data0 and data1 default to 0.
    /// </summary>
    public WPServer_Task_Single_Req(uint userId, ushort gameId, ushort version, int taskId, int data0 = 0, int data1 = 0)
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_SINGLE_REQ)
    {
      dwUserID = userId;
      wGameID = gameId;
      wVersion = version;
      iTaskID = taskId;
      iUserData0 = data0;
      iUserData1 = data1;
    }

    public uint dwUserID;  ///客户端用户ID
    public ushort wGameID;  /// 游戏ID
    public ushort wVersion;  /// 客户端默认填32768
    public int iTaskID;  /// 任务ID
    public int iUserData0;  /// 用户数据，暂时传0
    public int iUserData1;  /// 用户数据，暂时传0

    /// <summary>
    /// Writes the user ID, game ID, version, task ID and the two user-data ints in declaration
    /// order.
    /// </summary>
    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(dwUserID);
      packField(wGameID);
      packField(wVersion);
      packField(iTaskID);
      packField(iUserData0);
      packField(iUserData1);
    }

    public override string ToString()
    {
      return string.Format("{0} : userId={1}, gameId={2}, version={3}, taskId={4}, data={5}/{6}",
        base.ToString(), dwUserID, wGameID, wVersion, iTaskID,
        iUserData0, iUserData1);
    }
  }

  /// <summary>
  /// 单个任务，结构大小:24 Bytes
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Single_Resp : BasePacker
  {
    /// <summary>
    /// 24 bytes = six 4-byte values, read in declaration order by unpackMsgBody.
    /// </summary>
    public const int _SIZE = 24;  // = sizeof(big32Int)*6;

    public uint dwUserID;  ///客户端用户ID
    public int iTaskID;  /// 任务ID
    public int iTaskState;			///任务状态，1为完成。0为未完成
    public int iAchievedNum;	    ///完成进度
    public int iUserData0;  /// 用户数据，暂时传0
    public int iUserData1;  /// 用户数据，暂时传0

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref dwUserID);
      unpackField(ref iTaskID);
      unpackField(ref iTaskState);
      unpackField(ref iAchievedNum);
      unpackField(ref iUserData0);
      unpackField(ref iUserData1);
    }

    /// <summary>
    /// 获取任务状态
    /// </summary>
    public EM_USERTASK_STATE State
    {
      // Unchecked cast of the raw state. Per the field comment, 1 means done and 0 means not done.
      get { return (EM_USERTASK_STATE)iTaskState; }
    }

    public override string ToString()
    {
      // Prints the raw state before the enum name, the reverse of TaskState.ToString.
      return string.Format("{0} : userId={1}, taskId={2}, taskState={3}({4}), achieveNum={5}, data={6}/{7}",
                           base.ToString(), dwUserID, iTaskID, iTaskState, State, iAchievedNum, iUserData0, iUserData1);
    }
  }

  #endregion

  #region SUB_WPSERVER_TASK_NOTICESTATE任务状态通知
  /// <summary>
  /// 任务状态通知,服务器-->客户端
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_NoticeState : BasePacker
  {
    public const int _SIZE = 12;  // = sizeof(big32Int)*3;

    public int iUserID;			///用户ID
    public int iTaskID;			///任务ID
    public int iState;			///放在iState中，为0时表示刷新任务列表，为1表示任务完成通知，为2时表示领奖成功，为3时表示奖励领取失败
    public int iUserData;			///user date

    /// <summary>
    /// Writes the four ints in the same order that unpackMsgBody reads them, so the same class
    /// serves both directions.
    /// </summary>
    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(iUserID);
      packField(iTaskID);
      packField(iState);
      packField(iUserData);
    }

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref iUserID);
      unpackField(ref iTaskID);
      unpackField(ref iState);
      unpackField(ref iUserData);
    }
  }
  #endregion

  #region SUB_WPSERVER_TASK_FETCHPRISE_REQ SUB_WPSERVER_TASK_FETCHPRISE_RESP任务领奖

  /// <summary>
  /// 领奖请求
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_FetchPrise_Req : BasePacker
  {
    /// <summary>
    /// 12 bytes = 4-byte user ID + task ID + parameter int.
    /// </summary>
    public const int _SIZE = 12;  // = sizeof(big32Int)*3;

    public uint dwUserID;  ///客户端用户ID
    public int iTaskID;  /// 任务ID
    public int iUserData;  /// 参数，暂默认。

    protected override void packMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      packField(dwUserID);
      packField(iTaskID);
      packField(iUserData);
    }

    /// <summary>
    /// The only constructor; all three body fields stay 0 until they are assigned.
    /// </summary>
    public WPServer_Task_FetchPrise_Req()
      : base(GAMELOGON_COMMAND.MAIN_WPSERVER_TASK, GAMELOGON_COMMAND.SUB_WPSERVER_TASK_FETCHPRISE_REQ)
    {
    }
  }

  /// <summary>
  /// 领奖应答
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_FetchPrise_Resp : BasePacker
  {
    public const int _SIZE = 12;  // = sizeof(big32Int)*3;

    public uint dwUserID;  ///客户端用户ID
    public int iTaskID;  /// 任务ID
    public int iResult;  /// 领奖结果，0为成功。1为失败。

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref dwUserID);
      unpackField(ref iTaskID);
      unpackField(ref iResult);
    }

    /// <summary>
    /// Only 0 counts as success; 1 or any other value is a failure.
    /// </summary>
    public bool Success
    {
      get { return iResult == 0; }
    }

    public override string ToString()
    {
      // Adds a "v" or "x" marker after the raw result, based on Success.
      return string.Format("{0}: userId={1}, taskId={2}, result={3}({4})", base.ToString(), dwUserID, iTaskID, iResult, (Success ? "v" : "x"));
    }
  }

  #endregion

  #region SUB_WPSERVER_TASK_REWARD_NOTICE 领取奖励通知
  /// <summary>
  /// 领取奖励通知,服务器返回SUB_WPSERVER_TASK_REWARD_NOTICE
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Reward_Notice : BasePacker  // 不占关键消息队列配额
  {
    /// <summary>
    /// 4 bytes = two ushorts, the game ID then the user-data word.
    /// </summary>
    public const int _SIZE = 4;  // = sizeof(ushort)*2;

    public ushort wGameID;  /// 游戏ID
    public ushort wUserData;  /// 客户端 "2"

    /// <summary>
    /// Unpack-only; the game ID is read before the user-data word.
    /// </summary>
    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref wGameID);
      unpackField(ref wUserData);
    }

    public override string ToString()
    {
      return string.Format("{0}: gameId={1}, userData={2}", base.ToString(), wGameID, wUserData);
    }
  }
  #endregion

  #region SUB_WPSERVER_TASK_RELOAD_NOTICE 通知http重新拉取任务信息
  /// <summary>
  /// 通知http重新拉取任务,服务器返回SUB_WPSERVER_TASK_RELOAD_NOTICE 通知http重新拉取任务信息
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_Task_Reload_Notice : BasePacker  // 不占关键消息队列配额
  {
    /// <summary>
    /// Same two-ushort layout as the reward notice; the field comment gives 3 as the expected
    /// user-data value.
    /// </summary>
    public const int _SIZE = 4;  // = sizeof(ushort)*2;

    public ushort wGameID;  /// 游戏ID
    public ushort wUserData;  /// 客户端 "3"

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref wGameID);
      unpackField(ref wUserData);
    }

    public override string ToString()
    {
      return string.Format("{0}: gameId={1}, userData={2}", base.ToString(), wGameID, wUserData);
    }
  }
  #endregion
}
