/*
 * Fetches the daily task list and, on sync, splits the tasks at id 100 into two lists stored on
 * the player club, with completed tasks sorted and placed first in each. Tasks with ids below 100
 * go to taskDailys and the rest to taskDailysAward, and the server time from the same reply is
 * stored too. Score count, the seven-day value and the award array stay on the wrapper.
 */
using System;
using System.Collections.Generic;
using UniLinq;

public class TaskDailyWrapper : SyncToMemoryObject
{
    public override void syncToMemory()
    {
        base.syncToMemory();
        // When taskDaily is null nothing is stored, not even serverCurrentTime.
        if (taskDaily != null)
        {
   
            var overThousand = new List<AsyncTaskDaily>();
            // Ids under 100 split by state; e.g. tasks 3 (Completed), 7 (not completed) and 120
            // (Completed) give arr [3] and statsArr [7], while 120 goes to the award lists.
            var arr = (from a in taskDaily where a.taskId < 100 where a.state == TaskDailyState.Completed select a).ToArray();
            var statsArr = (from a in taskDaily where a.taskId < 100 where a.state != TaskDailyState.Completed select a).ToArray();

            // Only the completed tasks are sorted; the uncompleted ones are appended after them in
            // reply order.
            Array.Sort(arr, new TaskDailyOrderComparer());
            Array.Sort(arr, new TaskDailyOrderComparerById());
            overThousand.AddRange(arr);

            overThousand.AddRange(statsArr);
            GM.current.playerClub.taskDailys = overThousand.ToArray();

            var afterCompete = new List<AsyncTaskDaily>();
            // Ids of 100 and up form the award list the same way: completed ones sorted first, the
            // rest in reply order.
            var taskDailysAward = (
                                      from a in taskDaily
                                      where a.taskId >= 100
                                      where a.state == TaskDailyState.Completed
                                      select a).ToArray();
            var taskDailysAwardState = (
                                           from a in taskDaily
                                           where a.taskId >= 100
                                           where a.state != TaskDailyState.Completed
                                           select a).ToArray();


            Array.Sort(taskDailysAward, new TaskDailyOrderComparer());
            Array.Sort(taskDailysAward, new TaskDailyOrderComparerById());
            afterCompete.AddRange(taskDailysAward);
            afterCompete.AddRange(taskDailysAwardState);
            GM.current.playerClub.taskDailysAward = afterCompete.ToArray();
            // serverCurrentTime starts as CCObj.default_time.
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;


        }
    }

    [CCAsyncResponse]
    public AsyncTaskDaily[] taskDaily;

    [CCAsyncResponse]
    public int scoreCount;

    [CCAsyncResponse]
    public int isNewSeven;

    [CCAsyncResponse]
    public AsyncTaskDailyAward[] taskDailyAward;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public TaskDailyWrapper()
    {
        this.route = "game.taskDailyHandler.getTaskDailyList";
    }
}
