/*
 * Drives a screen that binds a phone number to the account, or unbinds the number already bound.
 * Start picks the mode from GlobalData.bind_mobile_number and registers UIHandleMessage with
 * CommModule, so server replies come back through that handler into OnBindMobileResp or
 * showHintMsg. GetMobileCode asks the server to send a code and starts a one-second countdown that
 * re-arms itself until ResetGetCode restores the button. SubmitMobileCode sends either the unbind
 * request or the bind-with-code request, depending on isunbind. A successful bind or unbind
 * updates the global number and returns to the user-center scene.
 */
using UnityEngine;
using System.Collections;
using ObnoRio;
using System;
using Eldeto.Common;

public class BindPhone : MonoBehaviour {
    private CommModule common = null;

    public UIInput bindPhone;
    public UIInput bindCode;
    public UIButton btnGetCode;
    public UILabel labelGetCode;
    public UIButton btn_bind;
    public UIButton btn_unbind;

    /// <summary>
    /// True when a number is already bound, so submitting unbinds; only showUnBindedInfo and
    /// showBindInfo set it.
    /// </summary>
    private bool isunbind = false;
    /// <summary>
    /// Seconds left before another code may be requested; Timing lowers it by one each second and
    /// ResetGetCode puts it back to 60.
    /// </summary>
    private int seconds = 60;

    /// <summary>
    /// Shows the bound number read-only and swaps the bind button for the unbind button. The scene
    /// must hold an active object named Panel_new, because GameObject.Find returns null when it
    /// finds none.
    /// </summary>
    private void showUnBindedInfo()
    {
        isunbind = true;
        bindPhone.value = GlobalData.bind_mobile_number;
        GameObject.Find("Panel_new").SetActive(false);
        bindPhone.enabled = false;
        btn_bind.gameObject.SetActive(false);
        btn_unbind.gameObject.SetActive(true);
    }

    private void showBindInfo()
    {
        isunbind = false;
        btn_bind.gameObject.SetActive(true);
        btn_unbind.gameObject.SetActive(false);
    }

    void Start ()
    {
        common = CommModule.Singleton;
        common.RegUiMsgHandler(UIHandleMessage);

        labelGetCode.color = Color.yellow;

        // Any value other than the empty string, null included, counts as already bound; only an
        // empty string selects bind mode.
        if (!string.Empty.Equals(GlobalData.bind_mobile_number))
        {
            showUnBindedInfo();
        }
        else
        {
            showBindInfo();
        }
	}

    private void SubmitMobileCode()
    {
        // Unbind sends just the phone number with EBT_OPEARATION; no code is checked.
        if (isunbind)
        {
            common.SendBindMobileReq(bindPhone.value, string.Empty, string.Empty, EM_BIND_TYPE.EBT_OPEARATION);
        }
        else
        {
            // Bind mode needs both fields non-empty; otherwise a prompt is shown and nothing is
            // sent.
            if (string.Empty.Equals(bindPhone.value) || string.Empty.Equals(bindCode.value))
            {
                Dialog.Show("请输入手机号或者验证码", null, true);
                return;
            }
            // The bind request carries the typed code with EBT_BIND and EBT_VERIFY; the reply is
            // later matched on the EBT_BIND bit.
            common.SendBindMobileReq(bindPhone.value, string.Empty, bindCode.value, EM_BIND_TYPE.EBT_BIND, EM_BIND_TYPE.EBT_VERIFY);
        }
    }

    private void BackBtn()
    {
        SceneManager.LoadAppScenes(SceneType.UserCenter.ToString());
    }

    /// <summary>
    /// Dialog callback that leaves for the user-center scene only when the dialog was confirmed.
    /// </summary>
    private void BackToModify(bool isok)
    {
        if(isok)
        {
            SceneManager.LoadAppScenes(SceneType.UserCenter.ToString());
        }
    }

    /// <summary>
    /// Only the length is checked, so any 11 characters pass, digits or not. The button is disabled
    /// and greyed and the countdown starts before the request goes out with EBT_NEW and EBT_SIM;
    /// OnBindMobileResp recognises that reply by its EBT_SIM bit.
    /// </summary>
    private void GetMobileCode()
    {
        if (bindPhone.value.Length != 11)
        {
            Dialog.Show("请输入正确的手机号", null, true);
            return;
        }

        btnGetCode.normalSprite = "btn_hqyzmagain";
        btnGetCode.hoverSprite = "btn_hqyzmagain";
        btnGetCode.pressedSprite = "btn_hqyzmagain";
        btnGetCode.isEnabled = false;
        labelGetCode.text = "60秒后再次获取";
        labelGetCode.fontSize = 22;
        labelGetCode.color = Color.gray;
        StartCoroutine(Timing());

        common.SendBindMobileReq(bindPhone.value, string.Empty, string.Empty, EM_BIND_TYPE.EBT_NEW, EM_BIND_TYPE.EBT_SIM);
    }

