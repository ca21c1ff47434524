/// <summary>
/// Carries clubId and societyId to the agreeInvite route, then stores societyId on the shared
/// player club whenever its value is not -99.
/// </summary>
public class PRIVORAAgreeInviteWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int clubId;

    [PRIVORAAsyncRequest]
    public int societyId;

    public PRIVORAAgreeInviteWrapper()
    {
        route = "game.societyInviteHandler.agreeInvite";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        if (societyId != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.societyId = societyId;
        }
    }
}
