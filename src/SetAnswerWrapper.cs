/// <summary>
/// Sends whether the daily quiz answer of the given type was right.
/// </summary>
public class SetAnswerWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int type = -99;
    [CCAsyncRequest]
    public int right;

    public SetAnswerWrapper()
    {
        this.route = "game.taskDailyHandler.setAnswer";
    }
}
