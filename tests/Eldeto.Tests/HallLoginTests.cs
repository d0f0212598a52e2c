using System;
using System.Collections.Concurrent;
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
            // Port 0 lets the server pick a free port. The client learns it from ELDETO_SERVER.
            int port = server.Start(0);
            Environment.SetEnvironmentVariable("ELDETO_SERVER", "127.0.0.1:" + port);
            // Every message the hall module reports is queued so a test can wait for a particular
            // one.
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

        /// <summary>
        /// Messages that don't match are thrown away. The test fails once the queue stays silent
        /// for 20 seconds.
        /// </summary>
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
        public void NoServerFailsTheFastRegistrationWithItsFailureText()
        {
            server.Stop();

            HallModule.Singleton.DoTaskFastRegisterTuiGuang("123456", "");

            SCMFastRegResult res = waitFor<SCMFastRegResult>(1, 4);
            Assert.False(res.Success);
            Assert.StartsWith("快速注册失败!", res.FailInfo);
        }

        [Fact]
        public void ReLoginAfterAnEncryptedPasswordLoginLogsInAgain()
        {
            // Logs in with the already encoded password; the last argument says so.
            HallModule.Singleton.UserLogin("test", CSecurity.GameLoginPwdEncode("123456"), Pub.GAME_ID, "", true);
            Assert.True(waitFor<SCMLoginResult>(1, 2).Success);

            HallModule.Singleton.ReLogin(Pub.GAME_ID);

            Assert.True(waitFor<SCMLoginResult>(1, 2).Success);
        }
    }
}
