/// <summary>
/// A tip to show on a lineup card: which card and what kind of tip.
/// </summary>
public class PRIVORAGuideTipObject
{
    public PRIVORACardItem cardItem;
    public PRIVORAGuideTipType tipType;
}
