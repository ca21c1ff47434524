/// <summary>
/// Holds the fields for the game.redPackHandler.createRedPack route, which the constructor sets.
/// Seven members carry the request attribute and redPackId carries the response attribute. Every
/// int starts at -99, and syncToMemory only calls the base.
/// </summary>
public class PRIVORACreateRedPackWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest]
    public int[] clubIdArr;

    [PRIVORAAsyncRequest]
    public string content;

    [PRIVORAAsyncRequest]
    public int clubId = -99;

    [PRIVORAAsyncRequest]
    public int societyId = -99;

    [PRIVORAAsyncRequest]
    public int societyMoney = -99;

    [PRIVORAAsyncRequest]
    public int packetNumber = -99;

    [PRIVORAAsyncRequest]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public int redPackId = -99;
    public PRIVORACreateRedPackWrapper() {
        route = "game.redPackHandler.createRedPack";
    }

    public override void syncToMemory() {
        base.syncToMemory();
    }
}
