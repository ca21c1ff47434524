/// <summary>
/// Sends qqGroup for societyId, then copies that same request value into the in-memory society's
/// qqGroup with no check.
/// </summary>
public class PRIVORAUpdateQQGroupWrapper : PRIVORASyncToMemoryObject
{

    [PRIVORAAsyncRequest]
    public int societyId = -99;

    [PRIVORAAsyncRequest]
    public string qqGroup = string.Empty;

    public PRIVORAUpdateQQGroupWrapper()
	{
        route = "game.societyHandler.updateQQGroup";
    }

    public override void syncToMemory()
	{
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.society.qqGroup = qqGroup;
    }
}
