/*
 * Seats the test account at a full four-player table in the "gaming" scene and checks chat
 * phrases, magic faces and the player info card. Once table() sees four players, a handler on the
 * communication module records the messages with main id 3, so tests can assert what the table
 * received: sub id 86 carries a chat line and 186 a face. Messages from other seats are injected
 * through a session the server holds.
 */
using System.Collections.Generic;
using Eldeto.Common;
using GameServer;
using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 牌桌 "gaming" 上的聊天短语, 魔法表情和玩家信息, 对着替身服务器 (测试账号有魔法表情包), 场景同 example
    /// </summary>
    public class TableChatTests : SceneTests
    {
        /// <summary>
        /// Filled by the handler registered in table(); each test instance has its own list.
        /// </summary>
        private readonly List<MsgItem> received = new List<MsgItem>();

        /// <summary>登录, 进初级场, 直到牌桌的四个玩家都已坐下; 记下牌桌收到的大厅消息</summary>
        private void table()
        {
            loginToHall();
            // The three room entries must arrive before the first room item can be tapped.
            Assert.True(runUntil(() => HallLogic.score_limit_list.Count == 3));
            UICamera.Tap(find("server_item1"));
            Assert.True(runUntil(() => Application.loadedLevelName == "gaming" && Playing.users.Count == 4));
            // Registered only after the table is full, so messages from before that are not
            // recorded.
            CommModule.Singleton.RegUiMsgHandler(item => { if (item.idMain == 3) received.Add(item); return true; });
        }

        private static string label(string path)
        {
            GameObject go = find(path);
            // Also returns null for an inactive label, so a hidden bubble reads as gone.
            return go == null || !go.activeInHierarchy ? null : go.GetComponent<UILabel>().text;
        }

        [Fact]
        public void AChatPhraseShowsAtSelfGoesToTheTableAndHides()
        {
            table();

            UICamera.Tap(find("Playing/chatButton"));
            UICamera.Tap(find("Playing/panChat/phrase2"));

            // Choosing a phrase closes the chat panel at once.
            Assert.False(find("Playing/panChat").activeSelf);
            Assert.Equal("不要走，决战到天亮", label("Playing/BottomUser/chatBubbleLeft(Clone)"));
            Assert.True(runUntil(() => received.Exists(i => i.idSub == 86)));
            WPServer_HALL_UserChat chat = (WPServer_HALL_UserChat)received.Find(i => i.idSub == 86).msg;
            Assert.Equal(HallLogic.m_selfinfo.dwUserID, chat._srcUser);
            Assert.Equal("不要走，决战到天亮", chat.ChatString);
            // 70 frames of 0.05 s are 3.5 game seconds, enough for the bubble to hide itself.
            frames(70);
            Assert.Null(label("Playing/BottomUser/chatBubbleLeft(Clone)"));
        }

        [Fact]
        public void AFaceShowsAtSelfAndGoesToTheTable()
        {
            table();

            UICamera.Tap(find("Playing/chatButton"));
            UICamera.Tap(find("Playing/panChat/faceTab"));
            frames(1);
            // The hint stays hidden because the test account owns the face pack.
            Assert.False(find("Playing/panFace/hint").activeSelf);
            // Tap's result is asserted: true here, false in the test without the pack.
            Assert.True(UICamera.Tap(find("Playing/panFace/faces/face1")));

            Assert.False(find("Playing/panFace").activeSelf);
            Assert.Equal("face_1", find("Playing/face_1(Clone)").GetComponent<UISprite>().spriteName);
            Assert.True(runUntil(() => received.Exists(i => i.idSub == 186)));
            Assert.Equal(HallLogic.m_selfinfo.dwUserID, ((WPServer_SayIcon)received.Find(i => i.idSub == 186).msg).dwUserID);
        }

        [Fact]
        public void WithoutTheFacePackTheFaceTabShowsItsHint()
        {
            // Clearing the server's props before the login removes the face pack.
            server.Accounts.ByName("test").Props.Clear();
            table();

            UICamera.Tap(find("Playing/chatButton"));
            UICamera.Tap(find("Playing/panChat/faceTab"));
            frames(1);

            Assert.Equal("购买魔法表情包后才能使用魔法表情", label("Playing/panFace/hint/Label"));
            Assert.False(UICamera.Tap(find("Playing/panFace/faces/face1")));
        }

        [Fact]
        public void AnotherSeatsChatLineAndFaceShowAtItsSeat()
        {
            table();
            // The first session in the server's seat map; its table gives the bot's id.
            Session session = new List<Session>(server.Seats.Keys)[0];
            // The bot at seat 2 of that table, shown on self's right.
            uint right = Server.BotId(server.Seats[session].Table, 2);

            // Chat body: the speaker's id, three zero bytes, then the text in a 256 wide field.
            session.Send(3, 86, Body.Make(w => { w.Write(right); w.WriteZeros(3); w.WriteStr("你好", 256); }));
            // Face body: the user id, face number 2, then 0; the client draws face_2 for it.
            session.Send(3, 186, Body.Make(w => { w.Write(right); w.Write(2); w.Write(0); }));

            Assert.True(runUntil(() => label("Playing/RightUser/chatBubbleRight(Clone)") == "你好"));
            Assert.True(runUntil(() => find("Playing/face_2(Clone)") != null));
            // The face is placed at the same x as the right seat.
            Assert.Equal(find("Playing/RightUser").transform.localPosition.x, find("Playing/face_2(Clone)").transform.localPosition.x);
        }

        [Fact]
        public void APortraitShowsThePlayersCardAndASecondTapClosesIt()
        {
            // 3 won and 1 lost give 3 / (3 + 1) = 75% on the card.
            server.Accounts.ByName("test").Won = 3;
            server.Accounts.ByName("test").Lost = 1;
            table();

            UICamera.Tap(find("Playing/BottomUser/portrait_bg"));
            Assert.Equal("测试玩家", label("Playing/userInfo(Clone)/Label_username"));
            Assert.Equal("2000", label("Playing/userInfo(Clone)/Label_jifen"));
            Assert.Equal("icon_male", find("Playing/userInfo(Clone)/sex_icon").GetComponent<UISprite>().spriteName);
            Assert.Equal("75%", label("Playing/userInfo(Clone)/Label_win"));

            UICamera.Tap(find("Playing/RightUser/portrait_bg"));
            Assert.Equal("电脑2", label("Playing/userInfo(Clone)/Label_username"));
            Assert.Equal("icon_female", find("Playing/userInfo(Clone)/sex_icon").GetComponent<UISprite>().spriteName);
            // Tapping the same portrait again hides the card instead of opening another.
            UICamera.Tap(find("Playing/RightUser/portrait_bg"));
            Assert.False(find("Playing/userInfo(Clone)").activeSelf);
        }
    }
}
