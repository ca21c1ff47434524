/// <summary>
/// Sends guideIds on the updateNotForceGuide route and passes any returned guideStates to the
/// player club's syncGuideStates.
/// </summary>
public class PRIVORAGuideNotForceWrapper : PRIVORASyncToMemoryObject
{
    [PRIVORAAsyncResponse]
    public PRIVORAGuideState[] guideStates;
    [PRIVORAAsyncRequest]
    public string guideIds;

    public PRIVORAGuideNotForceWrapper()
    {
        route = "game.playerHandler.updateNotForceGuide";
    }

    public override void syncToMemory()
    {
        // A reply without guide states leaves the club unchanged.
        if (guideStates != null)
        {
            DFCGM.current.PRIVORAPlayerClub.syncGuideStates(guideStates);
        }
    }
}
