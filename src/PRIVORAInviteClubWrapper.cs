/// <summary>
/// Sends clubIds to invite into society societyId; the local sync runs only the base step and
/// changes no club state.
/// </summary>
public class PRIVORAInviteClubWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int[] clubIds;

    [PRIVORAAsyncRequest]
    public int societyId = -99;

    public PRIVORAInviteClubWrapper()
    {
        route = "game.societyInviteHandler.inviteClub";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
    }

}
