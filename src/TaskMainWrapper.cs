/// <summary>
/// Fetches the main task list and stores the array as given on the player club, without sorting; a
/// null list keeps the stored tasks.
/// </summary>
public class TaskMainWrapper : SyncToMemoryObject
{
    public override void syncToMemory()
    {
        base.syncToMemory();
        if (taskMain != null)
        {
            GM.current.playerClub.taskMains = taskMain;
        }
    }

    [CCAsyncResponse]
    public AsyncTaskMain[] taskMain;

    public TaskMainWrapper()
    {
        this.route = "game.taskMainHandler.getTaskMainList";
    }
}
