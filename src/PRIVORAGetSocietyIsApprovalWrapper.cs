/// <summary>
/// Asks for society societyId's isApproval setting; the value stays on this object, and the sync
/// step changes no shared club state.
/// </summary>
public class PRIVORAGetSocietyIsApprovalWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public int isApproval;

    [PRIVORAAsyncRequest]
    [PRIVORAAsyncResponse]
    public int societyId = -99;

    public PRIVORAGetSocietyIsApprovalWrapper()
    {
        route = "game.societyHandler.getSocietyIsApproval";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
