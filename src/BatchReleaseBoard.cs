/*
 * Shows the cards that can be released, building one row per card in a coroutine and opening a
 * shared detail panel for the first card. loadData stores the list and rebuilds the rows only
 * while the object is active. removeRefresh removes one card from that same list and rebuilds. The
 * release button passes the list to a confirmation board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BatchReleaseBoard : CCMaskBehaviour
{
    [SerializeField] protected RectTransform contentTrans_;
    [SerializeField] protected Button btnBatchRelease_;
    
    IEnumerator reloadItemsIEnumerator_;
    List<Card> unLockCardList;

    void Awake()
    {
        btnBatchRelease_.onClick.AddListener(batchReleaseClick);
    }

    void batchReleaseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // An empty list shows a short message for 1.5 seconds instead of opening the board.
        if (unLockCardList.Count <= 0)
        {
            CMM.current.ui.showSingletonMessage("没有可解约的球员！",1.5f);
            return;
        }

        CMM.current.ui.show<CardBagReleaseInfoBoard>().loadData(unLockCardList);
    }

    public void removeRefresh(Card removeCard)
    {
        // This is the same list reference that loadData received, so the caller's list loses the
        // card too.
        unLockCardList.Remove(removeCard);
        loadData(unLockCardList);
    }

    public void loadData(List<Card> releaseCardList)
    {
        unLockCardList = releaseCardList;
        if (gameObject.activeSelf)
        {
            // Stopping the previous rebuild keeps two coroutines from adding rows to the same
            // content at once.
            if (reloadItemsIEnumerator_ != null)
            {
                StopCoroutine(reloadItemsIEnumerator_);

            }
            reloadItemsIEnumerator_ = reload(unLockCardList);
            StartCoroutine(reloadItemsIEnumerator_);

        }
    }

    protected IEnumerator reload(List<Card> cards)
    {
        if (cards == null)
            yield break;

        //清空Item
        contentTrans_.CCRemoveAllChildren();
        // With no cards left, the detail panel is destroyed so it cannot keep showing a removed
        // card.
        if (cards.Count == 0)
        {
            //如果弹出没有卡的情况则删除详细信息
            var cellDetail = gameObject.GetComponentInChildren<BatchReleaseCardItemDetail>();
            if (cellDetail != null)
            {

                Destroy(cellDetail.gameObject);
            }

        }
        for (var i = 0; i < cards.Count; ++i)
        {
            var card = cards[i];
            BatchReleaseCardItem itemPanel = CMM.current.ui.show<BatchReleaseCardItem>(contentTrans_);
            itemPanel.loadData(card);
            // boardParent must be set before showDetail, which looks for the detail panel under
            // this board.
            itemPanel.boardParent = this;
            if (i == 0)
            {
                itemPanel.showDetail();
            }
            // Rows are added one per frame rather than all at once.
            yield return new WaitForEndOfFrame();
        }
    }
}
