/// <summary>
/// Totals shown at the top of PRIVORARedPacketRecordBoard: diamonds, pack count and best count.
/// </summary>
public class PRIVORARedPackExtra : PRIVORAAsyncNetEntity {

    [PRIVORAAsyncResponse]
    public int totalDiamond;

    [PRIVORAAsyncResponse]
    public int redPackCount;

    [PRIVORAAsyncResponse]
    public int bestCount;
}
