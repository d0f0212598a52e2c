/*
 * Collects the face buttons under this panel into a static array indexed by each button's
 * m_faceIndex, so other code can enable or disable all of them at once, and holds the in-game flag
 * that PropsFace reads to place the player's own face.
 */
using UnityEngine;

/// <summary>
/// 魔法表情面板: 收集面板上的表情按钮(按 PropsFaceEvents.m_faceIndex 排), 记录表情显示的位置方式
/// </summary>
public class InitFaces : MonoBehaviour
{
    // 表情显示的座位, 即 相对方位 - 1
    public enum FACE_POS
    {
        BOTTOM = 0,
        RIGHT = 1,
        TOP = 2,
        LEFT = 3
    }

    public static UIButton[] FaceListBtns = new UIButton[0];

    // 牌局进行中(发牌到打牌), 自己的手牌区不放表情
    public static bool InGame;

    void Awake()
    {
        PropsFaceEvents[] faces = GetComponentsInChildren<PropsFaceEvents>(true);
        // The array size is the largest index plus one; for example, indexes 0, 1 and 3 give a
        // size of 4, with slot 2 left null, which SetFacesEnable skips.
        int count = 0;
        foreach (PropsFaceEvents f in faces)
            count = Mathf.Max(count, f.m_faceIndex + 1);
        FaceListBtns = new UIButton[count];
        foreach (PropsFaceEvents f in faces)
            FaceListBtns[f.m_faceIndex] = f.GetComponent<UIButton>();
    }

    public static void SetFacesEnable(bool enable)
    {
        foreach (UIButton btn in FaceListBtns)
        {
            if (btn != null)
                btn.isEnabled = enable;
        }
    }

    public static void UpdateFacePostion(bool inGame)
    {
        InGame = inGame;
    }
}
