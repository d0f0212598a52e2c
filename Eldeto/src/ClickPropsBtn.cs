/*
 * Toggles the props panel and closes the chat panel first. When opening, it places the panel 160
 * units above the object named "poker", at z -11.
 */
using UnityEngine;
using PushPopManagerLib;

public class ClickPropsBtn : MonoBehaviour
{

    public GameObject u_panProps;
    public GameObject u_panChat;

	// Use this for initialization
	void Start () {
	}

    void OnClick()
    {
        if (u_panChat != null && u_panChat.activeSelf)
            u_panChat.SetActive(false);

        if (u_panProps == null)
            return;

        if (u_panProps.activeSelf)
            u_panProps.SetActive(false);
        else
        {
            // Opening requires an object named "poker" in the scene.
            Vector3 vt3 = GameObject.Find("poker").transform.localPosition;
            vt3.y += 160;
            vt3.z = -11;
            u_panProps.transform.localPosition = vt3;


            u_panProps.SetActive(true);
        }
    }
}
