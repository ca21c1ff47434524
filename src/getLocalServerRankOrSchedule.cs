/*
 * Fetches the local server's PK-match rank list or schedule, along with state, several ranks and
 * times. syncToMemory copies worldRank and the server time to GM.current.playerClub before it runs
 * the base sync.
 */
using System;

public class getLocalServerRankOrSchedule : SyncToMemoryObject
{
    [CCAsyncResponse]
    public PKMatchBattleInfo[] rankArray;
    [CCAsyncResponse]
    public PKMatchScheduleInfo[] scheduleArray;
    [CCAsyncResponse]
    public int state = -99;
    [CCAsyncResponse]
    public int worldRank = -99;
    [CCAsyncResponse]
    public int dayRank = -99;
    [CCAsyncResponse]
    public int winGoldenAwardsDay = -99;
    [CCAsyncResponse]
    public DateTime endTime = CCObj.default_time;
    [CCAsyncResponse]
    public DateTime serverCurrentTime = CCObj.default_time;

    public getLocalServerRankOrSchedule()
    {
        this.route = "game.pkmatchHandler.getLocalServerRankOrSchedule";
    }

    public override void syncToMemory()
    {
if (IFix.WrappersManagerImpl.IsPatched(21405))
{
IFix.WrappersManagerImpl.GetPatch(21405).__Gen_Wrap_2(this);
return;
}
        // Any negative worldRank, including the -99 default, is skipped, while 0 and above are
        // copied; for example, 12 sets playerClub.worldRank to 12.
        if (worldRank >= 0)
        {
            GM.current.playerClub.worldRank = worldRank;
        }

        if (serverCurrentTime != CCObj.default_time)
        {
            GM.current.playerClub.serverCurrentTime = serverCurrentTime;
        }

        // Unlike the other wrappers, this one runs the base sync after its own copies.
        base.syncToMemory();
    }

    public void toz()
    {
        base.syncToMemory();
    }
}

/// <summary>
/// One club's rank entry; every field except state starts at -99 or string.Empty to mark values
/// that were not filled.
/// </summary>
public class PKMatchBattleInfo : CCAsyncNetEntity
{
    [CCAsyncResponse]
    public PKMatchType state;
    [CCAsyncResponse]
    public int clubId = -99;
    [CCAsyncResponse]
    public int rank = -99;
    [CCAsyncResponse]
    public string name = string.Empty;
    [CCAsyncResponse]
    public int highest = -99;
    [CCAsyncResponse]
    public int badgeId = -99;
    [CCAsyncResponse]
    public int borderId = -99;
    [CCAsyncResponse]
    public int appointmentId = -99;
    [CCAsyncResponse]
    public int level = -99;
}
