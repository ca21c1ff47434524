/// <summary>
/// Removes club playerId from the society, then updates the in-memory society's member list, player
/// count and league club points from the response before notifying listeners.
/// </summary>
public class PRIVORAKickClubWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int playerId;
    
    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORAKickClubWrapper()
	{
		route = "game.societyHandler.kickClub";
    }

    public override void syncToMemory()
	{
        base.syncToMemory();
        if(society!= null)
        {
            // A null check decides here, so an empty clubs array does replace the stored list.
            if (society.clubs != null)
            {
                DFCGM.current.PRIVORAPlayerClub.society.clubs = society.clubs;
            }
            if (society.curPlayersCount != -99)
            {
                DFCGM.current.PRIVORAPlayerClub.society.curPlayersCount = society.curPlayersCount;
            }

            // A zero total is treated as absent and keeps the stored value.
            if (society.leagueClubsPoints != 0)
            {
                DFCGM.current.PRIVORAPlayerClub.society.leagueClubsPoints = society.leagueClubsPoints;
            }
        }
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
