/// <summary>
/// Ranked match result of the guide match.
/// </summary>
public class PRIVORAQualifyGuideResulthWrapper : PRIVORAQualifyResulthWrapper
{
    public PRIVORAQualifyGuideResulthWrapper()
    {
        route = "game.matchHandler.guideOverMatch";
    }
}
