/*
 * Builds the list for the scroll bag tab from two sources: design scrolls from the item bag,
 * followed by scroll debris from the debris bag. Each entry is kept only when its count is
 * positive, and each group is ordered by quality descending and then by id, so whole scrolls
 * always come first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DebrisBagTabScroll : CCTabButton, IItemBagData
{

    public Item[] getBagItems()
    {
        Item[] dots = GM.current.playerClub.getSortedItems(BagItemType.DebrisBagItem).
            Where(a => { return (a.type == ClassType.DesignScrollDebris && a.number > 0); }).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();

        Item[] dos = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem).
                Where(a => { return (a.type == ClassType.DesignScroll && a.number > 0); }).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
        List<Item> List = new List<Item>();
        for (int i = 0; i < dos.Length; i++)
        {
            List.Add(dos[i]);
        }
        for (int i = 0; i < dots.Length; i++)
        {
            List.Add(dots[i]);
        }
        return List.ToArray();
    }

    public int showSelect()
    {
        return 1;
    }
}
