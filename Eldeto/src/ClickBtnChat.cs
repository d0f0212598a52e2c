/*
 * Swaps which of two panels is shown: clicking hides m_pan and activates m_chat.
 */
using UnityEngine;

public class ClickBtnChat : MonoBehaviour
{

    public GameObject m_pan;
    public GameObject m_chat;

    void Start() {

    }

    void OnClick() {
        m_pan.SetActive(false);
        m_chat.SetActive(true);
    }
}
