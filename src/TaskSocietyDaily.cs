/// <summary>
/// Async record of a daily society task: its id, progress, task type and club-side state.
/// </summary>
public class TaskSocietyDaily : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int taskId;
    [CCAsyncResponse]
    public int progress;
    [CCAsyncResponse]
    public SocietyTaskType taskType;
    [CCAsyncResponse]
    public ClubSocietyTaskState state;
}
