/*
 * Carries score-range limits per game server. WPServer_ScoreLimitList unpacks a ushort count and a
 * fixed 1024-byte block, and Items converts that block into ST_GameScoreLimit records through
 * ItemsHelper on every read. Each record is 10 bytes: a ushort server ID, then the low and high
 * int limits. WPServer_ScoreLimit reuses the list layout unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Eldeto.Common
{
  /// <summary>
  /// 分差限定信息
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class ST_GameScoreLimit : BasePacker
  {
    public const int _SIZE = 10;  // = sizeof(ushort)+sizeof(int)*2

    /// <summary>
    /// 游戏ID：服务器游戏ID
    /// </summary>
    public ushort serverID;						//游戏ID

    /// <summary>
    /// 房间要求的最小分
    /// </summary>
    public int iLowLimit;						//房间要求的最小分

    /// <summary>
    /// 房间要求的最大分
    /// </summary>
    public int iHighLimit;

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref serverID);
      unpackField(ref iLowLimit);
      unpackField(ref iHighLimit);
    }
  }

  /// <summary>
  /// 分差限定
  /// 请求：简单包
  /// 应答：ScoreLimit（1026 Bytes）
  /// </summary>
  [Serializable, StructLayout(LayoutKind.Sequential, Pack = MsgStreamPacker.MSG_PACK_SIZE)]
  public class WPServer_ScoreLimitList : BasePacker
  {
    /// <summary>
    /// 1026 bytes = 2-byte count + 1024-byte block. At 10 bytes per record, the block has room for
    /// 102 whole records.
    /// </summary>
    public const int _SIZE = 1026;  // = sizeof(ushort) + sizeof(byte)*1024;

    public ushort wUserNum;  /// 个数
    public byte[] listInfo = new byte[1024];  /// 列表

    public List<ST_GameScoreLimit> Items
    {
      get
      {
        return ItemsHelper.GetItems<ST_GameScoreLimit>(listInfo, wUserNum);
      }
    }

    protected override void unpackMsgBody()
    {
      // 0级包头已经打入，无需再操作

      // 数据段
      unpackField(ref wUserNum);
      unpackField(listInfo);
    }
  }

  [Serializable]
  public class WPServer_ScoreLimit : WPServer_ScoreLimitList
  {
    /// <summary>
    /// new hides the inherited constant with the same value, so the subclass still reports 1026.
    /// </summary>
    public new const int _SIZE = 1026;  // = sizeof(ushort) + sizeof(byte)*1024;
  }
}
