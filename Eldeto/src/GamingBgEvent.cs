/*
 * Handles clicks on the game background. It hides a visible user-info dialog, or else broadcasts
 * DownCards, and then closes the chat and face panels if they are active.
 */
using UnityEngine;
/// <summary>
/// 游戏中卡牌一方的事件
/// </summary>
class GamingBgEvent : MonoBehaviour
{
    //鼠标事件,广播还贡的牌事件
    void OnClick()
    {
        if (Playing.userInfoDialog != null && Playing.userInfoDialog.IsVisible())
        {
            Playing.userInfoDialog.SetVisible(false);
        }
        else
        {
            // 广播还贡事件 在 Playing.cs中
            NGUITools.Broadcast("DownCards");
        }
        // These panels are closed on every click, whether or not the dialog was hidden.
        GameObject panChat = GameObject.Find("panChat");
        if (panChat != null && panChat.activeSelf)
        {
            panChat.SetActive(false);
        }
        GameObject panFace = GameObject.Find("panFace");
        if (panFace != null && panFace.activeSelf)
        {
            panFace.SetActive(false);
        }
    }
}
