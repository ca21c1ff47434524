
/// <summary>
/// Looks up a club id by club name on the server. The result stays in clubId for the caller to
/// read, because syncToMemory only runs the base sync.
/// </summary>
public class PRIVORASearchClubIdByClubNameWrapper : PRIVORASyncToMemoryObject
{
	[PRIVORAAsyncRequest]
	public string clubName;

	[PRIVORAAsyncResponse]
	public int clubId;

    public PRIVORASearchClubIdByClubNameWrapper()
    {
        this.route = "game.mailHandler.searchClubIdByClubName";
    }

	public override void syncToMemory ()
	{
		base.syncToMemory ();
	}
}
