/// <summary>
/// Sends a red-pack id on the getRedPackDetailById route and holds the returned pack with its open
/// records; syncToMemory stores nothing beyond the base.
/// </summary>
public class PRIVORAGetRedPackDeatilByIdWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse]
    public PRIVORARedPackOpenRecord[] redPackOpenRecords;

    [PRIVORAAsyncResponse]
    public PRIVORARedPack redPack;

    [PRIVORAAsyncRequest]
    public int redPackId = -99;

    public PRIVORAGetRedPackDeatilByIdWrapper() {
        route = "game.redPackHandler.getRedPackDetailById";
    }

    public override void syncToMemory() {
        base.syncToMemory();
    }
}
