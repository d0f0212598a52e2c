using System.Linq;
using Eldeto.Common;
using UnityEngine;
using Xunit;

namespace Eldeto.Tests
{
    /// <summary>
    /// 大厅 "RoomChoose": 房间列表和进入房间, 对着替身服务器 (测试账号 2000 积分: 初级场可进, 中级场超过上限被拒, 高级场不够)
    /// </summary>
    public class HallTests : SceneTests
    {
        /// <summary>登录到大厅, 直到房间的积分限制到达</summary>
        private static void hall()
        {
            loginToHall();
            // The room list is ready only once all three score limits have arrived.
            Assert.True(runUntil(() => HallLogic.score_limit_list.Count == 3));
        }

        [Fact]
        public void EnterRoomLoadsTheTableWithItsUsers()
        {
            hall();

            UICamera.Tap(find("server_item1"));

            Assert.True(runUntil(() => Application.loadedLevelName == "gaming"), "scene " + Application.loadedLevelName);
            ST_Simple_TableUser_EX[] users = HallLogic.table_users.Cast<ST_Simple_TableUser_EX>().ToArray();
            // Stations 2, 3 and 4 belong to the other users, and our own station is 0.
            Assert.Equal(new byte[] { 2, 3, 4 }, users.Select(u => u.byRoomStation));
            Assert.Equal("电脑2", users[0].NickName);
            Assert.Equal(0, HallLogic.curr_station);
        }

        [Fact]
        public void RefusedEntryShowsTheFailureInTheHall()
        {
            hall();

            // The middle field refuses 2000 points as over its limit. The client stays in the
            // hall.
            UICamera.Tap(find("server_item2"));

            Assert.True(runUntil(() => dialogText() != null));
            Assert.Equal("进入房间失败", dialogText());
            Assert.Equal("RoomChoose", Application.loadedLevelName);

            // Tapping again shows the failure again, so one refusal doesn't block later tries.
            UICamera.Tap(find("Dialog/Button_ok"));
            Assert.True(runUntil(() => dialogText() == null));
            UICamera.Tap(find("server_item2"));
            Assert.True(runUntil(() => dialogText() == "进入房间失败"));
        }

        [Fact]
        public void FieldWithoutRoomsLeavesTheHallRunning()
        {
            hall();
            // With the primary field emptied, the tap finds no room. StopTaskEnterRoom makes sure
            // no entry attempt is left running.
            HallLogic.LevelServerList[(int)FIELD_TYPE.PRIMARY].Clear();

            UICamera.Tap(find("server_item1"));
            HallModule.Singleton.StopTaskEnterRoom();

            Assert.Equal("RoomChoose", Application.loadedLevelName);
            // No seat on the server means no entry request ever arrived.
            Assert.Empty(server.Seats);
        }

        private static string label(string path)
        {
            GameObject go = find(path);
            return go == null ? null : go.GetComponent<UILabel>().text;
        }

        [Fact]
        public void HallShowsTheUsersValuesAndTheRoomLevels()
        {
            server.Accounts.ByName("test").Honour = 120;
            hall();

            Assert.True(runUntil(() => label("server_info3/lmit_label") == "5000"));
            Assert.Equal("测试玩家", label("Label_username"));
            Assert.Equal("2000", label("RoomChoose/m_lblScore"));
            Assert.Equal("120", label("RoomChoose/m_lblHonor"));
            Assert.Equal(Register.getHeadSpriteName(1), find("headlogo").GetComponent<UISprite>().spriteName);
            // A field without a limit shows 无.
            Assert.Equal("无", label("server_info1/lmit_label"));
            Assert.Equal("1000", label("server_info2/lmit_label"));
        }

        [Fact]
        public void TooLittleScoreShowsTheLockAndTheLevelHintAndSendsNothing()
        {
            hall();
            Assert.True(runUntil(() => label("server_info3/lmit_label") == "5000"));
            // Forces a refresh of the user values so the lock is drawn for the room the user can't
            // afford.
            RoomChoose.UserValuesToUpdate = UserValueTypes.COMMON_INFO;
            Assert.True(runUntil(() => find("server_item3/room_lock(Clone)") != null));
            Assert.Null(find("server_item2/room_lock(Clone)"));

            UICamera.Tap(find("server_item3"));
            frames(2);

            // 2000 points fall short of the 5000 needed, so only the hint shows and the server
            // gets no request.
            Assert.Equal("本房间底分500，需要5000积分才能进入。", label("PopMessage(Clone)/Label/Text"));
            Assert.Empty(server.Seats);
        }

        [Fact]
        public void BackFromTheAccountCentreShowsFreshValues()
        {
            hall();
            UICamera.Tap(find("userInfo"));
            Assert.True(runUntil(() => Application.loadedLevelName == "UserCenter"));
            // The score changes while the account centre is open; going back must read it again.
            server.Accounts.ByName("test").Score = 3000;

            UICamera.Tap(find("RegisterBack"));

            Assert.True(runUntil(() => label("RoomChoose/m_lblScore") == "3000"), "score " + label("RoomChoose/m_lblScore"));
            Assert.Equal("RoomChoose", Application.loadedLevelName);
        }
    }
}
