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
        // A null array from the server would throw here.
        DFCGM.current.PRIVORAPlayerClub.suggestIdList = suggestIdList.ToList();
    }
}
