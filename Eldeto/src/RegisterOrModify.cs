/*
 * Sends an account change to the server and handles the reply; Register.Submit adds it to the wait
 * dialog. Start registers UIHandleMessage first, then sends either a password update, when
 * GlobalData.isFromModifyPWScene is set, or a login name and nickname update built from Register's
 * static fields. Replies are ignored unless GlobalData.isConnecting is true. On success the new
 * values are copied into GlobalData.CurrentUser and SelfUserInfo, saved locally, and a result
 * dialog is shown; failures show the server text or a coded fallback. Login results and
 * disconnects are handled here too.
 */
using System;
using UnityEngine;
using Eldeto.Common;

//修改账号信息

public class RegisterOrModify : MonoBehaviour
{
    private string loginName;
    private string nickname;
    /// <summary>
    /// Password kept for the local update after success: the current one on the info path, the new
    /// one on the password path.
    /// </summary>
    private string password;
    private string errMsgStr;
    private byte sexNumber;
    private bool hasRegister = false;
    bool sex = true;
    void Start()
    {
        // The handler is registered before the request is sent, so the reply can be handled.
        CommModule.Singleton.RegUiMsgHandler(new UiMsgHandler(UIHandleMessage));
        ModifyInfoData();
    }

    private void ShowErrorDialog(string msg, string otherMsg)
    {
        // Shows the server's message when it is non-empty, otherwise the fallback text.
        if (msg != null && msg.Length > 0)
        {
            Dialog.showResult(msg, ClickBtn, false);
        }
        else
        {
            Dialog.showResult(otherMsg, ClickBtn, false);
        }
    }

    //Modify Data
    public void ModifyInfoData()
    {
        // Password path: name, nickname and sex come from the stored account. Info path: they come
        // from Register's statics, and the current password is kept.
        if (GlobalData.isFromModifyPWScene)
        {
            loginName = SelfUserInfo.Username;
            nickname = SelfUserInfo.Nickname;
            sex = GlobalData.CurrentUser.Sex;
            ModifyPwRequest();
        }
        else
        {
            loginName = Register.loginName;
            password = SelfUserInfo.Password;
            nickname = Register.nickname;
            sex = Register.sex;
            SendFillDataRequest();
        }
    }
    private void updateUserInfo()
    {
        GlobalData.CurrentUser.LoginName = loginName;
        GlobalData.CurrentUser.Nickname = nickname;
        GlobalData.CurrentUser.Sex = sex;
    }
    private void SendFillDataRequest()
    {
        // The login name is passed through NGUITools.StripSymbols before any comparison or
        // sending.
        loginName = NGUITools.StripSymbols(loginName);
        sexNumber = (byte)(sex ? 1 : 0);
        string tempLoginName = string.Empty;
        string userNickName = string.Empty;
        string tempPassword = string.Empty;
        bool isVIP = false;
        //vip可修改账号
        if (!GlobalData.CurrentUser.IsVisitor())
        {
            tempLoginName = string.Empty;
        }
        else
        {
            if (!loginName.Equals(SelfUserInfo.Username))
            {
                tempLoginName = loginName;
                userNickName = nickname;
                DebugManager.Log("tempLoginName  " + tempLoginName);
                isVIP = true;
            }
        }


        // Any changed nickname is sent; an unchanged one goes as an empty string unless the
        // visitor branch above filled it.
        if (!nickname.Equals(GlobalData.CurrentUser.Nickname))
        {
            userNickName = nickname;
        }
        DebugManager.Log("tempLoginName 2 " + tempLoginName);

        // VIP users who are not changing their login name go through the VIP nickname request,
        // which carries only uid and nickname.
        if (HallLogic.IsVip && !isVIP)
        {

            CommModule.ReqModifyVIPNickName((uint)GlobalData.CurrentUser.Uid, userNickName, 0);
        }
        else
        {
            // An empty new password with the current password as the old one changes only sex,
            // login name and nickname.
            CommModule.Singleton.ModifyInfo((uint)GlobalData.CurrentUser.Uid, sexNumber, tempLoginName,
            userNickName, tempPassword, SelfUserInfo.Password);

            password = SelfUserInfo.Password;
            DebugManager.Log("SendFillDataRequest  uid =" + (uint)GlobalData.CurrentUser.Uid + "   sex="+sexNumber+" loginname="+tempLoginName+" nickname="+userNickName+" pw=****** old_pw=******");

        }


    }
    private void ModifyPwRequest()
    {
        loginName = SelfUserInfo.Username;
        sexNumber = (byte)(sex? 1 : 0);
        // The current sex is sent rather than sexNumber, so a password change never alters sex.
        byte oldSex = GlobalData.CurrentUser.Sex ? System.Convert.ToByte(1) : System.Convert.ToByte(0);//资料修改成功后，用这个值来判断性别
        //设置密码
        if (ModifyPW.isSetPassword)
        {
            password = ModifyPW.passwordSet;
            CommModule.Singleton.ModifyInfo(
                (uint)GlobalData.CurrentUser.Uid,
                oldSex, 
                string.Empty, 
                string.Empty, 
                ModifyPW.passwordSet,
                SelfUserInfo.Password);
            DebugManager.Log(" ModifyPwRequest   uid =" + (uint)GlobalData.CurrentUser.Uid + "   sex=" + sexNumber + " loginname=" + SelfUserInfo.Username + " nickname=" + SelfUserInfo.Nickname + " pw=****** old_pw=******");
        }
        //修改密码
        else
        {
            password = ModifyPW.passwordNew;
            CommModule.Singleton.ModifyInfo(
                (uint)GlobalData.CurrentUser.Uid,
                oldSex,
                string.Empty,
                string.Empty,
                ModifyPW.passwordNew,
                ModifyPW.passwordOld
                );
            DebugManager.Log("ModifyPwRequest   uid =" + (uint)GlobalData.CurrentUser.Uid + "   sex=" + sexNumber + " loginname=" + SelfUserInfo.Username + " nickname=" + SelfUserInfo.Nickname + " pw=****** old_pw=******");
        }
        
    }

