/*
 * Opens the face panel in place of the chat panel. It refreshes whether faces may be used from
 * Props.check for the current user and stores the result in the static PropsFaceEnabled, which
 * face buttons read.
 */
using UnityEngine;

public class ClickBtnFace : MonoBehaviour
{

    public GameObject m_pan;
    public GameObject m_chat;
    public static bool PropsFaceEnabled = false;
    public GameObject HintForDisabled;
    void Awake()
    {
        
    }

    void Start()
    {
      
        PropsFaceEnabled = Props.check(Global.CurrentUserId_uint, PropsOpType.FacePackReq);
        InitFaces.SetFacesEnable(PropsFaceEnabled);
        DebugManager.LogError("----Start-----是否有表情权限：" + PropsFaceEnabled);
    }

    void OnClick()
    {
        m_chat.SetActive(false);
        m_pan.SetActive(true);
        PropsFaceEnabled = Props.check(Global.CurrentUserId_uint, PropsOpType.FacePackReq);

        DebugManager.LogError("-----OnClick------是否有表情权限：" + PropsFaceEnabled + "     " + HintForDisabled.activeSelf);
       
        // The hint is shown exactly when faces are disabled.
        HintForDisabled.SetActive(!PropsFaceEnabled);
        InitFaces.SetFacesEnable(PropsFaceEnabled);
        // Any guide bubble still in the scene is removed once the face panel opens.
        GameObject faceGuide = GameObject.Find("bubbleFaceGuide");
        if (faceGuide != null)
        {
            GameObject.DestroyImmediate(faceGuide);
        }

    }
}
