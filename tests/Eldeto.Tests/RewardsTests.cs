/*
 * Drives the hall scene scripts after a login against the in-process game server, and checks
 * rewards, tasks, settings, help pages and small popups by reading labels and toggles by path. The
 * constructor sets the test account's score to 0 before any test logs in, so every login here sets
 * off the top-up. The helpers text and coinsShown poll through runUntil from SceneTests until a
 * label reaches an expected value, and the asserts wrap their boolean results.
 */
using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 奖励, 任务, 设置, 帮助与小界面: 大厅的脚本对着替身服务器, 同 example 的场景
    /// </summary>
    public class RewardsTests : SceneTests
    {
        /// <summary>
        /// Runs after the SceneTests constructor has started the server and loaded "Start", but
        /// before any test logs in, so the changed score is what the login sees.
        /// </summary>
        public RewardsTests()
        {
            server.Accounts.ByName("test").Score = 0;   // 低于底限: 登录时补充
        }

        /// <summary>
        /// Returns null when nothing is at the path, so polling predicates can compare the result
        /// with a string while the UI is still being built.
        /// </summary>
        private static string text(string path)
        {
            GameObject go = find(path);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        /// <summary>
        /// Waits up to 10 real seconds for the hall's coin label to equal the string exactly, and
        /// returns false on timeout instead of throwing.
        /// </summary>
        private static bool coinsShown(string coins)
        {
            return runUntil(() => text("RoomChoose/m_lblScore") == coins, 10);
        }

        [Fact]
        public void CoinsBelowTheFloorAtLoginAreToppedUpWithANotice()
        {
            loginToHall();

            // Starting from 0, the top-up makes the shown score 1000.
            Assert.True(coinsShown("1000"));
            Assert.True(runUntil(() => text("AnchorTop/PopMessage(Clone)/Label/Text") == "您的筹码少于100，系统为您补充了1000筹码。"));
        }

        [Fact]
        public void AFinishedTasksPrizeIsFetchedAndTheCoinsChange()
        {
            loginToHall();
            // Waits until the hint is active and both visible tasks carry prize strings, so the
            // tap below opens the full dialog.
            Assert.True(runUntil(() => find("taskHint") != null && find("taskHint").activeSelf && TaskDataManager.getInstance().visibleList.Count == 2
                && TaskDataManager.getInstance().visibleList.TrueForAll(t => t.priseString != null && t.priseString.Count > 0)));

            UICamera.Tap(find("taskHint"));
            Assert.Equal("每日登录  1/1  已完成  奖励: 200积分\n对局三次  0/3  进行中  奖励: 500积分", dialogText());
            UICamera.Tap(find("Dialog/Button_ok"));

            // 1000 after the login top-up plus the 200 prize of the finished daily-login task
            // gives 1200.
            Assert.True(coinsShown("1200"));
            Assert.Equal(TaskData.USERTASK_INPRISE, TaskDataManager.getInstance().visibleList.Find(t => t.iTaskID == 1).iTaskState);
            // The hint goes inactive once the finished task's prize has been taken.
            Assert.True(runUntil(() => !find("taskHint").activeSelf));
        }

        [Fact]
        public void TheSpecialTimePrizeIsFetchedOnce()
        {
            loginToHall();
            Assert.True(runUntil(() => find("RewardsModule/RewardsSpecialTimePanel(Clone)") != null));
            GameObject panel = find("RewardsModule/RewardsSpecialTimePanel(Clone)");
            Assert.Equal("x500", text("RewardsModule/RewardsSpecialTimePanel(Clone)/PrizeNumLabel"));

            // Sent twice on purpose: the shown coins must reach 1000 + 500 = 1500 and stay there,
            // with no second 500 added.
            panel.SendMessage("OnClickDraw");
            panel.SendMessage("OnClickDraw");

            Assert.True(coinsShown("1500"));
            // 20 more frames give a repeated draw time to reach the server before its stored score
            // is checked.
            frames(20);
            Assert.Equal(1500, server.Accounts.ByName("test").Score);
        }

        [Fact]
        public void SettingsAreKeptAndTheMusicFollowsThem()
        {
            loginToHall();
            UICamera.Tap(find("btn_set"));
            frames(2);
            UICamera.Tap(find("settingBox(Clone)/mMusicUICheckbox"));
            UICamera.Tap(find("settingBox(Clone)/mSoundUICheckbox"));
            // Turning music off stops the audio source at once.
            Assert.False(AudioManager.Instance().GetComponent<AudioSource>().isPlaying);
            // Closing and reopening the box checks that the toggles are read back from the stored
            // preferences.
            find("settingBox(Clone)").SendMessage("Close");
            frames(2);

            UICamera.Tap(find("btn_set"));
            frames(2);
            Assert.False(find("settingBox(Clone)/mMusicUICheckbox").GetComponent<UIToggle>().value);
            Assert.False(find("settingBox(Clone)/mSoundUICheckbox").GetComponent<UIToggle>().value);
            Assert.True(find("settingBox(Clone)/mAnimUICheckbox").GetComponent<UIToggle>().value);
            // The fallback of 1 means a 0 here can only come from a stored preference.
            Assert.Equal(0, PlayerPrefs.GetInt(Settings.setting_sound, 1));
        }

        [Fact]
        public void TheLanguagePopupListsTheLanguagesAndSwitchesTheTexts()
        {
            loginToHall();
            UICamera.Tap(find("btn_set"));
            frames(2);
            UIPopupList languages = find("settingBox(Clone)/language").GetComponent<UIPopupList>();
            Assert.Equal(new[] { "Chinese", "English" }, languages.items);
            Assert.Equal("音乐", text("settingBox(Clone)/mMusicUICheckbox/Label"));

            languages.value = "English";
            Assert.Equal("Music", text("settingBox(Clone)/mMusicUICheckbox/Label"));
            // Sets the language back to Chinese before the test ends.
            languages.value = "Chinese";
        }

        [Fact]
        public void HelpPagesSwitchAndTheFeedbackCountsWhatIsLeft()
        {
            loginToHall();
            UICamera.Tap(find("btn_help"));
            Assert.True(runUntil(() => Application.loadedLevelName == "Help"));
            frames(2);
            Assert.StartsWith("升级（拖拉机）规则", text("HelpController/gameRule"));

            UICamera.Tap(find("PageCtrl/about"));
            Assert.False(find("HelpController/gameRule").activeSelf);
            Assert.StartsWith("版本: 1.0.0", text("Adapter/u_lblAbout"));

            UICamera.Tap(find("PageCtrl/feedback"));
            frames(1);
            // 503 characters make the counter show -3, so the count falls below zero rather than
            // stopping.
            find("feedback/advice").GetComponent<UIInput>().value = new string('字', 503);
            Assert.Equal("还可以输入 [ab252a]-3 [7f7f7f]字", text("feedback/advice/u_lblCntLeft"));
        }

        [Fact]
        public void AHintBoxGoesAwayOnItsOwn()
        {
            loginToHall();
            // Two calls within the display time join into one box, one line each.
            HintBox.Show("本局打 2", 1);
            HintBox.Show("庄家 测试玩家", 1);
            Assert.Equal("本局打 2\n庄家 测试玩家", text("hint_box(Clone)/Label"));

            // The box gets up to 5 real seconds to remove itself without any tap.
            Assert.True(runUntil(() => find("hint_box(Clone)") == null, 5));
        }

        [Fact]
        public void TheGuideShowsToANewAccountUntilTappedThatDay()
        {
            // A guest login creates a new account, for which the guide is shown.
            find("JavLogo").SendMessage("ClickGuest", find("JavLogo"));
            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"));
            frames(2);
            Assert.True(find("RoomChoose/m_guideUser").activeSelf);
            // Waits until the login has given a nonzero user id before the guide is hidden.
            Assert.True(runUntil(() => Eldeto.Common.HallLogic.UserDataEx.userData.dwUserId != 0));

            find("RoomChoose/m_guideUser").SendMessage("clickToHide");
            // Reloading the hall after clickToHide shows the guide is not created again.
            Application.LoadLevel("RoomChoose");
            frames(3);
            Assert.Null(find("RoomChoose/m_guideUser"));
        }
    }
}