    private void SendLoginRequest()
    {
        CommModule.Singleton.Login(loginName, password, GlobalData.GAME_ID, string.Empty, false);
        DebugManager.Log("Send Login---->>>>---");
    }

    private bool UIHandleMessage(MsgItem item)
    {
        DebugManager.Log("idMain:" + item.idMain + "==idSub:" + item.idSub);
        // Messages that arrive while isConnecting is false are dropped with false.
        if (!GlobalData.isConnecting)
        {
            return false;
        }
        if (item.idMain == WpMsgs.WPS_SERVER_MSG && item.idSub == WpMsgs.WP_MSG_ID_MODIFY_INFO_RES)
        {
            WPServer_Modify_Info_Res ret = (WPServer_Modify_Info_Res)item.msg;
            DebugManager.Log("fill person data  ret.iRes ", ret.iRes);
            // An iRes of 0 means success; every other value shows the server's FailInfo or the
            // fallback tagged "[254]".
            if (ret.iRes == 0)
            {
                DebugManager.Log("fill person data  OK --------");
                //fill person data success
                updateUserInfo();
                SelfUserInfo.saveLocalUserInfo();
                ModifyData();
                if (GlobalData.isFromModifyPWScene)
                {
                    Dialog.showResult(TextManager.Get("modify_info_prompt5"), ModifyPWResultDo, true);
                }
                else
                {
                    // Makes Register's Update re-run Start, so the screen shows the saved values.
                    Register.needRefresh = true;
                    Dialog.showResult(TextManager.Get("modify_info_prompt5"), ResultDo, true);

                }
                return true;
            }
            else
            {
                errMsgStr = ret.FailInfo;
                DebugManager.Log("fill person data failed --ret.FailInfo---" + ret.FailInfo + "--<<----");
                DebugManager.Log("fill person data failed -----" + errMsgStr + "---<<----");
                ShowErrorDialog(errMsgStr, TextManager.Get("dialog_prompt3") + "[254]");
                return false;
            }
        }

        //vip modify nickname
        if (item.idMain == WpMsgs.WPS_SERVER_MSG && item.idSub == WpMsgs.WP_MSG_ID_VIP_MODIFY_NICKNAME_RESP)
        {
            WPServer_VipModify_NickNameResp ret = (WPServer_VipModify_NickNameResp)item.msg;
            DebugManager.Log("VIP modify nickname  ret.Success ", ret.Success);
            if (ret.Success)
            {
                DebugManager.Log("VIP modify nickname  OK --------");
                //modify nickname success
                GlobalData.CurrentUser.Nickname = nickname;
                SelfUserInfo.Nickname = GlobalData.CurrentUser.Nickname;
                Register.needRefresh = true;
                Dialog.showResult(TextManager.Get("modify_info_prompt9"), ResultDo, true);
                return true;
            }
            else
            {
                errMsgStr = ret.FailInfo;
                DebugManager.Log("fill person data failed --ret.FailInfo---" + ret.FailInfo + "--<<----");
                DebugManager.Log("fill person data failed -----" + errMsgStr + "---<<----");
                ShowErrorDialog(errMsgStr, TextManager.Get("dialog_prompt3") + "[254]");
                return false;
            }
        }
        
        if (item.msg is SCMDisconnectOrHeartMissed)
        {
            SCMDisconnectOrHeartMissed ret = (SCMDisconnectOrHeartMissed)item.msg;
            // Only error disconnects prompt; confirming reloads the start scene through
            // GoToReLogin.
            if (ret.IsError)
            {
                Dialog.Show(TextManager.Get("network_prompt1"), GoToReLogin);
            }
        }
        
        if (item.msg is SCMLoginResult)
        {
            SCMLoginResult result = (SCMLoginResult)item.msg;
            DebugManager.Log("result.Success ", result.Success);
            if (result.Success)
            {
                DebugManager.Log("register login success");
                // On login success, the user data and server list are stored, LastLoginType is set
                // to 0, and the hall scene loads.
                GlobalData.CurrentUser.LoginName = loginName;
                SelfUserInfo.setUserInfo(result.UserData);

                GlobalData.serverList = HallLogic.serverlist;
                
                SelfUserInfo.LastLoginType = 0;
                SelfUserInfo.saveLocalUserInfo();
                if (hasRegister)
                {
                    DebugManager.Log("register login CountRegisterNumber --1--");
                    hasRegister = false;
                    RecordRegisterHelper.recordRegisterMethod(result.UserData._userID);
                }
                SceneManager.LoadAppScenes("RoomChoose");
                return true;
            }
            else
            {
                errMsgStr = result.ErrorInfo;
                DebugManager.Log("register login failed", errMsgStr);
                WPServer_Login_Ret loginRet = result.LoginRet;
                // iRes 1 to 6 each pick a dialog, and otherwise bit 2 of dwRetVal does. The bit
                // 4/8/16/32/1024 chain below is a separate test, so two dialogs can show: iRes 1
                // with bit 4 set shows verify_msg10 and verify_msg14.
                if (loginRet.iRes == -1 && loginRet.FailInfo.Length > 0)
                {
                    errMsgStr = result.ErrorInfo;
                }
                else if (loginRet.iRes == 1)
                {
                    Dialog.showResult(TextManager.Get("verify_msg10"), goToLoginScenes,false);
                }
                else if (loginRet.iRes == 2)
                {
                    Dialog.showResult(TextManager.Get("verify_msg10"),goToLoginScenes,false);
                }
                else if (loginRet.iRes == 3)
                {
                    Dialog.showResult(TextManager.Get("verify_msg11"), goToLoginScenes, false);
                }
                else if (loginRet.iRes == 4)
                {
                    Dialog.showResult(TextManager.Get("verify_msg11"),goToLoginScenes,false);
                }
                else if (loginRet.iRes == 5)
                {
                    Dialog.showResult(TextManager.Get("verify_msg13"),goToLoginScenes,false);
                }
                else if (loginRet.iRes == 6)
                {
                    Dialog.showResult(TextManager.Get("verify_msg12"), goToLoginScenes, false);
                }
                else if ((loginRet.dwRetVal & 2u) == 2u)
                {
                    Dialog.showResult(TextManager.Get("verify_msg10"), goToLoginScenes, false);
                }

                if ((loginRet.dwRetVal & 4u) == 4u)
                {
                    Dialog.showResult(TextManager.Get("verify_msg14"), goToLoginScenes, false);
                }
                else if ((loginRet.dwRetVal & 8u) == 8u)
                {
                    Dialog.showResult(TextManager.Get("verify_msg15"), goToLoginScenes, false);
                }
                else if ((loginRet.dwRetVal & 16u) == 16u)
                {
                    Dialog.showResult(TextManager.Get("verify_msg16"),goToLoginScenes,false);
                }
                else if ((loginRet.dwRetVal & 32u) == 32u)
                {
                    Dialog.showResult(TextManager.Get("verify_msg17"), goToLoginScenes, false);
                }
                else if ((loginRet.dwRetVal & 1024u) == 1024u)
                {
                    Dialog.showResult(TextManager.Get("verify_msg9"), goToLoginScenes, false);
                }



                else if ((loginRet.iRes == -1 && loginRet.FailInfo.Length > 0) || ((loginRet.iRes < 1 || loginRet.iRes > 6) && (loginRet.dwRetVal & 2u) != 2u))
                {
                    ShowErrorDialog(errMsgStr, TextManager.Get("dialog_prompt3")+"[355]");
                }
                return false;
            }
        }

        return false;
    }
    public void goToLoginScenes(bool isOK)
    {
        if (isOK)
        {
        }
    }
    public void GoToReLogin(bool isOK)
    {
        if (isOK)
        {
            SceneManager.LoadScenes("Start");
        }
    }

