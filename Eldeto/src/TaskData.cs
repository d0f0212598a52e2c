/*
 * Holds one task's display and progress fields and gives tasks a sort order. Normal-area tasks
 * rank by state: completed first, then in-reward, accepted, unaccepted, and any other state last.
 * Every other area type ranks level with completed normal tasks. Ties fall back to ascending
 * iIndex. The rank is computed on first comparison and cached.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TaskData : IComparable<TaskData>{
	
	public const int USERTASK_UNACCPECTED = 0;
	public const int USERTASK_ACCPECTED = 1;
	public const int USERTASK_COMPECTED = 2;
	public const int USERTASK_INPRISE = 3;
	public const int USERTASK_CLOSE = 4;
	
	public const int TASK_AREATYPE_NORMAL = 0;
	public const int TASK_AREATYPE_ACHIEVEMENT = 1;
	public const int TASK_AREATYPE_REWARD = 2;
	
	public const  int PRISE_RESULT_OK					= 0;
	public const  int PRISE_RESULT_TASK_STATE_ERR		= 1;// 任务状态不对
	public const  int PRISE_RESULT_TASK_TIME			= 2;// 任务日期不对

	public const  int PRISE_RESULT_TYPE                 = 1000;
	public const  int PRISE_RESULT_USERID               = 1001;
	public const  int PRISE_RESULT_NUM                  = 1002;
	public const  int PRISE_RESULT_DBERROR              = 1003;

	public const  int PRISE_RESULT_NOTWIRELESS			= 2000;
	public const  int PRISE_RESULT_NOTALLOWIP			= 2001;
	
	
	public int	iTaskID;
	public int 	iTaskAreaType;		//任务组类型
	public int  iTaskIcon;	//任务组图片
	public int	iGoalNum;			//任务目标量（任务状态4 时包含） 
	public int[] iPriseID;		//奖励类型（0-13）
	public List<string> priseString;
	public int	iTaskState;			//0-未接受、1-已接受、2-已完成、3-已领奖、4-已关闭
	public int  iAchiefNum;//进度（任务状态1-2 时包含）
	public int iIndex;
	public bool visible = false;

	public byte byShowType;
	public int iDifficult;
	public string TaskTitle;
	public string TaskInfo;
	

	
	public int CompareTo(TaskData taskData)
	{
		// A negative result puts this task first; for example, completed normal (1) minus accepted
		// normal (3) gives -2.
		int compareStatus = getCompareStatusValue() - taskData.getCompareStatusValue();
		if (compareStatus != 0)
			return compareStatus;
		
		return iIndex - taskData.iIndex;
	}
	
	/// <summary>
	/// Zero means the rank is not yet computed, since the rank is never 0. Later changes to
	/// iTaskState or iTaskAreaType are therefore not reflected after the first comparison.
	/// </summary>
	private int compareStatusValue = 0;
	private int getCompareStatusValue()
	{
		if (compareStatusValue == 0)
		{
			compareStatusValue = caculateCompareStatusValue();
		}
		
		return compareStatusValue;
	}
	
	private int caculateCompareStatusValue()
	{
		if(iTaskAreaType == TASK_AREATYPE_NORMAL)
		{
			switch(iTaskState)
			{
				case USERTASK_COMPECTED:
					return 1;
				case USERTASK_INPRISE:
					return 2;
				case USERTASK_ACCPECTED:
					return 3;
				case USERTASK_UNACCPECTED:
					return 4;
			}
			
			// This covers the closed state and any state value not listed above.
			return 5;
		}
		// Non-normal area types rank 1 whatever their state.
		return 1;
		
	}
	
}
