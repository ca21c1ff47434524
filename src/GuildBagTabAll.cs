/*
 * Guild bag tab listing each item with a positive number, highest qualityId first, ties ordered by
 * ascending id.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GuildBagTabAll : CCTabButton, IGuildItemBagData
{
    public Item[] getBagItems()
    {
        return GM.current.playerClub.societyitems
            .Where(a => a.number > 0)
            .OrderByDescending(a => a.qualityId)
            .ThenBy(a => a.id)
            .ToArray();
    }

    public int showSelect()
    {
        return 0;
    }
}
