/*
 * Builds the list for one bag tab. Armor debris and armor material items with a positive count
 * come first, followed by the club's free armors with a positive count. Each group is sorted by
 * quality descending and then by id, so all items precede all armors.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DebrisBagTabFreeArmor : CCTabButton, IItemBagData
{

    public Item[] getBagItems()
    {
        List<Item> List = GM.current.playerClub.items.Where(a => a.number > 0 && (a.type == ClassType.FreeArmorDebris || a.type == ClassType.FreeArmorMaterial))
            .OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToList();

        if (GM.current.playerClub.freeArmors != null)
        {
            List<FreeArmor> list = GM.current.playerClub.freeArmors.Where(a => a.number > 0)
                .OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToList();
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    List.Add(list[i]);
                }
            }
        }
        return List.ToArray();
    }

    public int showSelect()
    {
        return 6;
    }

}