    public void ClickBtn(bool isOK)
    {
        if (isOK)
        {

        }
    }

    public void ResultDo(bool isOK)
    {
        if (isOK)
        {
        }
    }

    public void ModifyPWResultDo(bool isOK)
    {
        if (isOK)
        {
            //设置密码|修改密码 成功后 询问一次是否需要弹修改密码提示窗口
            CommModule.PhoneReg_GetPasswordStatus((int)HallLogic.m_selfinfo.dwUserID, 0);//为了处理多次问一修改密码的问题
            DebugManager.Log("modify password HallLogic.PswChanged = " + (int)HallLogic.m_selfinfo.dwUserID);

            // The stored password is updated only when the dialog is confirmed, before UserCenter
            // loads.
            SelfUserInfo.Password = password;
            SceneManager.LoadScenes("UserCenter");
        }
    }

    private void ModifyData()
    {
        //账号赋值
        SelfUserInfo.Username = loginName;
        SelfUserInfo.Password = password;
        DebugManager.Log(" ModifyData -->GameMain.QuickPassword ******");
        DebugManager.Log(" ModifyData -->GameMain.QuickUsername " + SelfUserInfo.Username);

        //全局数据保存
        GlobalData.CurrentUser.LoginName = loginName;
        GlobalData.CurrentUser.Nickname = nickname;
        GlobalData.CurrentUser.Sex = sexNumber == 1 ? true : false;
    }
}
