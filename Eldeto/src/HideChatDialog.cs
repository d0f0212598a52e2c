/*
 * On click, hides the assigned chat panel if it is active.
 */
using UnityEngine;
//隐藏聊天表情面板
public class HideChatDialog : MonoBehaviour
{

    public GameObject mPanChat;

    void OnClick()
    {
        if (mPanChat != null && mPanChat.activeSelf)
        {
            mPanChat.SetActive(false);
        }
    }
}
