/// <summary>
/// Request that starts a cup match challenge against another club or NPC. It stores the returned
/// arena lineup, cards and insert id on the player club.
/// </summary>
public class LaunchCupMatchChallenge : SyncToMemoryObject
{
	[CCAsyncResponse]
	public int insertId = -99;
	[CCAsyncResponse]
	public ArenaTeam arenaLineup;
	[CCAsyncResponse]
	public Card[] arenaCards;
	[CCAsyncResponse]
	public int clothId = -99;
	[CCAsyncResponse]
	public int coachId = -99;
	[CCAsyncRequest]
	public int ranking;
	[CCAsyncRequest]
	public int otherClubId;
	[CCAsyncRequest]
	public int npc;
	[CCAsyncRequest]
	public int matchId;

	public LaunchCupMatchChallenge()
	{
		route = "game.cupMatchHandler.LaunchCupMatchChallenge";
	}

	/// <summary>
	/// Each value is copied only when the response set it (non-null, or insertId not -99), so a
	/// partial response keeps earlier values. LaunchCupMatchChallengeResult has a request field
	/// with the same insertId name.
	/// </summary>
	public override void syncToMemory()
	{
		base.syncToMemory();
        if (arenaLineup != null)
        {
            GM.current.playerClub.arenaLineup = arenaLineup;
        }
        if (arenaCards != null)
        {
            GM.current.playerClub.arenaCards = arenaCards;
        }
        if (insertId != -99)
        {
            GM.current.playerClub.cupMatchinsertId = insertId;
        }
	}
}
