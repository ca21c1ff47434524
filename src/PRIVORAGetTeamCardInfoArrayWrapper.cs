/*
 * Fetches the team card info array; syncToMemory stores the array only when it is non-null and
 * updates the server clock from currentTime unless that equals default_time.
 */
using System;

public class PRIVORAGetTeamCardInfoArrayWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORATeamCardInfo[] teamInfoArray;

    [PRIVORAAsyncResponse]
    public DateTime currentTime;

    public PRIVORAGetTeamCardInfoArrayWrapper()
    {
        route = "game.drawCardHandler.getTeamCardInfoArray";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (teamInfoArray != null)
        {
            DFCGM.current.PRIVORAPlayerClub.teamInfoArray = teamInfoArray;
        }

        if (currentTime != PRIVORAObj.default_time)
        {
            DFCGM.current.PRIVORAPlayerClub.serverCurrentTime = currentTime;
        }
    }
}
