/// <summary>
/// One schedule entry with clubs, home and guest results, and deposit, isEnd and letBalls, where
/// -99 means unfilled.
/// </summary>
public class PKMatchScheduleInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public PKMatchSchedulePlayerInfo[] clubs;
    [CCAsyncResponse]
    public HomeGuestResults[] homeGuestResults;
    [CCAsyncResponse]
    public int deposit = -99;
    [CCAsyncResponse]
    public int isEnd = -99;
    [CCAsyncResponse]
    public int letBalls = -99;
}
