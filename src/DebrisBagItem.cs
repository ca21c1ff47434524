/*
 * Bag cell for fragments and other bag items. loadData adds a row of quality stars and hides the
 * count for free armor, and RefreshLockState shows the lock icon from item_.isLock. OnItemClick
 * and showFrist both push item_ into the ItemBagItemDetail panel under boardParent. That panel is
 * reused when present and shown otherwise; for card soul stones and fetter level-up fragments the
 * cell also hands itself to the panel as selectItem.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

#region 游戏系统代码类

public class DebrisBagItem : BagItem
{
    //tips:2018/05/24 【任务需求】萌新装备副本内，增加萌新装备ICON星级可选显示的功能
    [SerializeField]
    protected GameObject lock_;
    [SerializeField]
    protected Image[] qualitys_;   //武器品质

    public override void loadData(Item item)
    {
        base.loadData(item);

        //tips:2018/05/24 【任务需求】萌新装备副本内，增加萌新装备ICON星级可选显示的功能
        if (item_.type == ClassType.FreeArmor)
        {
            count_.gameObject.SetActive(false);
            var freeArmor = (FreeArmor)item;

            // Activates only the first quality images: quality 3 with five images shows three
            // stars and hides two.
            for (int i = 0; i < qualitys_.Length; i++)
            {
                qualitys_[i].gameObject.SetActive(i < freeArmor.extra.quality);
            }
        }
    }

    public void RefreshLockState()
    {
        // The lock icon shows only when isLock is exactly 1.
        lock_.SetActive(item_.isLock == 1);
    }

    protected override IEnumerator OnItemClick()
    {
        if (item_ == null)
        {
            yield break;
        }

        // These two types are the only ones that register this cell as selectItem on the detail
        // panel.
        if ((item_.type == ClassType.CardSoulStone) || (item_.type == ClassType.FetterLevelUpDebris))
        {
            var itemBagItemDetail = boardParent.GetComponentInChildren<ItemBagItemDetail>();

            if (item_.type == ClassType.FetterLevelUpDebris)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item_.qualityId);
                // The fetter icon is hidden when item_.id equals 99999.
                fetterImage_.gameObject.SetActive(item_.id != 99999);
            }

            // A detail panel already under boardParent is reloaded in place rather than a second
            // one being shown.
            if (itemBagItemDetail != null)
            {
                itemBagItemDetail.loadData(item_);

                itemBagItemDetail.selectItem = this;
            }
            else
            {
                // A newly shown panel gets boardParent and selectItem before loadData runs.
                itemBagItemDetail = CMM.current.ui.show<ItemBagItemDetail>();
                itemBagItemDetail.boardParent = boardParent;

                itemBagItemDetail.selectItem = this;

                itemBagItemDetail.loadData(item_);
            }
        }
        else if (item_.type == ClassType.Armor || item_.type == ClassType.ConsumeItem || item_.type == ClassType.DesignScroll)
        {
            // This branch and the final else do the same thing, so every other type opens the
            // panel the same way.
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
        else
        {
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
        //等待一帧
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Same selection logic as OnItemClick but run at once, without a coroutine; a null item_
    /// leaves the detail panel untouched.
    /// </summary>
    public override void showFrist()
    {
        if (item_ == null)
            return;

        if (item_.type == ClassType.CardSoulStone || item_.type == ClassType.FetterLevelUpDebris)
        {
            var itemBagItemDetail = boardParent.GetComponentInChildren<ItemBagItemDetail>();

            if (item_.type == ClassType.FetterLevelUpDebris)
            {
                fetterImage_.sprite = CMM.current.ui.createSprite<FetterLevelUpDebris>(item_.qualityId);
                fetterImage_.gameObject.SetActive(item_.id != 99999);
            }

            if (itemBagItemDetail != null)
            {
                itemBagItemDetail.loadData(item_);

                itemBagItemDetail.selectItem = this;
            }
            else
            {
                itemBagItemDetail = CMM.current.ui.show<ItemBagItemDetail>();
                itemBagItemDetail.boardParent = boardParent;

                itemBagItemDetail.selectItem = this;

                itemBagItemDetail.loadData(item_);
            }
        }
        else if (item_.type == ClassType.Armor || item_.type == ClassType.ConsumeItem)
        {
            // DesignScroll is not named here as it is in OnItemClick, but it reaches the identical
            // else branch.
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
        else
        {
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
}
#endregion
