/*
 * Sends a societyLeaseId on the borrowCoachByLendInfo route and, after the response, adds the
 * returned coach to the player club.
 */
using UnityEngine;
using IFix;

public class PRIVORABorrowCoachByLendInfoWrapper : PRIVORASyncToMemoryObject
{
    // request:
    [PRIVORAAsyncRequest]
    public int societyLeaseId;

    // response:
    [PRIVORAAsyncResponse]
    public PRIVORACoach coachInfo;

    public PRIVORABorrowCoachByLendInfoWrapper()
    {
        route = "game.societyLeaseHandler.borrowCoachByLendInfo";
    }

    /// <summary>
    /// Runs the base sync first, then adds coachInfo, passes it to SetRentCoachCommunity and
    /// finally raises refreshCoach.
    /// </summary>
    public override void syncToMemory()
    {
        base.syncToMemory();
        DFCGM.current.PRIVORAPlayerClub.AddCoach(coachInfo);
        DFCGM.current.PRIVORAPlayerClub.SetRentCoachCommunity(coachInfo);
        DFCGM.current.PRIVORAPlayerClub.refreshCoach = true;
    }
}
