/*
 * Stretches shop UI for screen heights above the 480 baseline: a sprite on the same object grows
 * by the extra height; otherwise a panel is moved and its clip area enlarged.
 */
using UnityEngine;

public class UIShopAdapt : MonoBehaviour
{
    UISprite mBg;
    UIPanel mPanel;
    void Awake()
    {
        mBg = GetComponent<UISprite>();
        if (mBg != null)
        {
            BgAdapt();
        }
        else
        {
            mPanel = GetComponent<UIPanel>();
            if (mPanel != null)
            {
                PanelAdapt();
            }
        }
    }

    void BgAdapt()
    {
        float per = mBg.height + (ScreenAdaptUtil.ManualHeight - 480);
        mBg.height = (int)per;
    }
    void PanelAdapt()
    {
        // For example, a ManualHeight of 640 gives 160: the panel moves up 80 and its clip centre
        // down 80, so the clip area stays centred while growing 160 taller.
        float per = ScreenAdaptUtil.ManualHeight - 480;
        transform.localPosition += new Vector3(0, per / 2, 0);
        Vector4 vaild = mPanel.clipRange;
        vaild.y -= per / 2;
        vaild.w += per;
        mPanel.clipRange = vaild;
    }
}
