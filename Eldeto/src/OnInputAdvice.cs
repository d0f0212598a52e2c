/*
 * Shows how many characters remain of a 500-character limit in an input field, refreshing on each
 * input and on submit.
 */
using UnityEngine;

public class OnInputAdvice : MonoBehaviour {

    public UILabel u_lblCntLeft;
    public UIScrollBar u_scrollbar;
    UIInput m_input;

    void Start()
    {
        m_input = gameObject.GetComponent<UIInput>();
    }

    void showWordCnt()
    {
        int len = m_input.value.Length;
        // A 520-character entry gives -20, which the first branch wraps in colour markup.
        int cnt = 500 - len;

        if (cnt < 0)
        {
            u_lblCntLeft.text = string.Format("还可以输入 [ab252a]{0} [7f7f7f]字", cnt);
        }
        else
        {
            u_lblCntLeft.text = string.Format("还可以输入 {0} 字", cnt);
        }
    }

    public void OnInput()
    {
        showWordCnt();
    }

    public void OnSubmitAdvice()
    {
        DebugManager.Log("OnSubmitAdvice: ");
        showWordCnt();
    }

    /// <summary>
    /// Returns every character unchanged, so no input is rejected.
    /// </summary>
    public char Validator(string currentText, char nextChar)
    {
        return nextChar;
    }
}
