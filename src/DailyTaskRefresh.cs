/*
 * Refreshes daily tasks when RefreshData runs. It waits for the player club, syncs tasks from the
 * server into memory and recomputes the global all-tasks flag. It then optionally shows chat and
 * closes the parent.
 */
using System.Collections;
using LitJson;
using UnityEngine;

public class DailyTaskRefresh : CCCloseSelfBase
{
    [SerializeField]
    private bool needShowChat_ = true;

    protected override void RefreshData()
    {
        StartCoroutine(RefreshDailyTask());
    }

    private IEnumerator RefreshDailyTask()
    {
        // Polls at the end of each frame until the club exists, since the task list is read from
        // it.
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        var tmpSync = new TaskDailyWrapper();
        yield return StartCoroutine(tmpSync.sync());

        // On a server error the coroutine stops without touching memory, the flag or parent_, so
        // the parent stays open.
        if (tmpSync.hasServerError)
        {
            yield break;
        }

        tmpSync.syncToMemory();

        // Starts as true and becomes false if any task is in the Completed state.
        CCGlobalVariable.isFinishAllDailyTasks_ = true;
        AsyncTaskDaily[] tasks = GM.current.playerClub.getSortedTaskDailys();
        for (int i = 0, loopTo = tasks.Length - 1; i <= loopTo; i++)
        {
            if (tasks[i].state == TaskDailyState.Completed)
            {
                CCGlobalVariable.isFinishAllDailyTasks_ = false;
            }
        }

        // Chat is shown only in scene index 4, and only when needShowChat_ is set.
        if (GM.current != null && GM.current.im != null && Application.loadedLevel == 4 && needShowChat_)
        {
            GM.current.im.showPanel = true;
        }
        UIExtend.CCClose(parent_);
    }
}
