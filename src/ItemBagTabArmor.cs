/*
 * Supplies the armor tab with item-bag entries of type Armor that have a positive count, keeping
 * the order getSortedItems returns.
 */
using System.Linq;
using UnityEngine;
public class ItemBagTabArmor : CCTabButton, IItemBagData
{
    /// <summary>
    /// 获取道具包内容的枚举
    /// </summary>
    /// <returns></returns>
    public Item[] getBagItems()
    {
        return GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem).Where(a => a.type == ClassType.Armor && a.number > 0).ToArray();
    }

    public int showSelect()
    {
        return 0;
    }

}
