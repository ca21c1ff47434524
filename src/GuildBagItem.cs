/*
 * A bag entry for a guild item: loadData fills the quality frame, icon, count and name from an
 * Item. Both a click and showFrist push that item into the ItemBagItemDetail panel found under
 * boardParent, or create one if none exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class GuildBagItem : BagItem
{
    public override void loadData(Item item)
    {
        this.item_ = item;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);
        count_.text = item_.number.ToString();
        nameText_.text = item.name;
    }

    protected override IEnumerator OnItemClick()
    {
        if (item_ == null)
        {
            yield break;
        }

        // Reuses a detail panel already under the board; otherwise it shows a new one and sets its
        // boardParent to the same board.
        var itemTrans = boardParent.GetComponentInChildren<ItemBagItemDetail>();
        if (itemTrans != null)
        {
            itemTrans.loadData(item_);
        }
        else
        {
            itemTrans = CMM.current.ui.show<ItemBagItemDetail>();
            itemTrans.boardParent = boardParent;
            itemTrans.loadData(item_);
        }

        yield return new WaitForEndOfFrame();
        yield break;
    }

    /// <summary>
    /// Same lookup as a click, but without the frame wait, so it runs at once while the list is
    /// being built.
    /// </summary>
    public override void showFrist()
    {
        if (item_ == null)
        {
            return;
        }

        var itemTrans = boardParent.GetComponentInChildren<ItemBagItemDetail>();
        if (itemTrans != null)
        {
            itemTrans.loadData(item_);
        }
        else
        {
            itemTrans = CMM.current.ui.show<ItemBagItemDetail>();
            itemTrans.boardParent = boardParent;
            itemTrans.loadData(item_);
        }
    }
}
