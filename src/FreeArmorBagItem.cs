/*
 * Bag cell for free armor whose loadData and RefreshLockState do nothing. showFrist reloads the
 * ItemBagItemDetail panel under boardParent with item_, or shows a new one and gives it
 * boardParent.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 源装备
/// </summary>
public class FreeArmorBagItem : BagItem
{
    [SerializeField]
    protected Image[] qualitys_;//武器品质

    public override void loadData(Item armor)
    {
    }

    public void RefreshLockState()
    {
    }

    public override void showFrist()
    {
        // With no item_ set, no detail panel is opened.
        if (item_ == null)
            return;

        var itemBagItemDetail = boardParent.GetComponentInChildren<ItemBagItemDetail>();
        if (itemBagItemDetail != null)
        {
            itemBagItemDetail.loadData(item_);
        }
        else
        {
            itemBagItemDetail = CMM.current.ui.show<ItemBagItemDetail>();
            itemBagItemDetail.boardParent = boardParent;
            itemBagItemDetail.loadData(item_);
        }
    }
}
