/*
 * Builds the consumable tab's list from two sources: consumable items from the item bag and
 * consumable debris from the debris bag. Each source is filtered to a positive count and sorted by
 * descending quality, then ascending id.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ItemBagTabConsumeItem : CCTabButton, IItemBagData
{
    /// <summary>
    /// 获取道具包内容的枚举
    /// </summary>
    /// <returns></returns>
    public Item[] getBagItems()
    {
        Item[] consumeItemDebri = GM.current.playerClub.getSortedItems(BagItemType.DebrisBagItem).Where(a => a.type == ClassType.ConsumeItemDebris && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
        Item[] consumeItem = GM.current.playerClub.getSortedItems(BagItemType.ItemBagItem).Where(a => a.type == ClassType.ConsumeItem && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
        List<Item> itemList = new List<Item>();
        // Whole items are appended before any debris, so the two sorted groups stay apart instead
        // of being merged into one ordering.
        for (int i = 0; i < consumeItem.Length; i++)
        {
            itemList.Add(consumeItem[i]);
        }
        for (int j = 0; j < consumeItemDebri.Length; j++)
        {
            itemList.Add(consumeItemDebri[j]);
        }
        return itemList.ToArray();
    }

    public int showSelect()
    {
        return 2;
    }
}
