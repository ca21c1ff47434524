/*
 * Lists consume-item fragments with a positive count in the order getSortedItems returns;
 * showSelect returns -99.
 */
using UniLinq;

#region 游戏系统代码类

public class DebrisBagTabConsumeItem : CCTabButton, IItemBagData
{
    public Item[] getBagItems()
    {
        return GM.current.playerClub.getSortedItems(BagItemType.DebrisBagItem).Where(a => a.type == ClassType.ConsumeItemDebris && a.number > 0).ToArray();
    }

    public int showSelect()
    {
        return -99;
    }

}
#endregion
