/*
 * Sets up the Help scene. Escape returns to RoomChoose, the rule label gets help text from
 * BaseConfig plus a collider, and the page chosen earlier through the static SetStartPage is
 * opened.
 */
using UnityEngine;

public class HelpController : MonoBehaviour
{

    public UILabel gameRule;

    //游戏规则初始化
    private static int mStartPageIndex = 0;
    public static void SetStartPage(Page index)
    {
        mStartPageIndex = (byte)index;
    }

    public enum Page : byte
    {
        RULE,
        ABOUT,
        FEEDBACK
    }

    void Start() {
        StatisticsUtil.addUIEvent("Help");
        KeyEvent.Regist(new KeyEvent.ObjectKeyEvent(gameObject, KeyCode.Escape, () =>
        {
            SceneManager.LoadAppScenes("RoomChoose");
            return true;
        }));
        GameObject text = transform.FindChild("TextBox").transform.FindChild("Panel").gameObject;
        string str = BaseConfig.Instance().GetHelpContent(text);
        gameRule.text = str;
        NGUITools.AddWidgetCollider(gameRule.gameObject);
        // Index 0 is RULE, the default page, so PageCtrl is asked to switch only for ABOUT or
        // FEEDBACK.
        if (mStartPageIndex != 0)
        {
            PageCtrl ctrl = GameObject.Find("PageCtrl").GetComponent<PageCtrl>();
            ctrl.ChangePage(mStartPageIndex);
        }
    }
}
