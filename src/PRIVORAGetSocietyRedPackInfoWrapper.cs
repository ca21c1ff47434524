/// <summary>
/// Holds the getSocietyRedPackInfo response: the society, diamond, ratio, count and text-length
/// values, a default text and two send counts. Nothing is stored beyond the base sync.
/// </summary>
public class PRIVORAGetSocietyRedPackInfoWrapper : PRIVORASyncToMemoryObject {

    [PRIVORAAsyncResponse]
    public PRIVORASociety society;

    [PRIVORAAsyncResponse]
    public int maxWeekDiamond;

    [PRIVORAAsyncResponse]
    public int ratio = -99;

    [PRIVORAAsyncResponse]
    public int minNumber = -99;

    [PRIVORAAsyncResponse]
    public string defaultContent = string.Empty;

    [PRIVORAAsyncResponse]
    public int textMaxLength = -99;

    [PRIVORAAsyncResponse]
    public int sendNum = -99;

    [PRIVORAAsyncResponse]
    public int totalSendNum = -99;

    /// <summary>
    /// maxDiamond starts at 300 and maxWeekDiamond at 0, unlike the -99 of the other ints, so these
    /// two hold those values until a response fills them.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int maxDiamond = 300;

    public PRIVORAGetSocietyRedPackInfoWrapper() {
        route = "game.redPackHandler.getSocietyRedPackInfo";
    }

    public override void syncToMemory() {
        base.syncToMemory();
    }
}
