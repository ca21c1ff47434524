/// <summary>
/// A card of the match card shop and whether the club has bought it (isBuy 1).
/// </summary>
public class DFCbuyCardInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public PRIVORACard card;
    [PRIVORAAsyncResponse]
    public int isBuy;
}
