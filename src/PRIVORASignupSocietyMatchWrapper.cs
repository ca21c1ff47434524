/*
 * Signs up the given clubIds for a teamId and, on sync, stores the returned reputationPoints on
 * the player club's society.
 */
using UnityEngine;

public class PRIVORASignupSocietyMatchWrapper : PRIVORASyncToMemoryObject
{
    // request:
    [PRIVORAAsyncRequest]
    public int teamId;
    [PRIVORAAsyncRequest]
    public int[] clubIds;
    
    // response:
    [PRIVORAAsyncResponse]
    public int reputationPoints = -99;

    public PRIVORASignupSocietyMatchWrapper()
    {
        route = "game.societyMatchHandler.signupSocietyMatch";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // A value of -99 means no points came back, so the stored value stays. Any other number,
        // including 0, replaces it.
        if (reputationPoints != -99)
        {
            DFCGM.current.PRIVORAPlayerClub.society.reputationPoints = reputationPoints;
        }
    }
}
