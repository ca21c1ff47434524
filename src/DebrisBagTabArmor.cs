/*
 * Supplies the Armor tab by listing whole Armor items before ArmorDebris fragments. Each group
 * keeps only a positive count and is sorted by quality descending, then by id; showSelect returns
 * 3.
 */
using System.Collections.Generic;
using UniLinq;

#region 游戏系统代码类

public class DebrisBagTabArmor : CCTabButton, IItemBagData
{
    public Item[] getBagItems()
    {
        var itemDebris = GM.current.playerClub.getSortedItems(BagItemType.DebrisBagItem).Where(a => a.type == ClassType.ArmorDebris && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
        var item = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem).Where(a =>  a.type == ClassType.Armor && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();

        var items = new List<Item>();
        // Finished armor goes in first, so fragments always follow it whatever their quality.
        for(int  i = 0 ; i < item.Length ; i ++)
        {
            items.Add(item[i]);
        }
        for (int i = 0; i < itemDebris.Length; i++)
        {
            items.Add(itemDebris[i]);
        }

        return items.ToArray();
    }

    public int showSelect()
    {
        return 3;
    }

}

#endregion
