/// <summary>
/// Asks for the ranked match result of room roomId; isResulth 1 means the server has settled it.
/// </summary>
public class PRIVORAQualifyManualResulthWrapper : PRIVORAQualifyResulthWrapper
{
    [PRIVORAAsyncRequest]
    public int roomId;
    [PRIVORAAsyncResponse]
    public int isResulth;

    public PRIVORAQualifyManualResulthWrapper()
    {
        route = "game.matchHandler.overMatch";
    }
}
