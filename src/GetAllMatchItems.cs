/*
 * Request that fetches every match item and stores the items, along with the server time, on the
 * player club.
 */
using System;

public class GetAllMatchItems : SyncToMemoryObject
{
	[CCAsyncResponse]
	public MatchItemInfo[] matchItems;
	[CCAsyncResponse]
	public DateTime serverCurrentTime = CCObj.default_time;
	public GetAllMatchItems()
	{
		route = "game.playerHandler.getAllMatchItems";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
        // Server time is copied only when the response carried it; otherwise the previous value is
        // kept. matchItems, by contrast, is assigned even when null.
        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }
        
        GM.current.playerClub.matchItems = matchItems;
	}
}
