/*
 * Shows one entry in the debris bag grid and opens its detail view. loadData stores the item and
 * sets the quality frame, icon, debris overlay, count, red point and free-armor quality stars from
 * it. A click plays a sound, clears the item's red point and tells the enclosing
 * PRIVORADebrisBagBoard which entry was chosen. It then reuses or creates a
 * PRIVORAItemBagItemDetail under that board to show the item. showFrist does the same without the
 * sound or the board call, and marks the entry selected itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;

public class PRIVORADebrisBagItem : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Image qualityAvatar_ = null;
    [SerializeField]
    protected Image itemAvatar_ = null;
    [SerializeField]
    protected Image debirsAvatar_ = null;
    [SerializeField]
    protected Image redPoint_ = null;
    [SerializeField]
    protected Text count_ = null;
    [SerializeField]
    protected Button ItemButton_ = null;
    [SerializeField]
    protected Text nameText_ = null;
    [SerializeField]
    protected Image propCardImage_ = null;
    /// <summary>
    /// Transform of the enclosing PRIVORADebrisBagBoard, refreshed on each click and each showFrist
    /// call. Detail panels are looked up and created under it.
    /// </summary>
    public Transform boardParent;
    [SerializeField]
    protected GameObject lock_ = null;
    [SerializeField]
    protected Image[] qualitys_ = null;
    [SerializeField]
    protected GameObject select_ = null;

    /// <summary>
    /// Item shown by this entry. It is null until loadData runs, and the click and showFrist paths
    /// check for that.
    /// </summary>
    public PRIVORAItem item_;

    void Awake()
    {   
        ItemButton_.onClick.AddListener (click);
    }


    /// <summary>
    /// 点击事件
    /// </summary>
    protected void click()
    {
        CMM.current.playSoundEffect ("Audio/hitButton");
        StartCoroutine (OnItemClick ());
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="item"></param>
    public void loadData (PRIVORAItem item)
    {
        item_ = item;
        // Hidden on every load so that it stays off unless the core game prop branch below turns
        // it on.
        propCardImage_.gameObject.SetActive(false);
        qualityAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.NewItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite (item.type, item.resId);
        debirsAvatar_.sprite = CMM.current.ui.createSprite (PRIVORAClassType.DebrisColor, item.qualityId);
        count_.text = item_.number.ToString ();

        // The red point shows whether the club still marks this item as new. hideRedPoint clears
        // both the image and that mark.
        redPoint_.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.GetItemRedPointState(PRIVORARedPointType.NEW_CLUB_ITEM, item));

        // Debris-like types get the debris overlay, except a soul stone with id 99999. All other
        // types hide it.
        switch (item_.type) {
            case PRIVORAClassType.PRIVORAArmorDebris:
            case PRIVORAClassType.PRIVORACardSoulStone:
            case PRIVORAClassType.PRIVORAConsumeItemDebris:
            case PRIVORAClassType.PRIVORADesignScrollDebris: 
            case PRIVORAClassType.PRIVORAFreeArmorDebris:
                debirsAvatar_.gameObject.SetActive (true);
                if(item_.type == PRIVORAClassType.PRIVORACardSoulStone && item.id == 99999) {
                    debirsAvatar_.gameObject.SetActive (false);
                }
                break;
            default:
                debirsAvatar_.gameObject.SetActive (false);
                break;
        }
        switch (item_.type) {
            case PRIVORAClassType.PRIVORACoreGameProp: {
                    PRIVORACoreGameProp propItem = (PRIVORACoreGameProp)item;
                    // For goodsType 10 the icon is replaced by the art of the card in
                    // transferCard, and the prop card marker is shown.
                    if (propItem.goodsType == 10) {
                        PRIVORACard transferCard = PRIVORAEntityFactory.create<PRIVORACard>(propItem.transferCard);
                        itemAvatar_.sprite = CMM.current.ui.createSprite(PRIVORAClassType.Card, transferCard.resId);
                        propCardImage_.gameObject.SetActive(true);
                    }
                }
                break;
        }
        nameText_.text = item.name;
        // Free armor hides the count and lights the first extra.quality star images, so quality 3
        // with five images shows three. Other types hide every star.
        if (item_.type == PRIVORAClassType.PRIVORAFreeArmor) {
            count_.gameObject.SetActive(false);
            PRIVORAFreeArmor  tempFreeArmor = (PRIVORAFreeArmor)item;
            for(int i = 0; i < qualitys_.Length; i++) {
                qualitys_[i].gameObject.SetActive(i < tempFreeArmor.extra.quality);
            }
        } else {
            count_.gameObject.SetActive(true);
            for(int i = 0; i < qualitys_.Length; i++) {
                qualitys_[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 刷新是否锁定图标显示
    /// </summary>
    public void RefreshLockState()
    {
        // isLock is stored as an int, and only the value 1 shows the lock icon.
        lock_.SetActive(item_.isLock == 1);
    }

    /// <summary>
    /// 设置红点显示
    /// </summary>
    public void hideRedPoint()
    {
        redPoint_.gameObject.SetActive(false);
        DFCGM.current.PRIVORAPlayerClub.RemoveItemRedPoint(PRIVORARedPointType.NEW_CLUB_ITEM, item_);
    }

    /// <summary>
    /// 处理点击事件
    /// </summary>
    /// <returns></returns>
    protected IEnumerator OnItemClick ()
    {
        if (item_ == null) {
            yield break;
        }
        hideRedPoint();
        // Both calls expect a PRIVORADebrisBagBoard ancestor; without one they fail on null.
        boardParent = GetComponentInParent<PRIVORADebrisBagBoard> ().transform; 
        GetComponentInParent<PRIVORADebrisBagBoard>().chooseItem (this);
        // Soul stones and fetter level-up debris also set selectItem on the detail panel to this
        // entry. Fetter debris swaps propCardImage_ to its quality sprite, which is hidden for id
        // 99999.
        if (item_.type == PRIVORAClassType.PRIVORACardSoulStone || item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris) {
            // An existing detail panel under the board is reused and only reloaded, so repeated
            // clicks do not stack panels.
            PRIVORAItemBagItemDetail card = boardParent.GetComponentInChildren<PRIVORAItemBagItemDetail> ();
            if (item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris) {
                propCardImage_.sprite = CMM.current.ui.createSprite<PRIVORAFetterLevelUpDebris>(item_.qualityId);
                propCardImage_.gameObject.SetActive(!(item_.id == 99999));
            }
            if (card != null) {
                    card.loadData (item_);
                    card.selectItem = this;
            } else {
                card = CMM.current.ui.show<PRIVORAItemBagItemDetail> ("Prefabs/UI/Bag/", boardParent);
                // With worldPositionStays false, the panel keeps its local layout values under the
                // board.
                card.transform.SetParent(boardParent, false);
                // The new panel moves showSiblingIndex places back among the board's children. For
                // example, created at index 8 with showSiblingIndex 2, it ends at 6 and draws
                // beneath the siblings after it.
                card.transform.SetSiblingIndex(card.transform.GetSiblingIndex() - PRIVORADebrisBagBoard.showSiblingIndex);
                card.selectItem = this;
                    card.loadData (item_);
            }
        } else if (item_.type == PRIVORAClassType.PRIVORAArmor || item_.type == PRIVORAClassType.PRIVORAConsumeItem || item_.type == PRIVORAClassType.PRIVORADesignScroll) {
            PRIVORAItemBagItemDetail itemDetail = boardParent.GetComponentInChildren<PRIVORAItemBagItemDetail>();
            if (itemDetail != null) {
                    itemDetail.loadData (item_);
            } else {
                itemDetail = CMM.current.ui.show<PRIVORAItemBagItemDetail> ("Prefabs/UI/Bag/", boardParent);
                itemDetail.transform.SetSiblingIndex(itemDetail.transform.GetSiblingIndex() - PRIVORADebrisBagBoard.showSiblingIndex);
                    itemDetail.loadData (item_);
            }
        } else {
            PRIVORAItemBagItemDetail itemDetail = boardParent.GetComponentInChildren<PRIVORAItemBagItemDetail>();
            if (itemDetail != null) {
                    itemDetail.loadData (item_);
            } else {
                itemDetail = CMM.current.ui.show<PRIVORAItemBagItemDetail> ("Prefabs/UI/Bag/", boardParent);
                itemDetail.transform.SetSiblingIndex(itemDetail.transform.GetSiblingIndex() - PRIVORADebrisBagBoard.showSiblingIndex);
                    itemDetail.loadData (item_);
            }
        }
        // After the panel is loaded, the coroutine waits until the end of the frame and then ends.
        yield return new WaitForEndOfFrame ();
    }

    /// <summary>
    /// Toggles the selection marker. showFrist turns it on itself instead of calling chooseItem on
    /// the board.
    /// </summary>
    public void showSelect(bool isShow)
    {
        select_.SetActive(isShow);
    }

    /// <summary>
    /// Opens this entry's details without a click, with no sound and no chooseItem call. Its middle
    /// branch lists plain armor, consume items and the core game types. All three branches reuse or
    /// create the detail panel the same way.
    /// </summary>
    public void showFrist()
    {
        if (item_ == null) {
            return;
        }
        hideRedPoint();
        boardParent = GetComponentInParent<PRIVORADebrisBagBoard> ().transform;
        showSelect(true);
        if (item_.type == PRIVORAClassType.PRIVORACardSoulStone || item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris) {
            PRIVORAItemBagItemDetail card = boardParent.GetComponentInChildren<PRIVORAItemBagItemDetail> ();
            if (item_.type == PRIVORAClassType.PRIVORAFetterLevelUpDebris) {
                propCardImage_.sprite = CMM.current.ui.createSprite<PRIVORAFetterLevelUpDebris>(item_.qualityId);
                propCardImage_.gameObject.SetActive(!(item_.id == 99999));
            }
            if (card != null) {
                card.loadData (item_);
                card.selectItem = this;
            } else {
                card = CMM.current.ui.show<PRIVORAItemBagItemDetail> ("Prefabs/UI/Bag/", boardParent);
                card.transform.SetSiblingIndex(card.transform.GetSiblingIndex() - PRIVORADebrisBagBoard.showSiblingIndex);
                card.selectItem = this;
                card.loadData (item_);
            }
        } else if (item_.type == PRIVORAClassType.PRIVORAArmor || item_.type == PRIVORAClassType.PRIVORAConsumeItem || item_.type == PRIVORAClassType.PRIVORACoreGameArmor || item_.type == PRIVORAClassType.PRIVORACoreGameSkillBook || item_.type == PRIVORAClassType.PRIVORACoreGameProp) {
            PRIVORAItemBagItemDetail itemDetail = boardParent.GetComponentInChildren<PRIVORAItemBagItemDetail>();
            if (itemDetail != null) {
                itemDetail.loadData (item_);
            } else {
                itemDetail = CMM.current.ui.show<PRIVORAItemBagItemDetail> ("Prefabs/UI/Bag/", boardParent);
                itemDetail.transform.SetSiblingIndex(itemDetail.transform.GetSiblingIndex() - PRIVORADebrisBagBoard.showSiblingIndex);
                itemDetail.loadData (item_);
            }
        } else {
            PRIVORAItemBagItemDetail itemDetail = boardParent.GetComponentInChildren<PRIVORAItemBagItemDetail>();
            if (itemDetail != null) {
                itemDetail.loadData (item_);
            } else {
                itemDetail = CMM.current.ui.show<PRIVORAItemBagItemDetail> ("Prefabs/UI/Bag/", boardParent);
                itemDetail.transform.SetSiblingIndex(itemDetail.transform.GetSiblingIndex() - PRIVORADebrisBagBoard.showSiblingIndex);
                itemDetail.loadData (item_);
            }
        }
    }
}
