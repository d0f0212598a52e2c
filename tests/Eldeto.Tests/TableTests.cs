/*
 * Plays hands of the card game in the "gaming" scene against the server's bots, with deal seed 1
 * so the cards are the same on every run. Setup helpers build on each other: sitDown logs in and
 * enters the first room, deal readies and waits for 25 cards and the call buttons, and bury calls
 * hearts, buries the cards after the 25th and waits until self may lead. Tests poll with play,
 * which steps 0.25 s frames, and read the game state from GameLogic by reflection. CardRuleTests
 * calls the rule and hint functions directly, with no scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeto.Common;
using Eldeto.Upgrade;
using GameServer;
using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 牌桌 "gaming": 一局升级, 对着替身服务器 (发牌的种子 1: 自己有一对红桃 2, 叫主后坐庄)
    /// </summary>
    public class TableTests : SceneTests
    {
        /// <summary>
        /// Set after the base constructor has started the server but before any login, so the first
        /// deal already uses them.
        /// </summary>
        public TableTests()
        {
            server.DealSeed = 1;
            server.TablePace = 0.2;
        }

        /// <summary>每帧 0.25 秒, 动画走得快</summary>
        private static bool play(Func<bool> done, double seconds = 30)
        {
            return runUntil(done, seconds, 0.25f);
        }

        private static void tap(string path)
        {
            // Asserts the tap hit something, then runs one frame so its effect is visible.
            Assert.True(UICamera.Tap(find(path)), "tap " + path);
            frames(1);
        }

        private static void tap(GameObject card)
        {
            Assert.True(UICamera.Tap(card));
            frames(1);
        }

        /// <summary>GameLogic.gameState (GameLogic is internal to the game's scripts)</summary>
        private static emGameStateUG state()
        {
            // Reads a static field by reflection on a type looked up by name; every test using
            // state() depends on that name.
            return (emGameStateUG)typeof(Playing).Assembly.GetType("GameLogic").GetField("gameState").GetValue(null);
        }

        private static bool enabled(string path)
        {
            // A button counts only if it is active in the hierarchy and enabled.
            return find(path).activeInHierarchy && find(path).GetComponent<UIButton>().isEnabled;
        }

        private static int marks(string tag)
        {
            return GameObject.FindGameObjectsWithTag(tag).Length;
        }

        /// <summary>进第一个房间</summary>
        private static void sitDown()
        {
            loginToHall();
            Assert.True(runUntil(() => HallLogic.score_limit_list.Count == 3));
            UICamera.Tap(find("server_item1"));
            Assert.True(runUntil(() => Application.loadedLevelName == "gaming"));
            // Four players and a usable ready button mean the table is full and waiting.
            Assert.True(play(() => Playing.users.Count == 4 && enabled("Playing/ready/readyButton")));
        }

        /// <summary>准备, 直到发完 25 张牌</summary>
        private static void deal()
        {
            sitDown();
            tap("Playing/ready/readyButton");
            // The call panel must be active and its heart button enabled before bury() can call.
            Assert.True(play(() => Playing.cardList.Count == 25 && GameObject.Find("call_main").activeSelf && enabled("Playing/call_main/heartButton")));
        }

        /// <summary>叫红桃做庄, 埋最小的 8 张副牌, 直到自己首家出牌</summary>
        private static void bury()
        {
            deal();
            tap("Playing/call_main/heartButton");
            // In fill-up state the banker holds 33 cards: the 25 dealt plus 8.
            Assert.True(play(() => state() == emGameStateUG.gsFillUpCard && Playing.cardList.Count == 33));
            // The cards after the 25th in the sorted hand are the 8 to bury.
            foreach (GameObject card in Playing.cardList.Skip(25).ToList())
                tap(card);
            tap("Playing/bury/buryButton");
            Assert.True(play(() => state() == emGameStateUG.gsPlayCard && find("Playing/outCardButton").activeSelf));
        }

        [Fact]
        public void ReadyMarksEveryoneAndTheHandBegins()
        {
            sitDown();
            // Three bots are ready before self; self's tap makes 4, and the marks are gone once
            // the deal ends.
            Assert.Equal(3, marks("ok"));

            tap("Playing/ready/readyButton");

            Assert.False(find("Playing/ready").activeSelf);
            Assert.True(play(() => marks("ok") == 4));
            Assert.True(play(() => Playing.cardList.Count == 25));
            Assert.Equal(0, marks("ok"));
        }

        [Fact]
        public void DealtCardsSortAndACallSetsTrump()
        {
            deal();
            // Seed 1 sorts the two other_ cards first and the pair of heart 2 right after them.
            Assert.Equal(new[] { "other_16(Clone)", "other_15(Clone)", "heart_2(Clone)", "heart_2(Clone)" }, Playing.cardList.Take(4).Select(c => c.name));

            tap("Playing/call_main/heartButton");

            Assert.True(play(() => Playing.mainColor == "heart"));
            Assert.Equal("本家", find("Playing/directLabel").GetComponent<UILabel>().text);
            Assert.Equal("heart_2", find("Playing/card1").GetComponent<UISprite>().spriteName);
        }

        [Fact]
        public void BankerBuriesEightCards()
        {
            deal();
            tap("Playing/call_main/heartButton");
            Assert.True(play(() => state() == emGameStateUG.gsFillUpCard && Playing.cardList.Count == 33));
            List<GameObject> low = Playing.cardList.Skip(25).ToList();
            // Seven cards leave the button disabled and the eighth enables it, so exactly eight
            // must be chosen.
            low.Take(7).ToList().ForEach(tap);
            Assert.True(play(() => !enabled("Playing/bury/buryButton")));

            tap(low[7]);
            Assert.True(play(() => enabled("Playing/bury/buryButton")));
            tap("Playing/bury/buryButton");

            // 33 - 8 = 25 cards are left after the bury.
            Assert.Equal(25, Playing.cardList.Count);
            Assert.True(play(() => state() == emGameStateUG.gsPlayCard));
            Assert.DoesNotContain(low[0], Playing.cardList);
        }

        [Fact]
        public void IllegalPlayIsRefusedAndALegalOneGoesRound()
        {
            bury();
            // The first card of the sorted hand with the last one: mixing them in one play is
            // refused.
            GameObject trump = Playing.cardList[0], plain = Playing.cardList.Last();
            tap(trump);
            tap(plain);
            Assert.True(enabled("Playing/outCardButton"));
            tap("Playing/outCardButton");

            // The refusal notice appears and no card leaves the hand.
            Assert.True(play(() => GameObject.Find("notice_unRuled(Clone)") != null && find("Playing/outCardButton").activeSelf));
            Assert.Equal(25, Playing.cardList.Count);

            tap(trump);
            tap("Playing/outCardButton");
            // One card has left self's hand, and seat 4 holds its single card of the trick.
            Assert.True(play(() => Playing.cardList.Count == 24 && Playing.users[4].GetCards().Count == 1));
            // the trick clears (its cards go to the previous trick) and it comes round to self again
            Assert.True(play(() => find("Playing/checkBackButton").activeSelf && find("Playing/outCardButton").activeSelf));
            // The score label must hold an integer.
            Assert.True(int.TryParse(find("Playing/scoreLabel").GetComponent<UILabel>().text, out int _));
        }

        [Fact]
        public void TrustPlaysForSelfUntilCancelled()
        {
            bury();

            tap("Playing/robotButton");

            // Self is seat 1; with trust on, cards leave the hand without any tap.
            Assert.True(play(() => Playing.users[1].IsManaged && Playing.cardList.Count < 25));
            Assert.Equal(1, marks("trust_robot"));
            // Tapping the trust mark cancels trust.
            tap(GameObject.FindGameObjectWithTag("trust_robot"));
            Assert.True(play(() => !Playing.users[1].IsManaged));
            Assert.Equal(0, marks("trust_robot"));
        }

        [Fact]
        public void HandEndsWithScoresTheNewLevelAndTheCoins()
        {
            bury();
            tap("Playing/robotButton");

            // The whole hand plays under trust, given up to 60 real seconds.
            Assert.True(play(() => state() == emGameStateUG.gsEnd, 60));
            Assert.Empty(Playing.cardList);
            Account test = server.Accounts.ByName("test");
            // The server recorded exactly one result for the account.
            Assert.Equal(1, test.Won + test.Lost);
            // The client's score follows the server's, which has moved off the starting 2000.
            Assert.True(play(() => HallLogic.m_selfinfo.iScores == test.Score && test.Score != 2000));
            Assert.NotEqual("2", find("Playing/ourPoker").GetComponent<UILabel>().text);
            // After the hand the table goes back to the set-rule state with the ready panel shown.
            Assert.True(play(() => find("Playing/ready").activeSelf && state() == emGameStateUG.gsSetRule));
        }

        [Fact]
        public void PlayGoesRoundAndTheHandEndsWithASeatLeftEmpty()
        {
            bury();
            Playing.users.Remove(4);    // the seat before self, as its leave does
            tap(Playing.cardList.Last());
            tap("Playing/outCardButton");
            // After self plays, the play button stays hidden until the turn comes back.
            Assert.True(play(() => Playing.cardList.Count == 24 && !find("Playing/outCardButton").activeSelf));
            Assert.True(play(() => find("Playing/outCardButton").activeSelf));

            tap("Playing/robotButton");

            Assert.True(play(() => state() == emGameStateUG.gsEnd, 60));
            Assert.True(play(() => find("Playing/ready").activeSelf));
        }

        [Fact]
        public void LeavingDuringAHandAsksFirst()
        {
            deal();
            Host.PressKey(KeyCode.Escape);

            Assert.True(play(() => dialogText() == "现在离开将会被扣分，确定要离开房间吗?"), dialogText());
            tap("Dialog/Button_ok");

            Assert.True(runUntil(() => Application.loadedLevelName == "RoomChoose"));
            Assert.True(runUntil(() => server.TableOf(server.Accounts.ByName("test")) == null));
        }

        [Fact]
        public void ChangeTableSeatsAtAnotherTable()
        {
            sitDown();
            byte table = HallLogic.curr_table;

            tap("Playing/ready/changeButton");

            Assert.True(play(() => HallLogic.curr_table != table && enabled("Playing/ready/readyButton")));
            Assert.Equal(HallLogic.curr_table, server.TableOf(server.Accounts.ByName("test")).Id);
            // The new table has three users besides self.
            Assert.Equal(3, HallLogic.table_users.Count);
        }

        [Fact]
        public void LoginWhileSeatedLandsBackAtTheHand()
        {
            deal();
            tap("Playing/call_main/heartButton");
            Assert.True(play(() => state() == emGameStateUG.gsFillUpCard));
            // Only the connection drops; the server keeps the seat, so logging in again returns to
            // the hand in its fill-up state with 33 cards.
            HallModule.Singleton.Disconnect();
            Host.LoadLevelNow("Start");
            frames(2);

            typeLogin("test", "123456");
            find("JavLogo").SendMessage("ClickLogin", find("JavLogo"));

            Assert.True(play(() => Application.loadedLevelName == "gaming" && Playing.cardList.Count == 33));
            Assert.True(find("Playing/bury").activeSelf);
        }
    }

    /// <summary>
    /// 牌的规则: 对子、拖拉机、跟牌提示 (打 2, 红桃是主)
    /// </summary>
    public class CardRuleTests
    {
        public CardRuleTests()
        {
            Assert.NotNull(HallModule.Singleton);    // the hall's module comes first, as in the program (the task callbacks are the first module's)
            // Static values the rule functions read, set again for each test since one test
            // changes the level to 5.
            Playing.currentLevel = 2;
            Playing.mainColor = "heart";
        }

        private static List<Poker> pokers(params string[] names)
        {
            // Each name splits at '_', so "spade_9" becomes a Poker of rank 9 and suit spade.
            return names.Select(n => new Poker(int.Parse(n.Split('_')[1]), n.Split('_')[0])).ToList();
        }

        private static List<GameObject> cards(params string[] names)
        {
            // The names carry the "(Clone)" suffix that the asserts below expect back.
            return names.Select(n => new GameObject(n + "(Clone)")).ToList();
        }

        [Fact]
        public void APairIsTwoEqualCards()
        {
            Assert.True(CardPile.IsDouble(pokers("spade_9", "spade_9")));
            Assert.False(CardPile.IsDouble(pokers("spade_9", "club_9")));
        }

        [Fact]
        public void TractorsAreFollowingPairsOfOneSuit()
        {
            Assert.True(CardPile.IsContinuePairs(pokers("spade_9", "spade_10", "spade_9", "spade_10")));
            // club_3 and club_14 pairs do not count as adjacent.
            Assert.False(CardPile.IsContinuePairs(pokers("club_3", "club_3", "club_14", "club_14")));
            Playing.currentLevel = 5;
            Assert.True(CardPile.IsContinuePairs(pokers("club_4", "club_4", "club_6", "club_6")));     // 打 5: 4 与 6 相邻
            Assert.False(CardPile.IsContinuePairs(pokers("spade_9", "spade_9", "club_10", "club_10")));
            // Pairs of 9 and 11 skip 10, so they are not a tractor.
            Assert.False(CardPile.IsContinuePairs(pokers("spade_9", "spade_9", "spade_11", "spade_11")));
            // A pair of other_16 with a pair of heart 6 is not a tractor.
            Assert.False(CardPile.IsContinuePairs(pokers("other_16", "other_16", "heart_6", "heart_6")));
        }

        [Fact]
        public void HintFollowsTheLedSuitAndTrumps()
        {
            List<GameObject> hand = cards("other_16", "club_2", "heart_9", "spade_13", "spade_5", "spade_5", "club_7");
            CardManager.SortColorPokers(hand);

            // At level 2 the club_2 counts as trump, so club_7 is the only club to follow with.
            Assert.Equal("club_7(Clone)", TipManager.getOneCardTip(hand, "club", "heart", 2, 2, 14).name);
            Assert.Null(TipManager.getOneCardTip(hand, "spade", "heart", 2, 2, 14));
            Assert.Equal(new[] { "spade_5(Clone)", "spade_5(Clone)" }, TipManager.getDoubleCardsTip(hand, "spade", "heart", 2, 0).Select(c => c.name));
            // With hearts led, the three hinted cards are all trumps: other_16, club_2 and
            // heart_9.
            Assert.Equal(new[] { "other_16(Clone)", "club_2(Clone)", "heart_9(Clone)" }, TipManager.getThrowCardsTip(hand, "heart", "heart", 2, pokers("heart_3", "heart_4", "heart_6")).Select(c => c.name));
        }

        [Fact]
        public void HintForPairsKeepsPairsWholeAndFillsUpToTheCount()
        {
            Func<int, string[], IEnumerable<string>> tip = (count, names) =>
            {
                List<GameObject> hand = cards(names);
                CardManager.SortColorPokers(hand);
                return TipManager.getContinuousPairsCardsTip(hand, "spade", "heart", 2, count).Select(c => c.name.Replace("(Clone)", ""));
            };

            // Only one pair in hand: the pair stays whole and the count of 4 is filled with the
            // next spades, 6 and 3.
            Assert.Equal(new[] { "spade_9", "spade_9", "spade_6", "spade_3" }, tip(4, new[] { "spade_13", "spade_9", "spade_9", "spade_6", "spade_3", "club_7" }));
            // This case and the next fix which extra pair joins 13-13-12-12: 5-5 here, and 9-9
            // when 8-8 takes the place of 5-5.
            Assert.Equal(new[] { "spade_13", "spade_13", "spade_12", "spade_12", "spade_5", "spade_5" },
                tip(6, new[] { "spade_13", "spade_13", "spade_12", "spade_12", "spade_9", "spade_9", "spade_5", "spade_5", "spade_3" }));
            Assert.Equal(new[] { "spade_13", "spade_13", "spade_12", "spade_12", "spade_9", "spade_9" },
                tip(6, new[] { "spade_13", "spade_13", "spade_12", "spade_12", "spade_9", "spade_9", "spade_8", "spade_8", "spade_3" }));
        }
    }
}
