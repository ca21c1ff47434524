/// <summary>
/// Asks whether the challenge in room challengeId was cancelled: isCancel 1 cancelled, 2 confirmed.
/// </summary>
public class FriendChallengeIsCancelWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string challengeId;
    [CCAsyncResponse]
    public int isCancel;

    public FriendChallengeIsCancelWrapper()
    {
        this.route = "game.friendHandler.isCancel";
    }
}
