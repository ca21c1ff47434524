/// <summary>
/// Enters the match of the friend challenge in room challengeId.
/// </summary>
public class FriendChallengeEnterMatchWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string challengeId;

    public FriendChallengeEnterMatchWrapper()
    {
        this.route = "game.friendHandler.enterMatch";
    }
}
