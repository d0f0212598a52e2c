/*
 * Opens or closes the chat panel on click. It first hides the props panel and any visible
 * user-info dialog, then toggles the chat panel, placing it above the object named "poker" when it
 * opens.
 */
using UnityEngine;
/// <summary>
/// 展示聊天面板
/// </summary>
public class ClickChatBtn : MonoBehaviour
{
    public GameObject u_panChat;
    public GameObject u_panProp;

    private GameObject m_evtReciever;

    private void OnClick()
    {
        if (u_panProp != null && u_panProp.activeSelf)
        {
            u_panProp.SetActive(false);
        }

        if (Playing.userInfoDialog != null && Playing.userInfoDialog.IsVisible())
        {
            Playing.userInfoDialog.SetVisible(false);
        }
        if (u_panChat == null)
            return;
        // 显示聊天面板，和显示按钮一起
        if (u_panChat.activeSelf)
        {
            u_panChat.SetActive(false);
        }
        else
        {
            // Requires an object named "poker" to exist, since Find's result is used directly. The
            // panel goes 150 units above it at z -11.
            Vector3 chatp = GameObject.Find("poker").transform.localPosition;
            chatp.y += 150;
            chatp.z = -11f;
            u_panChat.transform.localPosition = chatp;
            u_panChat.SetActive(true);
        }
    }
}
