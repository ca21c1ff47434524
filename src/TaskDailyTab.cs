/*
 * Daily-task tab: getTaskTye sets the shared flagOfTask to 0, then returns it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskDailyTab : CCTabButton, ITaskTypeData
{
    public int getTaskTye()
    {
        GM.current.playerClub.flagOfTask = 0;
        return GM.current.playerClub.flagOfTask;
    }
}
