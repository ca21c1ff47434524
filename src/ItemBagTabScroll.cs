/*
 * Returns design scrolls from the item bag with a positive count, in the order getSortedItems
 * gives, without re-sorting.
 */
using System.Linq;
using UnityEngine;
public class ItemBagTabScroll : CCTabButton, IItemBagData
{
    public Item[] getBagItems()
    {
        return GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem).Where(a => a.type == ClassType.DesignScroll && a.number > 0).ToArray();
    }

    public int showSelect()
    {
        return 1;
    }
}
