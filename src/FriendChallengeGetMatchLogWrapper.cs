/// <summary>
/// Reads the log of past friend challenges.
/// </summary>
public class FriendChallengeGetMatchLogWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public ChallengeMatchLogInfo[] specifiedLogs;

    public FriendChallengeGetMatchLogWrapper()
    {
        this.route = "game.friendHandler.getMatchLog";
    }
}
