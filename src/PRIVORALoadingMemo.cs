/// <summary>
/// Tip data row with one extra integer type column.
/// </summary>
public class PRIVORALoadingMemo : PRIVORABaseTipData
{
    [PRIVORATableCol]
    public int type;
}
