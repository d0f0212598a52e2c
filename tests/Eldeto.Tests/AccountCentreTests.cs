using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 注册账号, 以及大厅的 "修改资料" 进入的账号中心和它的各页 (修改密码, 绑定手机, 更换头像), 切换账号
    /// </summary>
    public class AccountCentreTests : SceneTests
    {
        /// <summary>
        /// Sets the input's value directly rather than typing, then lets one frame pass so the
        /// scene's scripts run before the next step.
        /// </summary>
        private static void type(string path, string text)
        {
            find(path).GetComponent<UIInput>().value = text;
            frames(1);
        }

        /// <summary>
        /// Calls the handler by name and passes the same object as its argument, then gives it one
        /// frame.
        /// </summary>
        private static void send(string path, string method)
        {
            find(path).SendMessage(method, find(path));
            frames(1);
        }

        /// <summary>
        /// Taps OK and waits two frames so the dialog has gone before the next step.
        /// </summary>
        private static void closeDialog()
        {
            UICamera.Tap(find("Dialog/Button_ok"));
            frames(2);
        }

        /// <summary>
        /// Waits past any modify_info_prompt4 text and returns only the dialog that comes after it.
        /// </summary>
        private static string waitDialog()
        {
            Assert.True(runUntil(() => dialogText() != null && dialogText() != TextManager.Get("modify_info_prompt4")));
            return dialogText();
        }

        /// <summary>
        /// Fails with the current scene's name in the message, and gives the new scene two frames
        /// before its objects are used.
        /// </summary>
        private static void waitScene(string name)
        {
            Assert.True(runUntil(() => Application.loadedLevelName == name), "scene " + Application.loadedLevelName);
            frames(2);
        }

        private static void enterAccountCentre(string name = "test", string password = "123456")
        {
            loginToHall(name, password);
            UICamera.Tap(find("userInfo"));
            waitScene("UserCenter");
        }

        private static void fillRegister(string name, string nick, string password, string repeat)
        {
            type("FastRegister/mAccountInput", name);
            type("FastRegister/mNicknameInput", nick);
            type("FastRegister/mPasswordInput", password);
            type("FastRegister/mRePasswordInput", repeat);
            send("FastRegister", "SubmitRegister");
        }

        [Fact]
        public void RegisterChecksTheFormThenRegistersAndEntersTheGame()
        {
            send("JavLogo", "ClickRegister");
            waitScene("Register");
            // A two-letter name is refused. Because dialogText is read at once, without waiting,
            // the check has to happen before anything goes to the server.
            fillRegister("ab", "新玩家", "abc123", "abc123");
            Assert.Equal(TextManager.Get("register_username_error"), dialogText());
            closeDialog();
            // The passwords differ only in their last character.
            fillRegister("player1", "新玩家", "abc123", "abc124");
            Assert.Equal(TextManager.Get("register_rePassword_error"), dialogText());
            closeDialog();

            fillRegister("player1", "新玩家", "abc123", "abc123");
            Assert.True(runUntil(() => find("FastRegister/mUsernameLabel").GetComponent<UILabel>().text == "player1"));
            Assert.True(find("FastRegister/mSuccessPanel").activeSelf);
            send("FastRegister", "EnterGame");
            waitScene("RoomChoose");
            Assert.Equal("新玩家", find("Label_username").GetComponent<UILabel>().text);
        }

        [Fact]
        public void RegisteringATakenNameShowsTheServersText()
        {
            send("JavLogo", "ClickRegister");
            waitScene("Register");
            // The name "test" already exists on the server, so the refusal text comes from the
            // server.
            fillRegister("test", "新玩家", "abc123", "abc123");
            Assert.Equal("用户名已存在", waitDialog());
        }

        [Fact]
        public void AccountCentreShowsTheAccountAndGamesWonAndLost()
        {
            GameServer.Account a = server.Accounts.ByName("test");
            // Won 3 and Lost 1 give a total of 4 and a win rate of 3 / 4 = 75%.
            a.Won = 3;
            a.Lost = 1;
            enterAccountCentre();

            Assert.Equal("test", find("Register/info_Panel/Panel_username/Input").GetComponent<UIInput>().value);
            Assert.Equal(GameServer.Accounts.TestNickName, find("Register/info_Panel/Panel_nickname/Input").GetComponent<UIInput>().value);
            Assert.Equal("nv2", find("headPic").GetComponent<UISprite>().spriteName);
            Assert.Equal("4", find("Register/left_panel/gameInfoPrefab(Clone)/total/Label_total").GetComponent<UILabel>().text);
            Assert.Equal("75%", find("Register/left_panel/gameInfoPrefab(Clone)/win_rate/Label_win_rate").GetComponent<UILabel>().text);
        }

        [Fact]
        public void GuestSavesANewLoginNameAndNickName()
        {
            // A guest account may set a new login name. The server is then checked under that new
            // name.
            find("JavLogo").SendMessage("ClickGuest", find("JavLogo"));
            waitScene("RoomChoose");
            UICamera.Tap(find("userInfo"));
            waitScene("UserCenter");

            type("Register/info_Panel/Panel_username/Input", "player9");
            type("Register/info_Panel/Panel_nickname/Input", "新的昵称");
            send("Register", "ModifyData");
            Assert.Equal(TextManager.Get("modify_info_prompt5"), waitDialog());
            Assert.Equal("player9", SelfUserInfo.Username);
            Assert.Equal("新的昵称", server.Accounts.ByName("player9").NickName);

            closeDialog();
            UICamera.Tap(find("RegisterBack"));
            waitScene("RoomChoose");
            Assert.Equal("新的昵称", find("Label_username").GetComponent<UILabel>().text);
        }

        [Fact]
        public void AccountCentreChecksShowTheirTexts()
        {
            enterAccountCentre();
            // Submitting with nothing changed gives modify_info_prompt7.
            send("Register", "ModifyData");
            Assert.Equal(TextManager.Get("modify_info_prompt7"), dialogText());
            closeDialog();
            type("Register/info_Panel/Panel_nickname/Input", "ab");
            send("Register", "ModifyData");
            Assert.Equal(TextManager.Get("dialog_register_error3"), dialogText());
            closeDialog();
            // A nickname starting with GOLD, the prefix that guest names get, is refused.
            type("Register/info_Panel/Panel_nickname/Input", "GOLD玩家");
            send("Register", "ModifyData");
            Assert.Equal(TextManager.Get("modifynicknameMsg3"), dialogText());
        }

        [Fact]
        public void ChangedPasswordWorksAtTheNextLoginAndAWrongOldOneFails()
        {
            enterAccountCentre();
            send("Register", "DoModifyPW");
            waitScene("ModifyPwd");
            type("ModifyPW/u_passwordOld", "wrong1");
            type("ModifyPW/u_passwordNew", "newpw88");
            send("ModifyPW", "SubmitModifyPW");
            Assert.Equal("原密码错误", waitDialog());
            closeDialog();

            // Only the old password is typed again; the new one is still in its field.
            type("ModifyPW/u_passwordOld", "123456");
            send("ModifyPW", "SubmitModifyPW");
            Assert.Equal(TextManager.Get("modify_info_prompt5"), waitDialog());
            closeDialog();
            waitScene("UserCenter");

            // Going back to Start and logging in with the new password shows that the server
            // stored it.
            Host.LoadLevelNow("Start");
            frames(2);
            loginToHall("test", "newpw88");
        }

        [Fact]
        public void BindPhoneWithItsCodeThenUnbind()
        {
            enterAccountCentre();
            send("Register", "DoBindPhone");
            waitScene("BindPhone");
            // Seven digits are refused on the spot, before any request is sent.
            type("BindPhone/bindPhone", "1380013");
            send("BindPhone", "GetMobileCode");
            Assert.Equal("请输入正确的手机号", dialogText());
            closeDialog();

            type("BindPhone/bindPhone", "13800138000");
            send("BindPhone", "GetMobileCode");
            Assert.Equal("验证码已发送到您的手机", waitDialog());
            closeDialog();
            type("BindPhone/bindCode", "000000");
            send("BindPhone", "SubmitMobileCode");
            Assert.Equal("验证码错误", waitDialog());
            closeDialog();

            // Uses the code the server generated for this account.
            type("BindPhone/bindCode", server.Accounts.ByName("test").CheckCode);
            send("BindPhone", "SubmitMobileCode");
            waitScene("UserCenter");
            Assert.Equal("已绑定手机", find("Label_mobile").GetComponent<UILabel>().text);

            // With a phone already bound, submitting again unbinds it without a code.
            send("Register", "DoBindPhone");
            waitScene("BindPhone");
            send("BindPhone", "SubmitMobileCode");
            Assert.Equal("解除绑定成功", waitDialog());
            Assert.Equal("", server.Accounts.ByName("test").Mobile);
        }

        [Fact]
        public void ChangedAvatarShowsInTheAccountCentreAndTheHall()
        {
            enterAccountCentre();
            send("Register", "changeHead");
            waitScene("ModifyHead");
            UICamera.Tap(find("ChangeHead/Sprite (nan3)"));
            send("ChangeHead", "DoChangeHead");
            Assert.Equal(TextManager.Get("modify_info_prompt8"), waitDialog());
            closeDialog();
            waitScene("UserCenter");
            Assert.Equal("nan3", find("headPic").GetComponent<UISprite>().spriteName);

            UICamera.Tap(find("RegisterBack"));
            waitScene("RoomChoose");
            // The hall's avatar is updated later, so this waits instead of reading it once.
            Assert.True(runUntil(() => find("headlogo").GetComponent<UISprite>().spriteName == "nan3"));
        }

        [Fact]
        public void SwitchAccountDisconnectsAndReturnsToStart()
        {
            loginToHall();
            send("RoomChoose/ChangeUID", "OnClickChangeUID");
            waitScene("Start");
            // Switching account must also close the hall connection, not just change the scene.
            Assert.False(Eldeto.Common.HallModule.Singleton.Connected);
        }
    }
}
