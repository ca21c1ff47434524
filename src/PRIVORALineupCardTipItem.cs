/*
 * Fills one equipment slot in the card tooltip when the item has both a positive id and a positive
 * cardId. Otherwise it clears the slot through loadNullData, and it toggles the have and not-have
 * objects to match.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALineupCardTipItem : PRIVORALineupItemBase
{
    [SerializeField]
    protected GameObject haveObject_;
    [SerializeField]
    protected GameObject notHaveObject_;


    public override void loadData(PRIVORALineupItem item)
    {
        if (item.id > 0&&item.cardId>0)
        {
            base.loadData(item);
        }
        else
        {
            loadNullData();
        }
        haveObject_.gameObject.SetActive(item.id > 0 && item.cardId > 0);
        notHaveObject_.gameObject.SetActive(item.id <= 0 || !(item.cardId > 0));
    }
}
