/// <summary>
/// Accepts the friend challenge in room challengeId.
/// </summary>
public class FriendAgreeChallengeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public string challengeId;

    public FriendAgreeChallengeWrapper()
    {
        this.route = "game.friendHandler.agreeChallenge";
    }
}
