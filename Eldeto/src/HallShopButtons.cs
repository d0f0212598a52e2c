/*
 * Click handlers for the hall buttons, each handing off to a separate UI: the shop, the mall, the
 * props panel for this game and user, or the VIP panel in my-rights mode.
 */
using UnityEngine;

/// <summary>
/// 大厅的按钮: 商店, 充值(商城), 道具, 我的VIP特权
/// </summary>
public class HallShopButtons : MonoBehaviour
{
    void OnClickShop()
    {
        BaseConfig.Instance().EnterShop();
    }

    void OnClickMall()
    {
        Mall.Show();
    }

    void OnClickProps()
    {
        PropsUI.Show(GlobalData.GAME_ID, (int)GlobalData.CurrentUser.Uid, 1);
    }

    void OnClickVipRights()
    {
        UIVipRightControl.RightShowMode = UIVipRightControl.ShowMode.MyVipRights;
        UIVipRightControl.LoadVipControl();
    }
}
