/*
 * Sends the player's opinion text, records it locally as a new message, and raises the suggestion
 * reply push event. The returned suggestionId and the club's server time are stamped on that
 * message.
 */
using UnityEngine;

public class PRIVORAOpinionWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public string opinionContent;
    [PRIVORAAsyncResponse]
    public int suggestionId;

    public PRIVORAOpinionWrapper()
    {
        route = "game.playerHandler.opinion";
    }

    public override void syncToMemory()
    {
        base.syncToMemory();
        PRIVORASuggestionInfo suggestionInfo = new PRIVORASuggestionInfo();
        suggestionInfo.replyContent = opinionContent;
        suggestionInfo.suggestionId = suggestionId;
        // replyGm stays empty by default, so PRIVORAOpinionItem renders this entry as the club's
        // own message.
        suggestionInfo.time = DFCGM.current.PRIVORAPlayerClub.serverTime;
        DFCGM.current.PRIVORAPlayerClub.suggestionInfos.Add(suggestionInfo);
        // Raises the same push event name a reply uses, so listeners redraw the conversation with
        // the appended message.
        DFCGM.current.PRIVORAPlayerClub.invokePushEventListeners("notifyClubSuggestionReback");
    }
}
