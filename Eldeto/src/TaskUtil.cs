/*
 * Keeps the player's task list in step with the server. Requests go out for task definitions,
 * reward descriptions and progress. Each reply reaches HandleTaskMsgs, which caches reward text
 * and progress in static dictionaries. It then calls rebuild to merge them into the
 * TaskDataManager lists. rebuild finally toggles the lobby hint. Because every reply triggers a
 * rebuild from the caches, replies may arrive in any order.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Eldeto.Common;

/// <summary>
/// 任务系统: 请求任务定义/奖励说明/玩家进度, 合成 TaskData, 有可领奖的任务时显示大厅的提示
/// </summary>
public static class TaskUtil
{
    /// <summary>
    /// Maps reward id to its description text. Entries are added or overwritten and never cleared.
    /// </summary>
    private static readonly Dictionary<int, string> priseDescs = new Dictionary<int, string>();
    /// <summary>
    /// Maps task id to progress. It is replaced by a full progress reply and patched by single
    /// updates and notices.
    /// </summary>
    private static readonly Dictionary<int, TaskState> states = new Dictionary<int, TaskState>();
    /// <summary>
    /// While this is null, updateHint does nothing.
    /// </summary>
    private static GameObject newTaskHint;
    private static uint userId;
    /// <summary>
    /// Stays 0 until sendGetAllTaskDataMsg runs; a refresh notice then falls back to
    /// GlobalData.GAME_ID.
    /// </summary>
    private static int gameId;

    /// <summary>
    /// 登录后: 取玩家的任务进度
    /// </summary>
    public static void loginTask(long userID, int version)
    {
        // Only the low 32 bits of userID are kept, and version is narrowed to ushort.
        userId = (uint)userID;
        // Only progress is requested here. Tasks appear in the lists only after definitions arrive
        // via sendGetAllTaskDataMsg.
        CommModule.SendMsg(new WPServer_Task_Userinfo_Req(userId, GlobalData.GAME_ID, (ushort)version));
    }

    /// <summary>
    /// 请求全部任务: 任务定义, 奖励说明, 玩家进度
    /// </summary>
    public static void sendGetAllTaskDataMsg(int gameID, int userID)
    {
        userId = (uint)userID;
        gameId = gameID;
        // Three independent requests; each reply is handled and rebuilt on its own.
        CommModule.SendMsg(new WPServer_Task_Antetype_Req(userId, (ushort)gameID));
        CommModule.SendMsg(new WPServer_Task_PriseInfo_Req(userId, (ushort)gameID));
        CommModule.SendMsg(new WPServer_Task_Userinfo_Req(userId, (ushort)gameID));
    }

    /// <summary>
    /// 大厅的新任务提示: 有已完成未领奖的任务时显示
    /// </summary>
    public static void ShowNewTaskHint(GameObject hint)
    {
        newTaskHint = hint;
        // Replaces any earlier click handler on the hint, then sets its visibility right away.
        UIEventListener.Get(hint).onClick = go => ShowTask();
        updateHint();
    }

    /// <summary>
    /// 显示任务列表; 有已完成的任务时可以领奖
    /// </summary>
    public static void ShowTask()
    {
        List<TaskData> list = TaskDataManager.getInstance().visibleList;
        // Only visible tasks are listed.
        if (list.Count == 0)
        {
            Dialog.ShowOnlyMessage("暂时没有任务");
            return;
        }
        StringBuilder sb = new StringBuilder();
        foreach (TaskData t in list)
        {
            // A task "Win" at 3 of 5 gives the line "Win  3/5  " followed by its state word, then
            // any reward descriptions.
            sb.AppendFormat("{0}  {1}/{2}  {3}", t.TaskTitle, t.iAchiefNum, t.iGoalNum, stateText(t.iTaskState));
            if (t.priseString != null && t.priseString.Count > 0)
                sb.Append("  奖励: ").Append(string.Join(",", t.priseString.ToArray()));
            sb.Append('\n');
        }
        // The lambda below uses this snapshot of completed tasks, not the state at the moment OK
        // is pressed.
        List<TaskData> done = list.FindAll(t => t.iTaskState == TaskData.USERTASK_COMPECTED);
        if (done.Count == 0)
        {
            Dialog.ShowOnlyMessage(sb.ToString().TrimEnd('\n'));
            return;
        }
        Dialog.Show(sb.ToString().TrimEnd('\n'), isOK =>
        {
            if (isOK)
                done.ForEach(fetchPrise);
        }, "领 奖", "关 闭");
    }

    /// <summary>
    /// 领取已完成任务的奖励; 结果在 WP_MSG_ID_TASK_FETCHPRISE_RESP, 金币随后由服务器更新
    /// </summary>
    private static void fetchPrise(TaskData task)
    {
        // The reply comes as WP_MSG_ID_TASK_FETCHPRISE_RESP and is handled below.
        WPServer_Task_FetchPrise_Req req = new WPServer_Task_FetchPrise_Req();
        req.dwUserID = userId;
        req.iTaskID = task.iTaskID;
        CommModule.SendMsg(req);
    }

    public static void HandleTaskMsgs(MsgItem item)
    {
        // Messages for other main ids are ignored without a rebuild.
        if (item.idMain != WpMsgs.WPS_SERVER_MSG)
            return;
        TaskDataManager mgr = TaskDataManager.getInstance();
        switch (item.idSub)
        {
            case WpMsgs.WP_MSG_ID_TASK_ANTETYPE_RESP:
                {
                    WPServer_Task_Antetype_Resp resp = (WPServer_Task_Antetype_Resp)item.msg;
                    // Parts of a multi-part reply before the final one are skipped. Only the final
                    // message's Items are read.
                    if (!resp.IsEnd)
                        return;
                    List<TaskData> list = new List<TaskData>();
                    foreach (TaskSimpleInfo info in resp.Items)
                    {
                        TaskData t = new TaskData();
                        t.iTaskID = info.iTaskID;
                        t.iTaskAreaType = info.iTaskAreaType;
                        t.iTaskIcon = info.iTaskIcon;
                        t.iGoalNum = info.iGoalNum;
                        t.iPriseID = info.PriseIDs;
                        t.iIndex = info.byTaskIndex;
                        t.iDifficult = info.byTaskDifficult;
                        t.byShowType = info.byShowType;
                        t.visible = info.TaskVisible;
                        t.TaskTitle = info.TaskTitle;
                        t.TaskInfo = info.TaskInfo;
                        list.Add(t);
                    }
                    // Only definitions are replaced. Cached progress and reward text are merged
                    // back in by rebuild.
                    mgr.allTaskDataList = list;
                    break;
                }
            case WpMsgs.WP_MSG_ID_TASK_PRISEINFO_RESP:
                {
                    WPServer_Task_PriseInfo_Resp resp = (WPServer_Task_PriseInfo_Resp)item.msg;
                    if (!resp.IsEnd)
                        return;
                    foreach (TaskPriseInfo p in resp.Items)
                        priseDescs[p.iPriseID] = p.PriseDesc;
                    break;
                }
            case WpMsgs.WP_MSG_ID_TASK_USERINFO_RESP:
                {
                    WPServer_Task_Userinfo_Resp resp = (WPServer_Task_Userinfo_Resp)item.msg;
                    if (!resp.IsEnd)
                        return;
                    // Cleared first, so only tasks in the new reply have stored progress. Tasks
                    // left out keep the values already on their TaskData.
                    states.Clear();
                    foreach (TaskState s in resp.Items)
                        states[s.iTaskID] = s;
                    break;
                }
            case WpMsgs.WP_MSG_ID_TASK_SINGLE_RESP:
                {
                    WPServer_Task_Single_Resp resp = (WPServer_Task_Single_Resp)item.msg;
                    // A single update sets both state and progress count.
                    setState(resp.iTaskID, resp.iTaskState, resp.iAchievedNum);
                    break;
                }
            case WpMsgs.WP_MSG_ID_TASK_NOTICE_STATE:
                {
                    // 0 刷新任务列表, 1 任务完成, 2 领奖成功, 3 领奖失败
                    WPServer_Task_NoticeState notice = (WPServer_Task_NoticeState)item.msg;
                    if (notice.iState == 0)
                    {
                        // A refresh re-requests all three kinds of data. It returns without
                        // rebuilding, because each reply will rebuild.
                        sendGetAllTaskDataMsg(gameId == 0 ? GlobalData.GAME_ID : gameId, (int)userId);
                        return;
                    }
                    if (notice.iState == 1)
                        setState(notice.iTaskID, TaskData.USERTASK_COMPECTED, -1);
                    else if (notice.iState == 2)
                        setState(notice.iTaskID, TaskData.USERTASK_INPRISE, -1);
                    else if (notice.iState == 3)
                        Dialog.ShowOnlyMessage("任务奖励领取失败");
                    // A failed claim and any unknown notice state still lead to a rebuild.
                    break;
                }
            case WpMsgs.WP_MSG_ID_TASK_FETCHPRISE_RESP:
                {
                    WPServer_Task_FetchPrise_Resp resp = (WPServer_Task_FetchPrise_Resp)item.msg;
                    // Only result 0 marks the reward as taken; other results change nothing before
                    // the rebuild.
                    if (resp.iResult == 0)
                        setState(resp.iTaskID, TaskData.USERTASK_INPRISE, -1);
                    break;
                }
            default:
                // Unknown sub ids return without rebuilding.
                return;
        }
        // Reached by every handled message except a refresh notice and the non-final parts of a
        // reply.
        rebuild();
    }

    // 记下一个任务的新状态; achieved < 0 时进度不变
    private static void setState(int taskId, int state, int achieved)
    {
        TaskState s;
        // An entry is created for an unknown task, so an update that arrives before the full
        // progress list is kept and applied on the next rebuild.
        if (!states.TryGetValue(taskId, out s))
        {
            s = new TaskState();
            s.iTaskID = taskId;
            states[taskId] = s;
        }
        s.iTaskState = state;
        if (achieved >= 0)
            s.iAchievedNum = achieved;
    }

    // 把奖励说明和进度合到任务上, 重新分组排序
    private static void rebuild()
    {
        TaskDataManager mgr = TaskDataManager.getInstance();
        // The grouped lists are emptied and refilled from allTaskDataList each time, so they never
        // hold stale or duplicate entries.
        mgr.visibleList.Clear();
        mgr.invisibleList.Clear();
        mgr.dayTaskList.Clear();
        mgr.lifeTaskList.Clear();
        foreach (TaskData t in mgr.allTaskDataList)
        {
            TaskState s;
            // A task with no stored progress keeps whatever state and count its object already
            // had.
            if (states.TryGetValue(t.iTaskID, out s))
            {
                t.iTaskState = s.iTaskState;
                t.iAchiefNum = s.iAchievedNum;
            }
            // A fresh list each time keeps descriptions from piling up across rebuilds.
            t.priseString = new List<string>();
            if (t.iPriseID != null)
            {
                foreach (int id in t.iPriseID)
                {
                    string desc;
                    // Id 0 is skipped. Ids whose description has not arrived yet are left out
                    // until a later rebuild.
                    if (id != 0 && priseDescs.TryGetValue(id, out desc))
                        t.priseString.Add(desc);
                }
            }
            (t.visible ? mgr.visibleList : mgr.invisibleList).Add(t);
            // Tasks of any other area type go only into the visible or invisible list.
            if (t.iTaskAreaType == TaskData.TASK_AREATYPE_NORMAL)
                mgr.dayTaskList.Add(t);
            else if (t.iTaskAreaType == TaskData.TASK_AREATYPE_ACHIEVEMENT)
                mgr.lifeTaskList.Add(t);
        }
        // Sorting uses TaskData's own comparison. The invisible list is not sorted.
        mgr.visibleList.Sort();
        mgr.dayTaskList.Sort();
        mgr.lifeTaskList.Sort();
        updateHint();
    }

    private static void updateHint()
    {
        if (newTaskHint == null)
            return;
        // The hint shows only while some visible task is completed but its reward is not yet
        // taken.
        bool hasPrise = TaskDataManager.getInstance().visibleList.Exists(t => t.iTaskState == TaskData.USERTASK_COMPECTED);
        newTaskHint.SetActive(hasPrise);
    }

    private static string stateText(int state)
    {
        switch (state)
        {
            case TaskData.USERTASK_ACCPECTED: return "进行中";
            case TaskData.USERTASK_COMPECTED: return "已完成";
            case TaskData.USERTASK_INPRISE: return "已领奖";
            case TaskData.USERTASK_CLOSE: return "已关闭";
            // Any unlisted state, including not accepted, reads as not accepted.
            default: return "未接受";
        }
    }
}
