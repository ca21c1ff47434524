/// <summary>
/// Sends a red-pack id on the openRedPack route and holds the returned pack, its open records and a
/// pack state; syncToMemory adds nothing to the base.
/// </summary>
public class PRIVORAOpenRedPackWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse]
    public PRIVORARedPackOpenRecord[] redPackOpenRecords;

    [PRIVORAAsyncResponse]
    public PRIVORARedPack redPack;

    [PRIVORAAsyncRequest]
    public int redPackId = -99;

    [PRIVORAAsyncResponse]
    public int redPackState = -99;

    public PRIVORAOpenRedPackWrapper() {
        route = "game.redPackHandler.openRedPack";
    }

    public override void syncToMemory() {
        base.syncToMemory();
    }
}
