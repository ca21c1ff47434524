/// <summary>
/// One reward to choose from after a round: what it is (itemType, itemId), how many, and its
/// index in the server's list.
/// </summary>
public class PRIVORARewardInfo : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int index;
    [PRIVORAAsyncResponse]
    public PRIVORAClassType itemType;
    [PRIVORAAsyncResponse]
    public int itemId;
    [PRIVORAAsyncResponse]
    public int itemNumber;
}
