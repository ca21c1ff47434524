/*
 * Swaps a borrowed coach for another under a societyLeaseId and mirrors the swap on the player
 * club.
 */
using UnityEngine;
using IFix;

public class PRIVORAReplaceRentCoachWrapper : PRIVORASyncToMemoryObject
{
    // request:
    [PRIVORAAsyncRequest]
    public int societyLeaseId;
    [PRIVORAAsyncRequest]
    public int borrowdCoachId;

    // response:
    [PRIVORAAsyncResponse]
    public PRIVORACoach coachInfo;

    public PRIVORAReplaceRentCoachWrapper()
    {
        route = "game.societyLeaseHandler.replaceRentCoach";
    }

    /// <summary>
    /// Removes borrowdCoachId before adding coachInfo, then calls SetRentCoachCommunity and raises
    /// refreshCoach. The removal uses the request id, not anything from the response.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.DelectCoach(borrowdCoachId);
        DFCGM.current.PRIVORAPlayerClub.AddCoach(coachInfo);
        DFCGM.current.PRIVORAPlayerClub.SetRentCoachCommunity(coachInfo);
        DFCGM.current.PRIVORAPlayerClub.refreshCoach = true;
    }
}
