/// <summary>
/// Starts the challenge of the current match type.
/// </summary>
public class PRIVORAStartChallengeWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncRequest]
    public PRIVORAGameMatchType matchType;

    public PRIVORAStartChallengeWrapper()
    {
        route = "game.matchHandler.challengeMatch";
    }
}
