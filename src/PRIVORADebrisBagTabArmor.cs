/*
 * Supplies the armor tab. It takes the club's item-bag items, keeps core game armor with a
 * positive count and sorts it by descending quality and then by id.
 */
using UniLinq;

public class PRIVORADebrisBagTabArmor : PRIVORATabButton, DFCIItemBagData
{
    public PRIVORAItem[] getBagItems ()
    {
        PRIVORAItem[] clubItems = DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORAItemBagItem).Where (a => a.type == PRIVORAClassType.PRIVORACoreGameArmor && a.number > 0).OrderByDescending (a => a.qualityId).ThenBy (a => a.id).ToArray ();

        // Copying into the list keeps the sorted order unchanged.
        System.Collections.Generic.List<PRIVORAItem> clubItemas = new System.Collections.Generic.List<PRIVORAItem>();

        for (int i = 0; i < clubItems.Length; i++) {
			clubItemas.Add(clubItems[i]);
		}
		
		return clubItemas.ToArray ();
    }
    public int showSelect()
    {
       return 3;
    }
}
