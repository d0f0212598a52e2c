/*
 * Holds process-wide game state as static fields: the game phase, which starts at the rule-setting
 * state, the call timer and a server id. The break-return flag is forwarded to Global so that both
 * names share one value.
 */
using UnityEngine;
using Eldeto.Upgrade;

class GameLogic
{
	public static int min_to_point = 3;
	
	public static int GameServerId=0;

	public static readonly string TEXT_ONSERVERCUT=string.Format("本帐号被服务器踢出，请重新登录！");
	

	/// <summary>
	/// 游戏状态
	/// </summary>
	public static emGameStateUG gameState = emGameStateUG.gsSetRule;
	public static int base_time = 20;//叫牌时间
    /// <summary>
    /// Reads and writes go straight to Global.bIsBreakReturn; no copy is kept here.
    /// </summary>
    public static bool bIsBreakReturn
    {
        get
        {
            return Global.bIsBreakReturn;
        }
        set
        {
            Global.bIsBreakReturn = value;
        }
    }
}
