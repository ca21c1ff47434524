/*
 * Lists every item-bag item with a positive count, sorted by descending quality and then by
 * ascending id.
 */
using System.Linq;

public class ItemBagTabAll : CCTabButton, IItemBagData
{
    public Item[] getBagItems()
    {
        return GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem).Where(a => a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
    }

    public int showSelect()
    {
        return -99;
    }
}
