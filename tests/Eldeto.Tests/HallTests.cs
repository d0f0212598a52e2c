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
            Assert.True(runUntil(() => HallLogic.score_limit_list.Count == 3));
        }

        [Fact]
        public void EnterRoomLoadsTheTableWithItsUsers()
        {
            hall();

            UICamera.Tap(find("server_item1"));

            Assert.True(runUntil(() => Application.loadedLevelName == "gaming"), "scene " + Application.loadedLevelName);
            ST_Simple_TableUser_EX[] users = HallLogic.table_users.Cast<ST_Simple_TableUser_EX>().ToArray();
            Assert.Equal(new byte[] { 2, 3, 4 }, users.Select(u => u.byRoomStation));
            Assert.Equal("电脑2", users[0].NickName);
            Assert.Equal(0, HallLogic.curr_station);
        }

        [Fact]
        public void RefusedEntryShowsTheFailureInTheHall()
        {
            hall();

            UICamera.Tap(find("server_item2"));

            Assert.True(runUntil(() => dialogText() != null));
            Assert.Equal("进入房间失败", dialogText());
            Assert.Equal("RoomChoose", Application.loadedLevelName);
        }
    }
}
