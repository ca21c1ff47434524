/*
 * Returns fetter level-up debris from the debris bag with a positive count, sorted by descending
 * quality and then ascending id.
 */
using System.Linq;
public class ItemBagTabFetterLevelUpDebris : CCTabButton, IItemBagData
{
    public Item[] getBagItems()
    {
        return GM.current.playerClub.getSortedItems(BagItemType.DebrisBagItem).Where(a => a.type == ClassType.FetterLevelUpDebris && a.number > 0).OrderByDescending(a => a.qualityId).ThenBy(a => a.id).ToArray();
    }

    public int showSelect()
    {
        return 5;
    }
}
