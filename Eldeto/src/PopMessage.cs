/*
 * Animated banner that slides in from above, scrolls text wider than its box, then slides out and
 * destroys itself. Start caches the text label and its position, tweens the banner down, and runs
 * the TextMove coroutine. Replace restarts the same cycle with new text. startCome records the
 * label width and shifts wide text right by half its overflow. TextMove waits for the slide-in,
 * scrolls wide text left by the overflow, and holds. It then replays the text while repeat is
 * above one, or else hides the banner.
 */
using System.Collections;
using UnityEngine;

public class PopMessage : MonoBehaviour
{
    private const int height = 62;
    private const int x = 0;
    private const int yFrom = 31;
    private const int yTo = -21;
    private const int z = -100;
    private const float duration = 0.5f;

    private const float mTextMoveSpeed = 2;
    private const float mTextBoxWithd = 460;

    private float diceTime;
    private bool startTimer;
    private float mTextWidth = 0;
    private Vector3 mTextSite = Vector3.zero;
    private GameObject mTextObjec = null;
    public int repeat = 1;

    void Start()
    {
        mTextObjec = transform.FindChild("Label/Text").gameObject;
        mTextSite = mTextObjec.transform.localPosition;
        Show();
        StartCoroutine("TextMove");
        startCome();
    }

    //if false 文本未能更改,消息应该被丢掉
    //if true 文本更改
    public bool Replace(string str)
    {
        // mTextObjec is null before Start and after Hide, so text that arrives then is refused and
        // the caller's message is dropped.
        if (mTextObjec == null)
        {
            return false;
        }
        StopCoroutine("TextMove");
        mTextObjec.GetComponent<UILabel>().text = str;
        mTextObjec.transform.localPosition = mTextSite;
        // Removes any scroll tween still running so the reset position stays put.
        Destroy(mTextObjec.GetComponent<TweenPosition>());
        startCome();
        StartCoroutine("TextMove");
        return true;
    }


    private void Show()
    {
        transform.localPosition = new Vector3(0, yFrom, z);
        TweenPosition.Begin(gameObject, duration, new Vector3(0, yTo, z));
    }

    private void Hide()
    {
        // Clearing the label reference makes Replace refuse new text while the banner slides out.
        mTextObjec = null;
        TweenPosition.Begin(gameObject, duration, new Vector3(0, yFrom, z));
    }

    internal void startCome()
    {
        UILabel comLabel = mTextObjec.GetComponent<UILabel>();
        int textWidth = comLabel.width;
        if (textWidth > mTextBoxWithd)
        {
            // Example: a width of 660 overflows the 460 box by 200, so the label moves right by
            // 100.
            comLabel.transform.localPosition = new Vector3((textWidth - mTextBoxWithd) / 2 * 1, comLabel.transform.localPosition.y, comLabel.transform.localPosition.z);
        }
        Debug.LogError("startCome" + textWidth);
        mTextWidth = textWidth;
    }

    private IEnumerator TextMove()
    {
        yield return new WaitForSeconds(duration);
        float closeTime = 5;
        if (mTextWidth > mTextBoxWithd)
        {
            yield return new WaitForSeconds(1.5f); //initial freeze
            // Example: a 920-wide label scrolls 460 units left over 920/460*2 = 4 s, and then
            // stays for closeTime = 6 s.
            float offSet = -(mTextWidth - mTextBoxWithd);
            float speed = mTextWidth / mTextBoxWithd * mTextMoveSpeed;
            closeTime = speed + 2;
            TweenPosition.Begin(mTextObjec, speed, mTextObjec.transform.localPosition + new Vector3(offSet, 0, 0));
        }
        yield return new WaitForSeconds(closeTime); //continue showing
        if (repeat > 1)
        {
            repeat--;
            // Replace stops this coroutine by name and starts a fresh TextMove, so nothing else
            // runs in this pass.
            Replace(mTextObjec.GetComponent<UILabel>().text);
        }
        else
        {
            Hide();
            Destroy(gameObject, duration);
        }
    }
}
