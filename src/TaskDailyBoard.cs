/*
 * Tab button whose taskDailyButton_ click finds a TaskBoard among its parents and asks it to load
 * daily task data.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class TaskDailyBoard : CCTabButton {

	// 任务显示区域
	[SerializeField]
	protected Button taskDailyButton_;

	void Start () {
        taskDailyButton_.onClick.AddListener(taskDailyButton_click);
    }

    private void taskDailyButton_click()
    {
        UIExtend.CCFindInParents<TaskBoard>(transform).getTaskDailyData(true);
    }
}
