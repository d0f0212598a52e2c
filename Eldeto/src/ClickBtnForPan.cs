/*
 * Slides m_pan in or out over 0.2 seconds. If it is active, it moves from y -67 down to -500 and
 * is hidden when the tween ends. If it is inactive, it is shown, the other panel is hidden, and it
 * moves up to -67.
 */
using UnityEngine;

public class ClickBtnForPan : MonoBehaviour
{

    public GameObject m_panChat;
    public GameObject m_panFace;

    protected GameObject m_pan;
    protected GameObject m_panOther;

    void Start()
    {
        m_pan = m_panChat;
        m_panOther = m_panFace;
    }

    protected void onClick()
    {
        TweenPosition tp = UITweener.Begin<TweenPosition>(m_pan, 0.2f);
        if (m_pan.activeSelf)
        {
            // Only the slide-out needs the callback, since the panel must stay active until the
            // tween ends.
            tp.eventReceiver = this.gameObject;
            tp.from.y = -67;
            tp.to.y = -500;
            tp.callWhenFinished = "OnMoveDownFinished";
        }
        else
        {
            m_pan.SetActive(true);
            m_panOther.SetActive(false);
            tp.from.y = -500;
            tp.to.y = -67;
            tp.to.z = -8;
        }
    }

    void OnClick()
    {
        DebugManager.LogWarning("----------- OnClick ------------");
        onClick();
    }

    //滑动完毕，关闭面板
    void OnMoveDownFinished() {
        m_pan.SetActive(false);
    }

}