    /// <summary>
    /// Restores the normal sprites, label and colour and re-enables the button; resetting seconds
    /// to 60 lets the next countdown start from full.
    /// </summary>
    private void ResetGetCode()
    {
        btnGetCode.normalSprite = "btn_hqyzm";
        btnGetCode.hoverSprite = "btn_hqyzm";
        btnGetCode.pressedSprite = "btn_hqyzm_pressed";
        btnGetCode.isEnabled = true;
        labelGetCode.text = "获取验证码";
        labelGetCode.fontSize = 26;
        labelGetCode.color = Color.yellow;

        seconds = 60;
    }

    /// <summary>
    /// Each run waits one second, lowers seconds and rewrites the label, then starts a fresh copy
    /// of itself. From 60 the label reads 59, 58 and so on; after about 60 seconds seconds reaches
    /// 0, the chain ends and the button is reset. The label GetMobileCode sets covers the first
    /// second.
    /// </summary>
    IEnumerator Timing()
    {
        yield return new WaitForSeconds(1);

        seconds -= 1;
        labelGetCode.text = seconds + "秒后再次获取";

        if (seconds == 0)
        {
            StopAllCoroutines();
            ResetGetCode();
        }
        else
        {
            StartCoroutine(Timing());
        }
    }

    /// <summary>
    /// On success, byOP is tested in a fixed order: an exact EBT_OPEARATION means unbind, then the
    /// EBT_SIM bit means a code was sent, then the EBT_BIND bit means bound. A reply with both
    /// EBT_SIM and EBT_BIND set is therefore handled as code-sent.
    /// </summary>
    private void OnBindMobileResp(object obj)
    {
        string message = string.Empty;
        WPServer_Bind_Mobile_Resp bindResp = (WPServer_Bind_Mobile_Resp)obj;
        if (bindResp.Success)
        {
            if (bindResp.byOP == (byte)EM_BIND_TYPE.EBT_OPEARATION)
            {
                //解除绑定
                GlobalData.bind_mobile_number = string.Empty;
                message = "解除绑定成功";
                Dialog.Show(message, BackToModify, true);
            }
            else if ((bindResp.byOP & (byte)EM_BIND_TYPE.EBT_SIM) != 0)
            {
                message = "验证码已发送到您的手机";
                Dialog.ShowOnlyMessage(message);
            }
            else if ((bindResp.byOP & (byte)EM_BIND_TYPE.EBT_BIND) != 0)
            {
                // Stores the number the server returned, not the typed one, and leaves after a
                // half-second delay so the pop message can be seen.
                GlobalData.bind_mobile_number = bindResp.MobileNumber;
                DebugManager.Log("绑定后返回的号码：" + bindResp.MobileNumber);
                message = "绑定成功";
                PopMessageUtil.showPopMessage(message, PopMessageUtil.PopMsgType.PMT_Normal);

                StartCoroutine("ReturnToUserCenter");
            }
        }
        else
        {
            message = bindResp.ResultInfo;
            // A failed bind-type request that the server reports as already bound gets a dialog
            // that returns to the user center on confirm; any other failure only shows the
            // server's text.
            if ((bindResp.OperationType & EM_BIND_TYPE.EBT_BIND) != EM_BIND_TYPE.EBT_NULL && bindResp.Binded == true)
            {
                Dialog.Show(message, BackToModify, true);
            }
            else
            {
                Dialog.ShowOnlyMessage(message);
            }
        }
    }

    /// <summary>
    /// Started by name so that showHintMsg can cancel it with StopCoroutine using the same string.
    /// </summary>
    IEnumerator ReturnToUserCenter()
    {
        yield return new WaitForSeconds(0.5f);
        BackToModify(true);
    }

    /// <summary>
    /// Cancels any pending automatic return, then shows the server hint in a dialog whose confirm
    /// returns to the user center.
    /// </summary>
    void showHintMsg(string strInfo)
	{
        StopCoroutine("ReturnToUserCenter");
		Dialog.Show(strInfo,BackToModify, true);
	}

    /// <summary>
    /// Handles only Login main-id messages. Two different hint sub-ids, one from the room enum and
    /// one from Sub, both reach showHintMsg, each with its own message type. Returns true for every
    /// message, handled or not.
    /// </summary>
    bool UIHandleMessage(MsgItem item)
    {
        if (item.idMain == (byte)Main.Login)
        {
            switch (item.idSub)
            {
                case (byte)Sub.BIND_MOBILE_RESP:
                    OnBindMobileResp(item.msg);
                    break;
                case (byte)Eldeto.Common.HallLogic.Room.Sub.WPSERVER_HINT_MSG:
                    showHintMsg(((WP_WPServer_Hint_Msg)item.msg).HintString);
                    break;
                case (byte)Sub.WPSERVER_HINT_MSG:
                    showHintMsg(((WP_WPServer_Hint_Msg_Ex)item.msg).HintString);
                    break;
            }
        }
        return true;
    }
}
