/// <summary>
/// Sends an applyState decision for playerClubId to checkSocietyApply. It then merges the returned
/// society into the in-memory one field by field and notifies listeners.
/// </summary>
public class PRIVORACheckSocietyApplyWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int applyState;

    [PRIVORAAsyncRequest]
    public int playerClubId;

    [PRIVORAAsyncResponse]
    public PRIVORASociety society;
    public PRIVORACheckSocietyApplyWrapper()
	{
		route = "game.societyHandler.checkSocietyApply";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (society != null)
        {
            // The if guards only the next line: an empty clubs array keeps the old list, while
            // applyInfos below is replaced as returned.
            if(society.clubs.Length!=0)
            DFCGM.current.PRIVORAPlayerClub.society.clubs = society.clubs;
            DFCGM.current.PRIVORAPlayerClub.society.applyInfos = society.applyInfos;
            if (society.curPlayersCount != -99)
            {
                DFCGM.current.PRIVORAPlayerClub.society.curPlayersCount = society.curPlayersCount;
            }

            // A leagueClubsPoints value of 0 is treated as absent, so a zero total never
            // overwrites the stored one.
            if(society.leagueClubsPoints != 0)
            {
                DFCGM.current.PRIVORAPlayerClub.society.leagueClubsPoints= society.leagueClubsPoints;
            }
        }
        DFCGM.current.PRIVORAPlayerClub.invokeEventListeners();
    }
}
