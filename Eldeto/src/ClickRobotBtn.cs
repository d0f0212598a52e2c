/*
 * Toggles managed play on click, but only while the game state is between gsPreviousRound and
 * gsRoundClearing and the button's collider is enabled.
 */
using UnityEngine;
using Eldeto.Upgrade;
//系统托管
public class ClickRobotBtn : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// 托管和不托管按钮事件
    /// </summary>
    void OnClick()
    {
        // 如果是游戏中 就可以点击
        if (GameLogic.gameState > emGameStateUG.gsPreviousRound
            && GameLogic.gameState < emGameStateUG.gsRoundClearing
            && gameObject.GetComponent<BoxCollider>().enabled)
        {
            // 系统托管的时候不能点击，防止多次发送消息
            gameObject.GetComponent<BoxCollider>().enabled = false;
            // The collider is disabled first and this method never re-enables it. The request
            // sent, 0 or 1, is the opposite of local seat 1's current IsManaged.
            if (Playing.users[1].IsManaged)
            {
                Playing.gamemodule.SendSetTrust(0);
                DebugManager.Log("发送取消托管消息");
            }
            else
            {
                Playing.gamemodule.SendSetTrust(1);
                DebugManager.Log("发送托管消息");
            }
        }
    }
}
