/*
 * Requests the qualifying ranking and, after the base sync, copies the list and the own-club entry
 * into the shared player club, where the qualifying board reads them back.
 */
using UnityEngine;

public class PRIVORAGetQualifyRankListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyingClub[] rankList;

    [PRIVORAAsyncResponse]
    public PRIVORAQualifyingClub clubRankInfo;

    public PRIVORAGetQualifyRankListWrapper()
    {
        route = "game.rankHandler.getQualifyRankList";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();

        // The null checks keep previously stored values whenever a field is absent.
        if (rankList != null)
        {
            DFCGM.current.PRIVORAPlayerClub.rankInfoList = rankList;
        }

        if (clubRankInfo != null)
        {
            DFCGM.current.PRIVORAPlayerClub.selfRankInfo = clubRankInfo;
        }
    }

}
