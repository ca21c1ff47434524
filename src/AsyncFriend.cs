/// <summary>
/// A friend of the club as the server lists it.
/// </summary>
public class AsyncFriend : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public int friendClubId;
    [CCAsyncResponse]
    public int clubLevel;
    [CCAsyncResponse]
    public int strength;

    [CCAsyncResponse]
    public int badgeId;
    [CCAsyncResponse]
    public int borderId;
    [CCAsyncResponse]
    public int jerseyId;
    [CCAsyncResponse]
    public System.DateTime enterGameTime = default_time;
    [CCAsyncResponse]
    public string clubName;

    [CCAsyncResponse]
    public int yunvaUserId;
}
