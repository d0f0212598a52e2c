/*
 * Toggles a user-info dialog for the player seated at the clicked portrait's direction. The dialog
 * is placed 150 units left of the portrait's parent for direction 2 and right of it otherwise.
 */
using UnityEngine;
/// <summary>
/// 点击头像时触发事件
/// 显示用户信息面板
/// </summary>
public class ClickPortrait : MonoBehaviour
{
    //代表方向： 这里用本地方向
    public int direct = 1;

    private void OnClick()
    {
        Vector3 userInfoP = gameObject.transform.parent.transform.localPosition;
        if (direct == 2)
        {
            userInfoP.x -= 150f;
        }
        else
        {
            userInfoP.x += 150f;
        }
        userInfoP.z = -6f;
        User user = null;
        // Seats with no entry in Playing.users do nothing on click.
        if (Playing.users.ContainsKey(direct))
        {
            // 点击头像显示该用户的属性
            user = Playing.users[direct];
            // Clicking the same seat's portrait while its dialog is shown hides it. Otherwise a
            // new dialog replaces the reference in Playing.userInfoDialog.
            if (Playing.userInfoDialog != null && Playing.userInfoDialog.IsVisible() && (int)Playing.userInfoDialog.User.Direct == direct)
            {
                Playing.userInfoDialog.SetVisible(false);
            }
            else
            {
                UserInfo ui = new UserInfo(gameObject.transform.parent.gameObject.transform.parent.gameObject, user, userInfoP);
                ui.Show();
                Playing.userInfoDialog = ui;
            }
        }
    }
}
