using System.Linq;
using UnityEngine;

public class PRIVORAGetSuggestionIdListWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORASuggestionId[] suggestIdList;

    public PRIVORAGetSuggestionIdListWrapper()
    {
        route = "game.playerHandler.suggestionList";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        // A null array from the server is treated as an empty list.
        DFCGM.current.PRIVORAPlayerClub.suggestIdList = (suggestIdList ?? new PRIVORASuggestionId[0]).ToList();
    }
}
