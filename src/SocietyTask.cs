/// <summary>
/// Async record of a society task: its id, finished count and state.
/// </summary>
public class SocietyTask : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int taskId;
    [CCAsyncResponse]
    public int totalFinish;
    [CCAsyncResponse]
    public SocietyTaskState state;
}
