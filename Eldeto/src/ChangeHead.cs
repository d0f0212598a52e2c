/*
 * Lets the user pick an avatar and saves it with the server in two steps. Start shows the current
 * logo and moves the selection frame onto the matching sprite, and ClickHead updates the shared
 * static savehead on each click. DoChangeHead sends savehead; a successful CHANGE_LOGO_RESP stores
 * the new logo and sends ModifyInfo. The MODIFY_INFO_RES reply then shows the result and returns
 * to the user center.
 */
using UnityEngine;
using static Eldeto.Common.HallLogic;
using ObnoRio;
using Eldeto.Common;

public class ChangeHead : MonoBehaviour {
    /// <summary>
    /// Avatar index picked on this screen, shared with ClickHead through this static; Start seeds
    /// it with the current logo.
    /// </summary>
    public static int savehead = 0;

    CommModule common = null;
	// Use this for initialization
	void Start () {
        savehead = UserDataEx.userData.iLogo;
        
        common = CommModule.Singleton;
        common.RegUiMsgHandler(UIHandleMessage);

        UISprite img = GameObject.Find("headPic").GetComponent<UISprite>();
        if (img != null)
        {
            img.spriteName = Register.getHeadSpriteName(UserDataEx.userData.iLogo);
            img.MakePixelPerfect();
        }

        Transform selectkuang = GameObject.Find("selectkuang").transform;
        // The frame lands on the object named "Sprite (" plus the sprite name, so each avatar
        // object must be named after its sprite; z is fixed at -1.
        selectkuang.localPosition = new Vector3(GameObject.Find("Sprite ("+img.spriteName+")").transform.localPosition.x,
            GameObject.Find("Sprite (" + img.spriteName + ")").transform.localPosition.y,-1);

        
	}

    bool UIHandleMessage(MsgItem item)
    {
        if (item.idMain == (byte)Main.Login)
        {
            if (item.idSub == (byte)Sub.CHANGE_LOGO_RESP)
            {
                WPServer_ChangeLogo_Resp logoRes = (WPServer_ChangeLogo_Resp)item.msg;
                if (logoRes.Success)
                {
                    UserDataEx.userData.iLogo = logoRes.iLogo;
                    Global.LastIcon = logoRes.iLogo;
                    common.ModifyInfo((uint)GlobalData.CurrentUser.Uid,
                        (byte)(logoRes.iLogo < 5 ? 0 : 1), string.Empty, string.Empty, string.Empty, string.Empty);

                }
                else
                {
                    Dialog.ShowOnlyMessage("修改头像失败");
					StatisticsUtil.addErrorEvent("ModifyHead", "修改头像失败");
                }
            }
            else if (item.idSub == (byte)Sub.MODIFY_INFO_RES)
            {
                WPServer_Modify_Info_Res ret = (WPServer_Modify_Info_Res)item.msg;
                DebugManager.Log("fill person data  ret.iRes ", ret.iRes);
                // An iRes of 0 means success; any other value shows the failure, records an error
                // event and returns false.
                if (ret.iRes == 0)
                {
                    Dialog.showResult(TextManager.Get("modify_info_prompt8"), ClickBtn, true);
                    return true;
                }
                Dialog.ShowOnlyMessage("修改头像失败");
				StatisticsUtil.addErrorEvent("ModifyHead", "修改头像失败");
                return false;
            }
        }
        return true;
    }

    private void ClickBtn(bool isOK)
    {
        SceneManager.LoadAppScenes(SceneType.UserCenter.ToString());
    }

    /// <summary>
    /// Shows msg when it is non-null and non-empty, otherwise otherMsg.
    /// </summary>
    private void ShowErrorDialog(string msg, string otherMsg)
    {
        if (msg != null && msg.Length > 0)
        {
            Dialog.showResult(msg, null, false);
        }
        else
        {
            Dialog.showResult(otherMsg, null, false);
        }
    }

    private void DoChangeHead()
    {
        CommModule.ChangeLogo(savehead);
    }

    private void Back()
    {
        SceneManager.LoadAppScenes(SceneType.UserCenter.ToString());
    }
}
