using System;

/// <summary>
/// Reads the one-yuan gift tasks, whether the first payment was made, and the server time.
/// </summary>
public class getOneRmbTaskInfoWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public TaskInfo[] oneRmbTaskList;
    [CCAsyncResponse]
    public int firstPayment;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = default_time;

    public getOneRmbTaskInfoWrapper()
    {
        this.route = "game.taskDailyHandler.getOneRmbTaskInfo";
    }
}
