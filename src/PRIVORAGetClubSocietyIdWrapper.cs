/// <summary>
/// Queries getClubSocietyId and stores the returned id on the shared player club, skipping the
/// write while societyId still holds its -99 starting value.
/// </summary>
public class PRIVORAGetClubSocietyIdWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int societyId = -99;

    public PRIVORAGetClubSocietyIdWrapper()
	{
		route = "game.societyHandler.getClubSocietyId";
	}

	public override void syncToMemory()
	{
		base.syncToMemory();
        if (societyId!=-99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyId = societyId;
        }
    }
}
