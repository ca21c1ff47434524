/// <summary>
/// Sends a club id on the getRecordsByClubId route and holds the returned red-pack records and a
/// totals object; PRIVORARedPacketRecordBoard reads both after syncToMemory.
/// </summary>
public class PRIVORAGetRecordsByClubIdWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncRequest]
    public int clubId = -99;

    [PRIVORAAsyncResponse]
    public PRIVORARedPackRecord[] redPackRecords;

    [PRIVORAAsyncResponse]
    public PRIVORARedPackExtra extra;

    public PRIVORAGetRecordsByClubIdWrapper() {
        route = "game.redPackHandler.getRecordsByClubId";
    }

    public override void syncToMemory() {
        base.syncToMemory();
    }
}
