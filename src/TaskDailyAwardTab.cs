/*
 * Daily task tab: getTaskTye sets playerClub.flagOfTask to 2 and returns it.
 */
using UnityEngine;
using UnityEngine.UI;

// 每日任务 标签按钮
public class TaskDailyAwardTab : CCTabButton, ITaskTypeData {

	public int getTaskTye()
	{
		GM.current.playerClub.flagOfTask = 2;
		return GM.current.playerClub.flagOfTask;
	}

}
