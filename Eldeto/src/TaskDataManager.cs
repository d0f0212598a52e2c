/*
 * Holds the single shared set of task lists. TaskUtil replaces the full list and refills the
 * grouped lists from it. The same TaskData objects can appear in several lists at once.
 */
using System.Collections.Generic;

/// <summary>
/// 任务数据: 全部任务, 以及按可见/日常/成就分好的列表(由 TaskUtil 维护)
/// </summary>
public class TaskDataManager
{
    private static TaskDataManager instance;

    /// <summary>
    /// Created on first use, with no locking.
    /// </summary>
    public static TaskDataManager getInstance()
    {
        if (instance == null)
            instance = new TaskDataManager();
        return instance;
    }

    /// <summary>
    /// Replaced with a new list when task definitions arrive, not cleared in place.
    /// </summary>
    public List<TaskData> allTaskDataList = new List<TaskData>();
    public List<TaskData> visibleList = new List<TaskData>();       // 可见的任务, 已排序
    public List<TaskData> invisibleList = new List<TaskData>();     // 不可见的任务
    public List<TaskData> dayTaskList = new List<TaskData>();       // 日常任务
    public List<TaskData> lifeTaskList = new List<TaskData>();      // 成就任务
}
