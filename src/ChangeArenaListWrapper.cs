/*
 * Carries the refreshed arena list from route game.arenaHandler.changeArenaList. After the base
 * sync, it copies the clubs, arena times, next match time and server time into
 * GM.current.playerClub, skipping null, -99 or default values.
 */
using System;

public class ChangeArenaListWrapper:SyncToMemoryObject
{
	[CCAsyncResponse]
	public System.DateTime nextArenaMatchTime = CCObj.default_time;

	[CCAsyncResponse]
	public ArenaClub[] arenaClubs;

	[CCAsyncResponse]
	public int arenaTimes = -99;


    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;
	public ChangeArenaListWrapper()
	{
		route="game.arenaHandler.changeArenaList";
	}
	
    public override void syncToMemory()
    {
		base.syncToMemory();
		if(this.arenaClubs != null)
		{
			GM.current.playerClub.arenaClubs = this.arenaClubs;
		}
		if(this.arenaTimes != -99)
		{
			GM.current.playerClub.arenaTimes = this.arenaTimes;
		}
		// Follows the same rule as ArenaWrapper: only a later-or-equal time is kept, and otherwise
		// the stored time resets to CCObj.default_time.
		if(this.nextArenaMatchTime > CCObj.default_time && this.nextArenaMatchTime >= GM.current.playerClub.nextArenaMatchTime)
		{
			GM.current.playerClub.nextArenaMatchTime = this.nextArenaMatchTime;
		}
		else
		{
            GM.current.playerClub.nextArenaMatchTime = CCObj.default_time;
		}
        if (this.serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = this.serverCurrentTime;
        }
        // Runs last, after every playerClub write above.
        GM.current.playerClub.invokeEventListeners();
    }
}
