/// <summary>
/// Cancels the pending friend challenge; canCancel 1 means it was cancelled.
/// </summary>
public class FriendCancelChallengeWrapper : SyncToMemoryObject
{
    [CCAsyncResponse]
    public int canCancel;

    public FriendCancelChallengeWrapper()
    {
        this.route = "game.friendHandler.cancelChallenge";
    }
}
