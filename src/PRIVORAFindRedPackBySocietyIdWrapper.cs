/// <summary>
/// Holds a club id and a society id for the findRedPackBySocietyId route, plus the red packs that
/// come back.
/// </summary>
public class PRIVORAFindRedPackBySocietyIdWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse]
    public PRIVORARedPack[] redPacks;

    [PRIVORAAsyncRequest]
    public int clubId = -99;

    [PRIVORAAsyncRequest]
    public int societyId = -99;

    public PRIVORAFindRedPackBySocietyIdWrapper() {
        route = "game.redPackHandler.findRedPackBySocietyId";
    }

    public override void syncToMemory() {
        base.syncToMemory();
        // Stores the returned array on the shared player club, replacing whatever list it held
        // before.
        DFCGM.current.PRIVORAPlayerClub.redPacks = redPacks;
    }
}
