/*
 * Shows the guild item bag as a list of entries. The list is rebuilt when the club raises its
 * change event, when the board is enabled, or when a tab that implements IGuildItemBagData is
 * clicked. reload picks the highlighted selector and the item source, then hands the items to a
 * coroutine that clears the container and adds one DebrisBagItem per frame. The clicked tab, kept
 * in data_, supplies both the selector index and the items until another such tab is clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;
using SimpleJson;
using DarkTonic.MasterAudio;

public class GuildBagBoard : CCTabs
{
    [SerializeField]
    protected RectTransform contentTrans_ = null;
    [SerializeField]
    protected GameObject[] btnSelects_ = null;
    private GameObject lastBtnSelect_ = null;

    private IGuildItemBagData data_ = null;
    /// <summary>
    /// Kept so that a new reload can stop a run that is still going; otherwise two runs would add
    /// entries to the same container.
    /// </summary>
    private IEnumerator reloadItemsIEnumerator_ = null;

    void Start()
    {
        GM.current.playerClub.addEventListener(onDataChanged);
    }

    void OnEnable()
    {
        reload();
    }


    void OnDestroy()
    {
        // Skipped when GM is not alive or the club is null, so teardown does not touch them.
        if (GM.IsAlive && GM.current.playerClub != null)
        {
            GM.current.playerClub.removeEventListener(onDataChanged);
        }
    }

    private void onDataChanged()
    {
        reload();
    }

    public void reload()
    {
        // With no tab chosen, index 0 is highlighted; showSelect must return a valid index into
        // btnSelects_.
        var lastBtnSelectIndex = data_ == null ? 0 : data_.showSelect();
        if (lastBtnSelect_ != null)
        {
            lastBtnSelect_.SetActive(false);
        }

        lastBtnSelect_ = btnSelects_[lastBtnSelectIndex];
        lastBtnSelect_.SetActive(true);

        if (GM.current.playerClub.societyitems != null)
        {
            // Keeps items whose number is above zero, sorted by qualityId descending and then id
            // ascending; e.g. (quality 3, id 9), (3, 2), (1, 5) become (3, 2), (3, 9), (1, 5).
            // This list is used only before any tab is chosen.
            var itemsAll = GM.current.playerClub.societyitems.Where(a =>
            {
                return a.number > 0;
            }).OrderByDescending(a => a.qualityId)
            .ThenBy(a => a.id).ToArray();

            var items = data_ == null ? itemsAll : data_.getBagItems();

            // Only this object's own active flag is checked; while it is off the rebuild is
            // skipped, and OnEnable calls reload again.
            if (gameObject.activeSelf)
            {
                if (reloadItemsIEnumerator_ != null)
                {
                    StopCoroutine(reloadItemsIEnumerator_);
                }

                reloadItemsIEnumerator_ = reload(items);
                StartCoroutine(reloadItemsIEnumerator_);
            }
        }
    }

    protected IEnumerator reload(Item[] items)
    {
        if (items == null)
        {
            yield break;
        }
        UIExtend.CCRemoveAllChildren(contentTrans_);

        yield return new WaitForEndOfFrame();

        // With no items, any item or debris detail panel under this board is destroyed so it does
        // not keep showing an old item.
        if (items.Length == 0)
        {
            var itemDetail = GetComponentInChildren<ItemBagItemDetail>();
            var debrisDetail = GetComponentInChildren<DebrisBagItemDetail>();
            if (debrisDetail != null)
            {
                Destroy(debrisDetail.gameObject);
            }
            if (itemDetail != null)
            {
                Destroy(itemDetail.gameObject);
            }
        }

        for (var i = 0; i < items.Length; i++)
        {
            var item = items[i];
            var itemObj = CMM.current.ui.show<DebrisBagItem>(contentTrans_);

            itemObj.loadData(item);
            itemObj.boardParent = transform;

            // Only the first entry gets showFrist.
            if (i == 0)
            {
                itemObj.showFrist();
            }

            // One entry per frame; if the run is stopped partway, the partial list is cleared by
            // the next run.
            yield return new WaitForEndOfFrame();
        }
    }

    protected override void OnTabClick(CCTabButton tabBtn)
    {
        // Tabs that do not implement the interface leave data_ and the list unchanged.
        if (tabBtn is IGuildItemBagData)
        {
            data_ = (IGuildItemBagData)tabBtn;
            reload();
        }
    }
}
