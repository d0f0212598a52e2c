using System;
using System.Collections.Concurrent;
using System.Threading;
using Eldeto.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eldeto.Tests
{
    /// <summary>
    /// 大厅模块对着替身服务器登录 (一个空闲的本机端口)
    /// </summary>
    public class HallLoginTests : IDisposable
    {
        private readonly GameServer.Server server = new GameServer.Server();
        private readonly BlockingCollection<MsgItem> ui = new BlockingCollection<MsgItem>();

        public HallLoginTests()
        {
            int port = server.Start(0);
            Environment.SetEnvironmentVariable("ELDETO_SERVER", "127.0.0.1:" + port);
            HallModule.Singleton.RegisterMsgHandler((idMain, idSub, obj) =>
            {
                ui.Add(new MsgItem(idMain, idSub, obj));
                return true;
            });
        }

        public void Dispose()
        {
            HallModule.Singleton.Disconnect();
            server.Stop();
        }

        private T waitFor<T>(byte idMain, byte idSub)
        {
            MsgItem item;
            while (ui.TryTake(out item, TimeSpan.FromSeconds(20)))
            {
                if (item.idMain == idMain && item.idSub == idSub && item.msg is T)
                    return (T)item.msg;
            }
            throw new TimeoutException(string.Format("no ({0},{1})", idMain, idSub));
        }

        private SCMLoginResult login(string name, string password)
        {
            HallModule.Singleton.UserLogin(name, password, Pub.GAME_ID);
            return waitFor<SCMLoginResult>(1, 2);
        }

        [Fact]
        public void LoginFillsUserDataAndRoomLists()
        {
            SCMLoginResult result = login("test", "123456");

            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal(1001u, result.UserData._userID);
            // 用户数据由大厅模块在收到消息的线程里记下
            Assert.True(SpinWait.SpinUntil(() => HallLogic.m_selfinfo.dwUserID == 1001, 5000));
            Assert.Equal("测试玩家", HallLogic.m_selfinfo.nickname);
            Assert.Equal(3, HallLogic.serverlistex.Count);
            for (int level = 0; level < 3; level++)
                Assert.Single(HallLogic.LevelServerList[level]);
            Assert.Equal(3, HallLogic.levelserverlist.Count);
        }

        [Fact]
        public void WrongPasswordFailsWithTheServersText()
        {
            SCMLoginResult result = login("test", "wrong");

            Assert.False(result.Success);
            Assert.Equal(1, result.LoginRet.iRes);
            Assert.Equal("用户名或密码错误", result.ErrorInfo);
        }

        [Fact]
        public void NoServerFailsTheLoginAsAConnectFailure()
        {
            server.Stop();

            HallModule.Singleton.UserLogin("test", "123456", Pub.GAME_ID);

            // 先报错误码, 再报连接失败
            Assert.Equal(192, waitFor<SCMTaskResult>(1, 252).TaskType);
            Assert.Equal(1, waitFor<SCMTaskResult>(1, 252).TaskType);
            Assert.False(waitFor<SCMLoginResult>(1, 2).Success);
        }

        [Fact]
        public void FastRegisterGivesAnAccountThatLogsIn()
        {
            HallModule.Singleton.DoTaskFastRegisterTuiGuang("pass42", "tg");
            SCMFastRegResult reg = waitFor<SCMFastRegResult>(1, 4);

            Assert.True(reg.Success, reg.FailInfo);
            Assert.StartsWith("GOLD", reg.ResData.LoginName);

            SCMLoginResult result = login(reg.ResData.LoginName, "pass42");
            Assert.True(result.Success, result.ErrorInfo);
            Assert.Equal(reg.ResData.NickName, result.UserData.NickName);
        }
    }
}
