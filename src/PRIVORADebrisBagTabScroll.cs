using UniLinq;

/// <summary>
/// The Scroll tab (tab 1) lists design scrolls first, then scroll fragments, each ordered by quality from high to
/// low and then by id, with empty stacks left out.
/// </summary>
public class PRIVORADebrisBagTabScroll : PRIVORATabButton, DFCIItemBagData
{
    public PRIVORAItem[] getBagItems()
    {
        PRIVORAItem[] scrolls = DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORAItemBagItem).Where(a => a.type == PRIVORAClassType.PRIVORADesignScroll && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
        PRIVORAItem[] debris = DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORADebrisBagItem).Where(a => a.type == PRIVORAClassType.PRIVORADesignScrollDebris && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
        return scrolls.Concat(debris).ToArray();
    }

    public int showSelect()
    {
        return 1;
    }
}
