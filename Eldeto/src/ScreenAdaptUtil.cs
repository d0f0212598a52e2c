using UnityEngine;

/// <summary>
/// 屏幕适配: 界面按 854x480 设计, 宽度固定, 屏幕越窄高度越大
/// </summary>
public static class ScreenAdaptUtil
{
    public const int DesignWidth = 854;
    public const int DesignHeight = 480;

    /// <summary>
    /// 当前屏幕下界面的高度(界面单位), 不小于 480
    /// </summary>
    public static int ManualHeight
    {
        get
        {
            if (Screen.width <= 0 || Screen.height <= 0)
                return DesignHeight;
            // Rounded, not truncated: 1280x960 gives 640.5, returned as 641; 1920x1080 gives 480.
            int h = (DesignWidth * Screen.height + Screen.width / 2) / Screen.width;
            return h < DesignHeight ? DesignHeight : h;
        }
    }
}
