/// <summary>
/// Carries our goals, NPC goals, time and current round as request fields for route
/// game.arenaHandler.setArenaMatchingInfo.
/// </summary>
public class setArenaMatchingInfo:SyncToMemoryObject
{
    [CCAsyncRequest]
    public int ourGoal;
    [CCAsyncRequest]
    public int npcGoal;
    [CCAsyncRequest]
    public int time;
    [CCAsyncRequest]
    public int curRound;

	public setArenaMatchingInfo()
	{
		route="game.arenaHandler.setArenaMatchingInfo";
	}
}
