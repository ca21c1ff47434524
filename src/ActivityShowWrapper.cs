/*
 * Sets route to game.playerHandler.getActivityInfo and holds activity tabs, activities and a
 * server time. After the base sync, a server time other than CCObj.default_time is copied to the
 * player club.
 */
using System;

public class ActivityShowWrapper:SyncToMemoryObject
{
	[CCAsyncResponse]
	public AsyncActivityShowTabs[] activityShowTabs;

	[CCAsyncResponse]
	public AsyncActivityShow[] activityList;

	[CCAsyncResponse]
	public DateTime serverCurrentTime = CCObj.default_time;

	public ActivityShowWrapper()
	{
		route="game.playerHandler.getActivityInfo";
	}

    public override void syncToMemory()
    {
		base.syncToMemory();
		if(this.serverCurrentTime != CCObj.default_time)
		{
			GM.current.playerClub.serverCurrentTime = this.serverCurrentTime;
		}
    }
}
