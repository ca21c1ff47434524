/// <summary>
/// Challenges a friend's club and receives its lineup and cards.
/// </summary>
public class ChallengeWrapper : SyncToMemoryObject
{
    [CCAsyncRequest]
    public int enemyClubId;
    [CCAsyncResponse]
    public ArenaTeam arenaLineup;
    [CCAsyncResponse]
    public Card[] arenaCards;

    public ChallengeWrapper()
    {
        this.route = "game.friendHandler.challenge";
    }
}
