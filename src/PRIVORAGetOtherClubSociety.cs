/// <summary>
/// Fetches a society by societyId; the result stays in this object's society field and is not
/// written into shared club state.
/// </summary>
public class PRIVORAGetOtherClubSociety : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyId = -99;

    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORAGetOtherClubSociety()
	{
		route = "game.societyHandler.getSocietyById";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
    }
}
