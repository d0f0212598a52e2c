// Stand-in for the game's servers: rewards, tasks and coin updates.
// An account's coins are its score (what the hall shows); the ids and layouts are those of the client's own classes.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A task of the task list (TaskSimpleInfo) with its one prize (TaskPriseInfo).</summary>
    public class GameTask
    {
        public int Id, Goal, PriseId, Prize;
        public string Title, Info, PriseDesc;
        public bool DoneAtLogin;    // finished by logging in
    }

    public partial class Server
    {
        public const int RecoverFloor = 100;        // below it at login the account gets RecoverPrize (WPServer_RecoverCury)
        public const int RecoverPrize = 1000;
        public const int SpecialTimePrize = 500;    // the special-time prize, fetched once (PRISE_ITEM.Score)
        const int PriseScore = 3;                   // PRISE_ITEM.Score
        const int TaskAccepted = 1, TaskCompleted = 2, TaskInPrise = 3;    // TaskData.USERTASK_*

        public static readonly GameTask[] Tasks =
        {
            new GameTask { Id = 1, Goal = 1, PriseId = 101, Prize = 200, Title = "每日登录", Info = "今天登录一次游戏", PriseDesc = "200积分", DoneAtLogin = true },
            new GameTask { Id = 2, Goal = 3, PriseId = 102, Prize = 500, Title = "对局三次", Info = "今天打完三局", PriseDesc = "500积分" },
        };

        private readonly Dictionary<uint, Dictionary<int, int>> m_taskStates = new Dictionary<uint, Dictionary<int, int>>();
        private readonly HashSet<uint> m_specialTimeFetched = new HashSet<uint>();

        /// <summary>True when the message is one of this part's; false leaves it to the next part.</summary>
        private bool dispatchRewards(Session s, byte idMain, byte idSub, BodyReader r)
        {
            Account a = s.Account;
            if (idMain != 3 || a == null)
                return false;
            switch (idSub)
            {
                case 155:   // WPServer_PerfectAwardInfo_Req -> _Resp{iNum, PerfectAwardUnit{iType, iID, iNum}[1024 B]}: 3 of prop 1
                    s.Send(3, 156, Body.Make(w => { w.Write(1); w.Write(0x64); w.Write(1); w.Write(3); w.WriteZeros(1024 - 12); }));
                    return true;
                case 208:   // WPServer_Task_Antetype_Req -> HeadBodyTail<TaskSimpleInfo> (108 B each)
                    sendTail(s, 209, null, Tasks, (w, t) =>
                    {
                        w.Write(t.Id); w.Write(0); w.Write(t.Id); w.Write(t.Goal);      // id, area normal, icon, goal
                        w.Write((byte)t.Id); w.Write((byte)1); w.Write((byte)1); w.Write((byte)0); w.Write(0);
                        w.Write(t.PriseId); w.Write(0); w.Write(0);
                        w.WriteStr(t.Title, 24); w.WriteStr(t.Info, 48);
                    });
                    return true;
                case 210:   // WPServer_Task_PriseInfo_Req -> HeadBodyTail<TaskPriseInfo{iPriseID, desc[48]}>
                    sendTail(s, 211, null, Tasks, (w, t) => { w.Write(t.PriseId); w.WriteStr(t.PriseDesc, 48); });
                    return true;
                case 212:   // WPServer_Task_Userinfo_Req -> {iUserID} + HeadBodyTail<TaskState{id, state, achieved}>
                {
                    Dictionary<int, int> states = taskStates(a);
                    sendTail(s, 213, a.Id, Tasks, (w, t) =>
                    {
                        w.Write(t.Id); w.Write(states[t.Id]); w.Write(states[t.Id] != TaskAccepted ? t.Goal : t.DoneAtLogin ? 0 : a.Won + a.Lost);
                    });
                    return true;
                }
                case 215:   // WPServer_Task_FetchPrise_Req{dwUserID, iTaskID, iUserData} -> _Resp{dwUserID, iTaskID, iResult}
                {
                    r.U32();
                    int taskId = r.I32();
                    GameTask t = System.Array.Find(Tasks, x => x.Id == taskId);
                    Dictionary<int, int> states = taskStates(a);
                    bool ok = t != null && states[taskId] == TaskCompleted;
                    if (ok)
                    {
                        states[taskId] = TaskInPrise;
                        a.Score += t.Prize;
                    }
                    s.Send(3, 216, Body.Make(w => { w.Write(a.Id); w.Write(taskId); w.Write(ok ? 0 : 1); }));
                    if (ok)
                        sendCoins(s, a);
                    return true;
                }
                case 204:   // _WPServer_Activity_Req -> HeadBodyTail<SpecialTimeAwardRespUnit{category, type, n, {accepted, value}}>
                    sendTail(s, 205, null, new[] { a }, (w, x) =>
                    {
                        w.Write(0); w.Write(PriseScore); w.Write((byte)1);
                        w.Write((byte)(m_specialTimeFetched.Contains(a.Id) ? 1 : 0)); w.Write(SpecialTimePrize);
                    });
                    return true;
                case 165:   // WPServer_FetchPrise{dwUserID, i64AskID, category, type, num} -> _Resp{..., iResult}: the special-time prize
                {
                    r.U32();
                    long askId = r.U32() | (long)r.U32() << 32;
                    int category = r.I32(), type = r.I32(), num = r.I32();
                    bool ok = type == PriseScore && num == SpecialTimePrize;
                    lock (m_specialTimeFetched)
                        ok = ok && m_specialTimeFetched.Add(a.Id);
                    if (ok)
                        a.Score += num;
                    s.Send(3, 166, Body.Make(w => { w.Write(a.Id); w.Write(askId); w.Write(category); w.Write(type); w.Write(num); w.Write(ok ? 0 : 1); }));
                    if (ok)
                        sendCoins(s, a);
                    return true;
                }
                default:
                    return false;
            }
        }

        /// <summary>At a login: coins below the floor are topped up and the client told (WPServer_RecoverCury).</summary>
        private void onLoginRewards(Session s, Account a)
        {
            if (a.Score >= RecoverFloor)
                return;
            a.Score += RecoverPrize;
            // {lAskID, iValvecrny, iCategory, iPriseType, iPriseNum}
            s.Send(3, 168, Body.Make(w => { w.Write(System.DateTimeOffset.UtcNow.ToUnixTimeSeconds()); w.Write(RecoverFloor); w.Write(0); w.Write(PriseScore); w.Write(RecoverPrize); }));
        }

        /// <summary>WP_WPServerUpdateScoreMoney{_userID, eMoney}: the account's coins now.</summary>
        internal static byte[] Coins(Account a)
        {
            return Body.Make(w => { w.Write(a.Id); w.Write(a.Score); });
        }

        private static void sendCoins(Session s, Account a)
        {
            s.Send(3, 80, Coins(a));
        }

        /// <summary>A hand's end at a table: the seat's share of the result in coins, a game won or lost, and the games task.</summary>
        public void HandPlayed(Account a, int result)
        {
            a.Score += result;
            if (result > 0)
                a.Won++;
            else
                a.Lost++;
            Dictionary<int, int> states = taskStates(a);
            foreach (GameTask t in Tasks)
                if (!t.DoneAtLogin && states[t.Id] == TaskAccepted && a.Won + a.Lost >= t.Goal)
                    states[t.Id] = TaskCompleted;
        }

        /// <summary>This account's task states; the login task is finished at the first look.</summary>
        private Dictionary<int, int> taskStates(Account a)
        {
            lock (m_taskStates)
            {
                Dictionary<int, int> states;
                if (!m_taskStates.TryGetValue(a.Id, out states))
                {
                    states = new Dictionary<int, int>();
                    foreach (GameTask t in Tasks)
                        states[t.Id] = t.DoneAtLogin ? TaskCompleted : TaskAccepted;
                    m_taskStates[a.Id] = states;
                }
                return states;
            }
        }

        /// <summary>A HeadBodyTail list in one packet (flag head|tail, count, items); a user id first when given.</summary>
        private static void sendTail<T>(Session s, byte idSub, uint? userId, IList<T> items, System.Action<System.IO.BinaryWriter, T> item)
        {
            s.Send(3, idSub, Body.Make(w =>
            {
                if (userId.HasValue)
                    w.Write(userId.Value);
                w.Write((byte)0x0A);
                w.Write((byte)items.Count);
                long start = w.BaseStream.Position;
                foreach (T t in items)
                    item(w, t);
                w.WriteZeros(1024 - (int)(w.BaseStream.Position - start));
            }));
        }
    }
}
