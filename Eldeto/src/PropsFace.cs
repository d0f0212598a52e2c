/*
 * Shows a magic face at one of four seats: a face still showing at that seat is destroyed first, a
 * new one is made from the indexed prefab under the given parent, and a timer destroys it after
 * three seconds. Its position comes from the seat transform of the nearest Playing ancestor: 60
 * above the seat, or 100 to the right of the player's own seat while InitFaces.InGame is set.
 */
using UnityEngine;

/// <summary>
/// 在座位的头像处播放魔法表情(预设 Prefabs/face/face_序号), 3 秒后消失; 同一座位的上一个表情直接删掉
/// </summary>
public static class PropsFace
{
    private const float SHOW_SECONDS = 3f;
    private static readonly GameObject[] showing = new GameObject[4];

    public static void ShowFace(Transform parent, int index, InitFaces.FACE_POS pos)
    {
        int seat = (int)pos;
        // The seat is the enum value 0 to 3; any other value shows nothing.
        if (seat < 0 || seat >= showing.Length)
            return;
        if (showing[seat] != null)
            GameObject.Destroy(showing[seat]);

        GameObject face = GameObject.Instantiate(Util.loadPrefab("Prefabs/face/face_" + index)) as GameObject;
        face.transform.parent = parent;
        face.transform.localScale = new Vector3(1, 1, 1);
        face.transform.localPosition = GetPosition(parent, pos);
        showing[seat] = face;
        Timer.Wait(SHOW_SECONDS, delegate() {
            // The face may already be gone if a newer face at the same seat replaced it.
            if (face != null)
                GameObject.Destroy(face);
        });
    }

    // 头像位置; 牌局中自己的表情放在头像右侧, 不挡手牌
    private static Vector3 GetPosition(Transform parent, InitFaces.FACE_POS pos)
    {
        Playing playing = null;
        for (Transform t = parent; t != null && playing == null; t = t.parent)
            playing = t.GetComponent<Playing>();
        // Without a Playing ancestor, the face is placed at the parent's origin.
        if (playing == null)
            return Vector3.zero;
        Transform seat = playing.BottomUser;
        switch (pos)
        {
            case InitFaces.FACE_POS.RIGHT: seat = playing.RightUser; break;
            case InitFaces.FACE_POS.TOP: seat = playing.TopUser; break;
            case InitFaces.FACE_POS.LEFT: seat = playing.LeftUser; break;
        }
        Vector3 v = seat.localPosition;
        if (pos == InitFaces.FACE_POS.BOTTOM && InitFaces.InGame)
            v.x += 100;
        else
            v.y += 60;
        return v;
    }
}
