/// <summary>
/// Sends one red-pack id on the getRecordsByRedPackId route and holds the open records returned;
/// PRIVORARedPacketRecordItem passes them to the detail board.
/// </summary>
public class PRIVORAGetRecordsByRedPackIdWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest]
    public int redPackId = -99;

    [PRIVORAAsyncResponse]
    public PRIVORARedPackOpenRecord[] redPackOpenRecords;

    public PRIVORAGetRecordsByRedPackIdWrapper() {
        route = "game.redPackHandler.getRecordsByRedPackId";
    }

    public override void syncToMemory() {
        base.syncToMemory();
    }
}
