using UniLinq;

/// <summary>
/// The soul stone tab (tab 4) lists card soul stones with a positive count, highest quality first, then by id.
/// </summary>
public class PRIVORAItemBagTabSoulStone : PRIVORATabButton, DFCIItemBagData
{
    public PRIVORAItem[] getBagItems()
    {
        return DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORADebrisBagItem).Where(a => a.type == PRIVORAClassType.PRIVORACardSoulStone && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
    }

    public int showSelect()
    {
        return 4;
    }
}
