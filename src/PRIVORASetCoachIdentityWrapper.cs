
/// <summary>
/// Sends a coach id and identity to the set-identity route. syncToMemory applies the returned coach
/// array to the club and raises "updateCoachInfo" for listeners.
/// </summary>
public class PRIVORASetCoachIdentityWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public int coachId = -99;
	[PRIVORAAsyncRequest]
	public int identity = -99;
	[PRIVORAAsyncResponse]
	public PRIVORACoach[] coachs;

	public PRIVORASetCoachIdentityWrapper()
	{
		route = "game.coachHandler.setCoachIdentity";
	}

    public override void syncToMemory()
    {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.UpdateCoachIdentity(coachs);
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("updateCoachInfo");
    }
}
