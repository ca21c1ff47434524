/*
 * Supplies the All tab: every club item with a positive count, sorted by quality from high to low
 * and then by id, followed by free armors with a positive count sorted the same way; showSelect
 * returns 0.
 */
using UniLinq;
#region 游戏系统代码类
public class DebrisBagTabAll : CCTabButton,IItemBagData
{
    public Item[] getBagItems()
    {
        var result = GM.current.playerClub.items.Where(a=>a.number > 0).OrderByDescending(a=>a.qualityId).ThenBy(a=>a.id).ToList();

        if(GM.current.playerClub.freeArmors != null)
        {
            var freeArmors =  GM.current.playerClub.freeArmors.Where(a=>a.number > 0).OrderByDescending(a=>a.qualityId).ThenBy(a=>a.id).ToList();

            // Free armors are appended after the full item list, so even a high-quality free armor
            // appears below every regular item.
            if(freeArmors != null && freeArmors.Count > 0)
            {
                int freeIndex = 0;
                var freeCount = freeArmors.Count;
                while(freeIndex < freeCount)
                {
                    result.Add(freeArmors[freeIndex]);
                    freeIndex ++;
                }
            }
        }

        return result.ToArray();
    }

    public int showSelect()
    {
        return 0;
    }


}
#endregion
