using System;
using Eldeto.Common;
using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 登录界面的脚本在引擎替身里对着替身服务器运行, 场景的脚本同 example
    /// </summary>
    public class LoginScreenTests : SceneTests
    {
        [Fact]
        public void StartShowsTheSavedAccountAndEnablesLogin()
        {
            // With no saved account the login button starts disabled.
            Assert.False(find("JavLogo/mLoginButton").GetComponent<UIButton>().isEnabled);

            SelfUserInfo.Username = "test";
            SelfUserInfo.Password = "123456";
            // Start is reloaded so it reads the saved name and password.
            Host.LoadLevelNow("Start");
            frames(2);

            Assert.Equal("test", find("JavLogo/mUsernameInput").GetComponent<UIInput>().value);
            Assert.Equal("123456", find("JavLogo/mPasswordInput").GetComponent<UIInput>().value);
            Assert.True(find("JavLogo/mLoginButton").GetComponent<UIButton>().isEnabled);
        }

        [Fact]
        public void LoginGoesToRoomChoose()
        {
            typeLogin("test", "123456");
            find("JavLogo").SendMessage("ClickLogin", find("JavLogo"));

            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"), "scene " + Application.loadedLevelName);
            Assert.Equal("test", SelfUserInfo.Username);
            Assert.Equal(1001u, Global.CurrentUserId_uint);
        }

        [Fact]
        public void WrongPasswordShowsTheVerifyText()
        {
            typeLogin("test", "wrong");
            find("JavLogo").SendMessage("ClickLogin", find("JavLogo"));

            Assert.True(runUntil(() => dialogText() != null));
            Assert.Equal(TextManager.Get("verify_msg10"), dialogText());
            // Exactly one Dialog object exists, so the failure isn't shown twice.
            Assert.Single(Host.AllObjects(false), go => go.name == "Dialog");

            UICamera.Tap(find("Dialog/Button_ok"));
            Assert.True(runUntil(() => Application.loadedLevelName == "Start"));
        }

        [Fact]
        public void GuestQuickStartRegistersLogsInAndKeepsTheAccount()
        {
            find("JavLogo").SendMessage("ClickGuest", find("JavLogo"));

            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"), "scene " + Application.loadedLevelName);
            Assert.StartsWith("GOLD", SelfUserInfo.Username);
            Assert.Equal("GuestAccount", SelfUserInfo.IsGuestAccount);

            Host.LoadLevelNow("Start");
            frames(2);
            Assert.Equal(SelfUserInfo.Username, find("JavLogo/mUsernameInput").GetComponent<UIInput>().value);
        }

        [Fact]
        public void LostConnectionOutsideTheHallLeadsBackToStart()
        {
            loginToHall();

            // Help is outside the hall, so losing the connection there must still lead back to
            // Start.
            SceneManager.LoadAppScenes("Help");
            Assert.True(runUntil(() => Application.loadedLevelName == "Help"));
            server.Stop();

            Assert.True(runUntil(() => dialogText() != null));
            Assert.Equal("连接已断开！[0000]", dialogText());
            UICamera.Tap(find("Dialog/Button_ok"));
            Assert.True(runUntil(() => Application.loadedLevelName == "Start"));
        }

        [Fact]
        public void LoginElsewhereShowsTheCutReasonAndLeadsBackToStart()
        {
            loginToHall();

            // 另一部手机用同一账号登录
            byte[] body = Utils.StructToBytes(new WPServer_Login("test", "123456", false, ""));
            // A frame is the 4-byte head followed by the body. The length passed to Pack counts
            // the head too.
            byte[] frame = new byte[4 + body.Length];
            MsgHead.Pack(new Pub.TMsgIds(3, 5), (ushort)frame.Length, frame, 0);
            for (int i = 0; i < body.Length; i++)
                frame[4 + i] = (byte)(body[i] ^ 123);
            // Connects to the same server, using the port that the fixture put into ELDETO_SERVER.
            using (System.Net.Sockets.TcpClient other = new System.Net.Sockets.TcpClient("127.0.0.1", int.Parse(Environment.GetEnvironmentVariable("ELDETO_SERVER").Split(':')[1])))
            {
                other.GetStream().Write(frame, 0, frame.Length);
                Assert.True(runUntil(() => hasDialog("您的账号在别处登录，请重新登录。")));
            }

            UICamera.Tap(find("Dialog/Button_ok"));
            Assert.True(runUntil(() => Application.loadedLevelName == "Start"));
        }

        [Fact]
        public void BackKeyAsksAndQuits()
        {
            frames(25);
            Host.PressKey(KeyCode.Escape);
            frames(2);
            Assert.Equal(TextManager.Get("dialog_quitApp"), dialogText());

            UICamera.Tap(find("Dialog/Button_ok"));
            Assert.True(runUntil(() => Host.QuitRequested, 3));
        }
    }
}
