/*
 * Runs a task, an array of MsgCmdItem steps, one at a time on a background thread, with one
 * current task at a time. Connect steps reconnect through SyComPacker. Message steps send and then
 * pull acks from MsgAckQueue until an ending ack arrives or the timeout passes; CmdNull steps only
 * wait. The first failing step ends the task, and onTaskDone then gets the result unless the task
 * was stopped quietly or replaced.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Eldeto.Common
{
    /// <summary>
    /// 任务执行: 在自己的(后台)线程上依次执行任务的各条命令.
    /// 连接命令连接服务器; 消息命令发送消息, 再从MsgAckQueue等应答, 直到"结束应答"到达或超时;
    /// CmdNull只等它列出的消息号之一. 结束应答到达后调用命令的AckMsgHandler(true表示本条完成).
    /// 任务结束时调用onTaskDone(成功与否, 执行过的命令).
    /// </summary>
    public class MsgCmdManager
    {
        public static readonly MsgCmdManager Singleton = new MsgCmdManager();

        // 请求消息 -> 结束这条命令的应答(类名); 不在表中的消息由第一个应答结束
        private static readonly Dictionary<string, string[]> s_endAcks = new Dictionary<string, string[]>
        {
            { "WCServer_Client_Request_Proxy", new[] { "WCServer_Client_Request_Proxy_Ret" } },
            { "WPServer_CONNECT_MS", new[] { "WPServer_ProxyReg_Ret" } },
            { "WPServer_CheckHallVer", new[] { "WPServer_CheckHallVer_Ret" } },
            { "WPServer_Login", new[] { "WPServer_Login_Ret" } },
            { "WPServer_Login_MD5", new[] { "WPServer_Login_Ret" } },
            { "WPServer_Login_3rdParty", new[] { "WPServer_Login_Ret" } },
            { "WPServer_Modify_Info", new[] { "WPServer_Modify_Info_Res" } },
            { "WPServer_GetCheckCode", new[] { "WPServer_GetCheckCode_Res" } },
            { "WPServer_GetNewPassword", new[] { "WPServer_GetNewPassword_Res" } },
            { "WPServer_PSWChange_Req", new[] { "WPServer_PSWChange_Resp" } },
            { "WRServer_Register_TGIDFast", new[] { "WRServer_Register_TGIDFast_Res" } },
            { "WRServer_Register_Quickly", new[] { "WRServer_RegisterQuickly_Res" } },
            { "WRServer_GetCheckCode_Common", new[] { "WRServer_CheckCode_Common_Res" } },
            { "WRServer_GetNewPassWord_Common", new[] { "WRServer_NewPassWord_Common_Res" } },
            { "WPServer_CONNECT_GS_SIMPLE", new[] { "WPServer_CONNECT_GS_Simple_Ret" } },
            { "WPServer_HallLogin", new[] { "WPServer_HallLogin_Ret" } },
            { "WP_WPServerFindSeat", new[] { "WP_WPServerFindSeatRes" } },
            { "WP_WPServerFindSeatEx", new[] { "WP_WPServerFindSeatRes" } },
            { "WPServer_RoomLeft", new[] { "WPServer_YouLeftRoom" } },
            { "WP_WPServer_ComeInRoom", new[] { "WP_WPServe_UserComeInRoomEX" } },
        };

        // 一次任务
        private class TaskRun
        {
            public MsgCmdItem[] cmds;
            public Thread thread;
            /// <summary>
            /// Set once by stopCurrent; run and runItem poll it between steps and while waiting.
            /// </summary>
            public volatile bool stopped;       // StopTask/Stop/新任务要求结束
            public volatile bool stopSuccess;   // StopTask给出的结果
            /// <summary>
            /// Set by Stop and by replacement in RunTask, which also clear m_task at once.
            /// </summary>
            public volatile bool quiet;         // 结束时不调用onTaskDone
        }

        private readonly object m_lock = new object();
        private TaskRun m_task;
        private volatile object m_var;
        private volatile bool m_notifyUi = true;
        /// <summary>
        /// Starts true because no task exists yet; false from RunTask until run or a quiet stop
        /// finishes.
        /// </summary>
        private volatile bool m_taskDone = true;
        private volatile bool m_doingTask = false;
        /// <summary>
        /// Lets the caller swap a step's message just before it is used; a null return keeps the
        /// original.
        /// </summary>
        private Func<Pub.TMsgIds, object, object> m_onCmdReady;
        private Action<bool, Queue<MsgCmdItem>> m_onTaskDone;

        private MsgCmdManager() { }

        /// <summary>
        /// 任务的变量, 应答处理函数读写
        /// </summary>
        public object Var
        {
            get { return m_var; }
            set { m_var = value; }
        }

        /// <summary>
        /// 任务结束时是否调用onTaskDone(向界面报告结果); RunTask时设定
        /// </summary>
        public bool NotifyUiTaskResult
        {
            get { return m_notifyUi; }
            set { m_notifyUi = value; }
        }

        /// <summary>
        /// 没有任务或任务已结束(onTaskDone已返回)
        /// </summary>
        public bool TaskDone
        {
            get { return m_taskDone; }
        }

        /// <summary>
        /// 任务正在执行命令: 这时收到的应答放进MsgAckQueue
        /// </summary>
        public bool IsDoingTask
        {
            get { return m_doingTask; }
        }

        /// <summary>
        /// Plain assignment without the lock, so set these before RunTask starts a task that reads
        /// them.
        /// </summary>
        public void SetCallBacks(Func<Pub.TMsgIds, object, object> onCmdReady, Action<bool, Queue<MsgCmdItem>> onTaskDone)
        {
            m_onCmdReady = onCmdReady;
            m_onTaskDone = onTaskDone;
        }

        /// <summary>
        /// 开始一个任务; 正在执行的任务先停下(不报告结果)
        /// </summary>
        public void RunTask(MsgCmdItem[] cmds, object var, bool notifyUiTaskResult)
        {
            // Quietly stops any current task, so it will not report, and returns it for joining.
            TaskRun old = stopCurrent(true, false);
            // Skipped when RunTask is called on the old task's own thread, such as from onTaskDone
            // or an ack handler, where joining would only stall.
            if (old != null && old.thread != Thread.CurrentThread)
            {
                // Waits at most 2 s; a thread still running after that exits on its own, and run()
                // drops its result because m_task no longer points at it.
                old.thread.Join(2000);
            }

            // Drops acks left from the previous task so the new one does not take them as its own
            // replies.
            MsgAckQueue.Singleton.Clear();

            TaskRun t = new TaskRun();
            // A null array becomes empty, so the task ends at once with success true.
            t.cmds = cmds ?? new MsgCmdItem[0];
            t.thread = new Thread(() => run(t));
            t.thread.IsBackground = true;
            t.thread.Name = "MsgCmdManager.Task";
            lock (m_lock)
            {
                m_var = var;
                m_notifyUi = notifyUiTaskResult;
                m_task = t;
                m_taskDone = false;
                // Set before the thread starts so IsDoingTask is already true when the first ack
                // comes back.
                m_doingTask = true;
            }
            Debug.LogTime("RunTask: {0} cmds, {1}", t.cmds.Length, var);
            t.thread.Start();
        }

        /// <summary>
        /// 结束正在执行的任务, 以success为结果(应答处理函数中也可调用)
        /// </summary>
        public void StopTask(bool success)
        {
            // Not quiet, so run still calls onTaskDone with success as the result, overriding what
            // the current step returns.
            stopCurrent(false, success);
        }

        /// <summary>
        /// 停下正在执行的任务, 不报告结果
        /// </summary>
        public void Stop()
        {
            stopCurrent(true, false);
        }

        /// <summary>
        /// Returns the current task even when nothing changes; a second stop on the same task keeps
        /// the first call's success and quiet values.
        /// </summary>
        private TaskRun stopCurrent(bool quiet, bool success)
        {
            TaskRun t;
            lock (m_lock)
            {
                t = m_task;
                if (t == null || t.stopped)
                {
                    return t;
                }
                t.stopSuccess = success;
                t.quiet = quiet;
                t.stopped = true;
                // A quiet stop releases the slot at once: TaskDone turns true, and the thread
                // returns without reporting when it finishes.
                if (quiet)
                {
                    m_task = null;
                    m_doingTask = false;
                    m_taskDone = true;
                }
            }
            // Wakes Take outside the lock so a waiting step sees stopped and returns false without
            // waiting out its timeout.
            MsgAckQueue.Singleton.Wake();
            return t;
        }

        private void run(TaskRun t)
        {
            Queue<MsgCmdItem> done = new Queue<MsgCmdItem>();
            bool ok = true;
            foreach (MsgCmdItem item in t.cmds)
            {
                if (t.stopped)
                {
                    break;
                }
                // Queued before running, so the step that fails is included in what onTaskDone
                // receives.
                done.Enqueue(item);

                bool r;
                try
                {
                    r = runItem(t, item);
                }
                catch (Exception e)
                {
                    Debug.LogTimeErr("Task cmd {0} threw: {1}", item, e);
                    // A throwing step, e.g. its ack handler, is recorded as ACK_HANDLER_ERROR and
                    // fails the task like a false return.
                    item.msgRecvAry.Add(new CmdError(EM_CMD_ERR_CODE.ACK_HANDLER_ERROR, e.Message, 0));
                    r = false;
                }
                if (t.stopped)
                {
                    break;
                }
                if (!r)
                {
                    ok = false;
                    break;
                }
            }

            // Example: an ack handler calls StopTask(true) and returns false; stopped is set, so
            // the loop broke before checking r and success is true.
            bool success = t.stopped ? t.stopSuccess : ok;
            bool notify;
            lock (m_lock)
            {
                // A quiet stop or a newer RunTask now owns the shared state, so this run ends
                // silently.
                if (m_task != t || t.quiet)
                {
                    return;     // 被Stop()或新任务取代
                }
                m_doingTask = false;
                notify = m_notifyUi;
            }

            Debug.LogTime("Task end: {0}{1}", success ? "OK" : "FAILED", notify ? "" : " (not notified)");
            // Called outside the lock so the callback can start the next task with RunTask.
            if (notify && m_onTaskDone != null)
            {
                try
                {
                    m_onTaskDone(success, done);
                }
                catch (Exception e)
                {
                    Debug.LogTimeErr("onTaskDone threw: {0}", e);
                }
            }

            lock (m_lock)
            {
                // If onTaskDone started a new task, m_task already points at it, and its TaskDone
                // false must stay.
                if (m_task == t)
                {
                    m_task = null;
                    m_taskDone = true;
                }
            }
        }

        // 执行一条命令, 返回false表示任务失败
        private bool runItem(TaskRun t, MsgCmdItem item)
        {
            // Times the whole step, so the send counts against timeoutMs as well as the wait.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            Pub.TMsgIds ids = new Pub.TMsgIds();

            if (item.cmdType == MsgCmdItem.CmdType.CMD_CONNECT)
            {
                if (item.callOnCmdReady && m_onCmdReady != null)
                {
                    object ready = m_onCmdReady(ids, item.msg);
                    if (ready != null) { item.msg = ready; }
                }
                CmdConnect cc = item.msg as CmdConnect;
                if (cc == null)
                {
                    item.msgRecvAry.Add(new CmdError(EM_CMD_ERR_CODE.CONNECT_FAILED, "<CONNECT> no CmdConnect", 0));
                    return false;
                }

                Debug.LogTime("Task [{0}] connect {1}:{2}", item.ID, cc.host, cc.port);
                bool connected = SyComPacker.Singleton.Reconnect(cc.host, cc.port, null);
                if (connected)
                {
                    item.msgRecvAry.Add(Pub.SocketResult.OK);
                    return true;
                }
                item.msgRecvAry.Add(new CmdError(EM_CMD_ERR_CODE.CONNECT_FAILED,
                    string.Format("<CONNECT>{0}:{1} {2}", cc.host, cc.port, SySocket.ConnError), (int)sw.ElapsedMilliseconds));
                return false;
            }

            // A CmdNull sends nothing and goes straight to waiting for one of its listed ids.
            CmdNull cmdNull = item.msg as CmdNull;
            if (cmdNull == null)
            {
                if (item.msg == null)
                {
                    item.msgRecvAry.Add(new CmdError(EM_CMD_ERR_CODE.SEND_FAILED, "<SEND> no message", 0));
                    return false;
                }
                // The ids come from the original message's full type name, before onCmdReady can
                // replace the message.
                Dicts.Singleton.GetMsgIds(item.msg.GetType().FullName, out ids);
                if (item.callOnCmdReady && m_onCmdReady != null)
                {
                    object ready = m_onCmdReady(ids, item.msg);
                    if (ready != null) { item.msg = ready; }
                }
                Debug.LogTime("Task [{0}] send {1}", item.ID, item.msg.GetType().Name);
                if (!SyComPacker.Singleton.SendMsg(item.msg))
                {
                    item.msgRecvAry.Add(new CmdError(EM_CMD_ERR_CODE.SEND_FAILED, "<SEND>" + item.msg.GetType().Name, (int)sw.ElapsedMilliseconds));
                    return false;
                }
            }

            // A timeout of zero or less ends the step once it is sent; a CmdNull with such a
            // timeout waits for nothing.
            if (item.timeoutMs <= 0)
            {
                return true;
            }

            // 等结束应答
            while (true)
            {
                if (t.stopped)
                {
                    return false;
                }
                // Example: timeoutMs 5000 with 1200 ms gone leaves up to 3800 ms for this Take.
                int left = item.timeoutMs - (int)sw.ElapsedMilliseconds;
                if (left <= 0)
                {
                    CmdError err = new CmdError(EM_CMD_ERR_CODE.TIMEOUT, "<TIMEOUT>" + item.msg.GetType().Name, (int)sw.ElapsedMilliseconds);
                    item.msgRecvAry.Add(err);
                    Debug.LogTimeErr("Task [{0}] {1}", item.ID, err);
                    return false;
                }

                // Null means timeout, stop or a Wake; the loop then rechecks stopped and the
                // remaining time.
                MsgAck ack = MsgAckQueue.Singleton.Take(left, () => t.stopped);
                if (ack == null)
                {
                    continue;
                }
                // Every ack is kept, ending or not, so the handler sees all replies gathered
                // during the step.
                item.msgRecvAry.Add(ack.msg);
                if (!isEndAck(item, cmdNull, ack))
                {
                    continue;
                }

                Debug.LogTime("Task [{0}] ack {1} {2}", item.ID, ack.ids, ack.msg != null ? ack.msg.GetType().Name : "null");
                if (item.onAck == null)
                {
                    return true;
                }
                return item.onAck(true, ack.ids, item.msgRecvAry);
            }
        }

        /// <summary>
        /// Decides whether an ack ends the step. A CmdNull defers to its own id list. Otherwise the
        /// request's simple type name selects the allowed reply names, so sending WPServer_Login
        /// waits past other acks until WPServer_Login_Ret arrives. A request missing from
        /// s_endAcks, or an ack with a null message, ends on the first ack.
        /// </summary>
        private static bool isEndAck(MsgCmdItem item, CmdNull cmdNull, MsgAck ack)
        {
            if (cmdNull != null)
            {
                return cmdNull.IsWaitingFor(ack.ids);
            }
            string[] ends;
            if (ack.msg != null && s_endAcks.TryGetValue(item.msg.GetType().Name, out ends))
            {
                return Array.IndexOf(ends, ack.msg.GetType().Name) >= 0;
            }
            return true;
        }
    }
}
