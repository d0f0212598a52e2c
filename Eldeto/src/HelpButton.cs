/*
 * Records the current level at start. On click it sets the Help start page from CurTab, logs the
 * event and opens Help.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour {

    /** init value */
    public HelpController.Page CurTab;

    void Start()
    {
        Util.saveLastLevel(Application.loadedLevel);
    }

    void OnClick()
    {
        HelpController.SetStartPage(CurTab);
        StatisticsUtil.addButtonEvent("RoomChoose", "Help");
        SceneManager.LoadAppScenes("Help");
    }
}
