/*
 * Fetches the messages of one suggestion conversation by its id. Club memory changes only when
 * isCurrent is set.
 */
using System.Linq;
using UnityEngine;

public class PRIVORAGetSuggestionInfoWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public int suggestionId;
    [PRIVORAAsyncResponse]
    public PRIVORASuggestionInfo[] suggestionInfo;
    public bool isCurrent;

    public PRIVORAGetSuggestionInfoWrapper()
    {
        route = "game.playerHandler.suggestionInfo";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // isCurrent is a local flag, not sent to the server. When false, the caller reads
        // suggestionInfo directly, as the history view does.
        if (isCurrent)
        {
            DFCGM.current.PRIVORAPlayerClub.suggestionInfos = suggestionInfo.ToList();
        }
    }
}
