/*
 * Supplies the all-items tab. It returns club items with a positive count, sorted by descending
 * quality and then by id, followed by free armors with a positive count sorted the same way. As a
 * result, free armors always come after the regular items.
 */
using UniLinq;

public class PRIVORADebrisBagTabAll : PRIVORATabButton, DFCIItemBagData {
    public PRIVORAItem[] getBagItems() {
        var items = DFCGM.current.PRIVORAPlayerClub.items
                         .Where(a => a.number > 0)
                         .OrderByDescending(a => a.qualityId).ThenBy(a => a.id)
                         .ToList();
        // When freeArmors is null, only the regular items are returned.
        if (DFCGM.current.PRIVORAPlayerClub.freeArmors != null) {
            var freeArmors = DFCGM.current.PRIVORAPlayerClub.freeArmors
                                  .Where(a => a.number > 0)
                                  .OrderByDescending(a => a.qualityId).ThenBy(a => a.id)
                                  .ToList();
            if (freeArmors != null && freeArmors.Count > 0) {
                for (int i = 0, cnt = freeArmors.Count; i < cnt; i++) {
                    items.Add(freeArmors[i]);
                }
            }
        }
        return items.ToArray ();
    }
    public int showSelect() {
        return 0;
    }
}
