/*
 * Carries the arena list for route game.arenaHandler.getArenaList. After the base sync,
 * syncToMemory copies received values into GM.current.playerClub, skipping fields left null, -99
 * or at CCObj.default_time. The exception is nextArenaMatchTime, which is written in every case.
 */
using System;

public class ArenaWrapper:SyncToMemoryObject
{
	[CCAsyncResponse]
	public int strength;

	[CCAsyncResponse]
	public System.DateTime nextArenaMatchTime = CCObj.default_time;

	[CCAsyncResponse]
	public ArenaClub[] arenaClubs;

	[CCAsyncResponse]
	public int arenaTimes = -99;

	[CCAsyncResponse]
	public int arenaBuyTimes = -99;

	[CCAsyncResponse]
	public int refreshCurrency = -99;

	[CCAsyncResponse]
	public DateTime serverCurrentTime = CCObj.default_time;

	public ArenaWrapper()
	{
		route="game.arenaHandler.getArenaList";
	}

    public override void syncToMemory()
    {
		base.syncToMemory();
		if(this.arenaClubs != null)
		{
			GM.current.playerClub.arenaClubs = this.arenaClubs;
		}
		// -99 marks an unset value, so a received 0 is still copied.
		if(this.arenaTimes != -99)
		{
			GM.current.playerClub.arenaTimes = this.arenaTimes;
		}
        if(this.arenaBuyTimes != -99)
        {
            GM.current.playerClub.arenaBuyTimes = this.arenaBuyTimes;
        }
        if (this.refreshCurrency != -99)
        {
            GM.current.playerClub.refreshCurrencyArena = this.refreshCurrency;
        }

        // A received time that is later than or equal to the stored one replaces it; a default or
        // earlier time resets the stored time to CCObj.default_time. For example, with 10:00
        // stored, a received 09:00 causes a reset.
        if (this.nextArenaMatchTime > CCObj.default_time && this.nextArenaMatchTime >= GM.current.playerClub.nextArenaMatchTime)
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
    }
}
