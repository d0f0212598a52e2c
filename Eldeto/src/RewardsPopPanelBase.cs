/*
 * Abstract base for reward pop-up panels: a subclass fills it from award data via SetData, and the
 * owner sets DoDrawPrize to perform the claim when the draw button is used.
 */
using UnityEngine;

using Eldeto.Common;

/// <summary>
/// 使用说明：
/// 继承该基类，实现SetData方法
/// </summary>
public abstract class RewardsPopPanelBase : MonoBehaviour
{
    /// <summary>
    /// 处理领取操作的代理函数声明
    /// </summary>
    public delegate void DrawPrizeOp();

    public DrawPrizeOp DoDrawPrize = null;
    public UIImageButton DrawBtn;

    public int PrizeNum = 0;
    public int PrizeCategory;
    public int PrizeType;
    private void Start()
    {
    }
    private void Update()
    {
    }
    private void OnClickDraw()
    {
        if (!DrawBtn.enabled)
        {
            return;
        }
        Debug.Log("--click to draw---");
        // The button is disabled and shown pressed before DoDrawPrize runs, so repeated clicks
        // return early and a prize is claimed at most once per panel.
        DrawBtn.enabled = false;
        DrawBtn.target.spriteName = DrawBtn.pressedSprite;
        if (null != DoDrawPrize)
        {
            DoDrawPrize();
        }
    }
    /// <summary>
    /// 使用者处理数据的方式（接口函数，外部使用者需实现）
    /// </summary>
    /// <param name="awardData"></param>
    /// <returns></returns>
    public abstract bool SetData(object awardData);
}
