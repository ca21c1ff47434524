/*
 * Shows one node of a compose tree as its item with an owned/required count, and on click asks the
 * enclosing output board to focus that node.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IFix;
using IFix.Core;

public class PRIVORAItemComposeDisplayItem : PRIVORAItemDisplayItem
{
    [SerializeField]
    protected Text countText_;

    public PRIVORAItemComTree ct_;

    public void loadData(PRIVORAItemComTree ct)
    {
        ct_ = ct;
        var item = ct.getItem();
        loadData(item);
        if (countText_ != null)
        {
            var cnt = ct.getOwnItemNumber();
            // If fewer are owned than required, the owned count turns red, for example 3 of 5
            // gives red "3" then "/5".
            if (cnt >= ct.itemNumber)
            {
                countText_.text = string.Format("{0}/{1}", cnt, ct.itemNumber);
            }
            else
            {
                countText_.text = string.Format("<color=#cc0000>{0}</color>/{1}", cnt, ct.itemNumber);
            }
        }
    }
    protected override void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        transform.PRIVORAFindInParents<PRIVORAItemOutputBoard>().setComQueue(ct_);
    }
}
