/// <summary>
/// Fetches the society's pending applications and, when a society object is returned, replaces only
/// the in-memory applyInfos with its list.
/// </summary>
public class PRIVORAGetApplyInfoList : PRIVORASyncToMemoryObject
{

    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    public PRIVORAGetApplyInfoList()
	{
		route = "game.societyHandler.getApplyInfoList";
	}

	public override void syncToMemory()
	{
        base.syncToMemory();
        if (society != null)
        {
            DFCGM.current.PRIVORAPlayerClub.society.applyInfos = society.applyInfos;
        }
    }
}
