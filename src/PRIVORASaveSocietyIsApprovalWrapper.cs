/// <summary>
/// Saves the isApproval setting, then writes this object's isApproval value straight into the
/// in-memory society without any sentinel check.
/// </summary>
public class PRIVORASaveSocietyIsApprovalWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    [PRIVORAAsyncRequest]
    public int isApproval;

    public PRIVORASaveSocietyIsApprovalWrapper()
    {
        route = "game.societyHandler.saveSocietyIsApproval";
    }

    public override void syncToMemory()
    {
            base.syncToMemory();
            DFCGM.current.PRIVORAPlayerClub.society.isApproval = isApproval;
    }

}
