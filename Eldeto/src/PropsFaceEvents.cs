/*
 * One face button. Its enabled state follows ClickBtnFace.PropsFaceEnabled at start. A click
 * closes the face panel and, if faces are allowed, shows face m_faceIndex at the bottom position
 * and sends a use request with that index.
 */
using UnityEngine;
using PushPopManagerLib;

public class PropsFaceEvents : MonoBehaviour
{

    public static Transform m_parent;
    public int m_faceIndex;

    public GameObject u_panFace;

    void Start()
    {
        // m_faceIndex must be a valid index into InitFaces.FaceListBtns.
        InitFaces.FaceListBtns[m_faceIndex].isEnabled = ClickBtnFace.PropsFaceEnabled;
        u_panFace = GameObject.Find("panFace");
    }

    void OnClick()
    {
        DebugManager.Log("face index: {0},{1}", m_faceIndex,tag);
        u_panFace.SetActive(false);
        if (ClickBtnFace.PropsFaceEnabled)
        {
            // The argument says whether the game state has reached READY or later.
            InitFaces.UpdateFacePostion(GameLogic.gameState >= GameState.READY);

            PropsFace.ShowFace(u_panFace.transform.parent,
                               m_faceIndex,
                               InitFaces.FACE_POS.BOTTOM);

            Props.use(new PropsReqFace() { iconmainid = m_faceIndex});
        }
    }


    //移除聊天
    void RemoveFacepan()
    {
        TweenPosition tp = UITweener.Begin<TweenPosition>(u_panFace, 0.3f);
        tp.from.y = -100;
        tp.to.y = -500;
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "OnMoveDownFinished";
    }

    void OnMoveDownFinished()
    {
        u_panFace.SetActive(false);
    }
}
