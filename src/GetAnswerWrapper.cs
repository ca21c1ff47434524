/// <summary>
/// Reads the daily quiz state of the given type: answers given out of the total, whether the award
/// was taken, and the award.
/// </summary>
public class GetAnswerWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int type = -99;
    [CCAsyncResponse]
    public int totalNum = -99;
    [CCAsyncResponse]
    public int total = -99;
    [CCAsyncResponse]
    public int award = -99;
    [CCAsyncResponse]
    public ItemGroup itemGroup;

    public GetAnswerWrapper()
    {
        this.route = "game.taskDailyHandler.getAnswer";
    }
}
