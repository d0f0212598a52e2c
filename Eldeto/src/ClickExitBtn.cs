/*
 * On click, leaves the room only if MatchModule allows leaving the game. ExitRoom asks for
 * confirmation when Playing.NeedReduceScore reports a score penalty, otherwise it quits directly.
 */
using UnityEngine;
using Eldeto.Game.PublicModule.Match;

/// <summary>
/// 离开房间
/// </summary>
public class ClickExitBtn : MonoBehaviour
{
    public GameObject parent;

    private void OnClick()
    {
        if (!MatchModule.IsCanLeaveGame())
            return;

        ExitRoom(parent);
    }

    // 退出房间
    public static void ExitRoom(GameObject parent)
    {
        Playing playing = parent.GetComponent<Playing>();

        // With a penalty, any hint box is closed first and the dialog calls playing.Quit with the
        // user's choice.
        if (Playing.NeedReduceScore())
        {
            HintBox.CloseBox();
            Dialog.Show("现在离开将会被扣分，确定要离开房间吗?", playing.Quit, false);
        }
        else
            playing.Quit(true);
    }
}
