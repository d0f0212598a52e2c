/*
 * A chat list entry: clicking hides the chat panel at once and broadcasts the entry's label text
 * as "SendChatMsg".
 */
using UnityEngine;
using PushPopManagerLib;

public class ClickChatList : MonoBehaviour
{


    public GameObject u_panChat;

    void OnClick()
    {
        UILabel label = gameObject.GetComponentInChildren<UILabel>();
        OnMoveDownFinished();
        NGUITools.Broadcast("SendChatMsg", label.text);
    }

    //移除聊天
    void RemoveChatpan()
    {
        // Slides the panel down over 0.3 seconds, then hides it through the callback.
        TweenPosition tp = UITweener.Begin<TweenPosition>(u_panChat, 0.3f);
        tp.from.y = -100;
        tp.to.y = -500;
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "OnMoveDownFinished";
    }

    void OnMoveDownFinished()
    {
        u_panChat.SetActive(false);
    }
}
