/*
 * Tests QQ sign-in from the Start scene: each case sets ELDETO_PLATFORM_ACCOUNT, sends
 * ClickQQLogin to JavLogo, then polls with runUntil for a scene change or a dialog. The cases
 * cover a repeat sign-in keeping the user id, switching to the typed login through ChangeUID, an
 * empty account returning to a reloaded Start, and a server-refused account.
 */
using System;
using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 第三方登录: 登录界面的 QQ 按钮, 手机登录 SDK 的替身答 ELDETO_PLATFORM_ACCOUNT 的账号
    /// </summary>
    public class ThirdPartyLoginTests : SceneTests
    {
        private static void clickQQLogin(string platformAccount)
        {
            // Set before the click so the account is in place when sign-in starts; the variable is
            // process-wide and stays set afterwards.
            Environment.SetEnvironmentVariable("ELDETO_PLATFORM_ACCOUNT", platformAccount);
            find("JavLogo").SendMessage("ClickQQLogin", find("JavLogo"));
        }

        [Fact]
        public void SignInGoesToRoomChooseAndTheNextSignInFindsTheSameAccount()
        {
            clickQQLogin("alice");
            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"), "scene " + Application.loadedLevelName);
            Assert.Equal("alice", SelfUserInfo.Username);
            // Kept to check that signing in again as the same account gives the same id.
            uint uid = Global.CurrentUserId_uint;

            Host.LoadLevelNow("Start");
            // Lets the reloaded Start scene run before the next click.
            frames(2);
            clickQQLogin("alice");
            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"), "scene " + Application.loadedLevelName);
            Assert.Equal(uid, Global.CurrentUserId_uint);
        }

        [Fact]
        public void AfterChangingAccountTheTypedAccountLogsIn()
        {
            clickQQLogin("alice");
            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"), "scene " + Application.loadedLevelName);

            find("RoomChoose/ChangeUID").SendMessage("OnClickChangeUID");
            Assert.True(runUntil(() => Application.loadedLevelName == "Start"));
            frames(2);
            loginToHall();
            Assert.Equal("test", SelfUserInfo.Username);
        }

        [Fact]
        public void CancelledSignInGoesBackToStartAndTheOwnLoginStillWorks()
        {
            GameObject start = find("JavLogo");
            clickQQLogin("");
            // Comparing JavLogo with the saved object tells a reloaded Start scene apart from the
            // one already open.
            Assert.True(runUntil(() => Application.loadedLevelName == "Start" && find("JavLogo") != start));
            frames(2);
            Assert.Equal("", SelfUserInfo.Username);

            loginToHall();
            Assert.Equal("test", SelfUserInfo.Username);
        }

        [Fact]
        public void RefusedPlatformAccountShowsTheServersText()
        {
            // Set before the click so the server refuses this account.
            server.RefusedPlatformAccount = "mallory";
            clickQQLogin("mallory");

            Assert.True(runUntil(() => dialogText() != null));
            Assert.Equal("该第三方账号已被禁止登录", dialogText());
            UICamera.Tap(find("Dialog/Button_ok"));
            Assert.True(runUntil(() => Application.loadedLevelName == "Start"));
        }
    }
}
