/*
 * Shows a confirmation panel for releasing one card, a batch of cards or a batch of items, and
 * then carries out the release through server request wrappers. Each of the three loadData
 * overloads sets fromType_ and stores its input. The two card overloads ask the server for a
 * preview of the rewards and add one CardBagReleaseExpItem per reward under contentTrans_; the
 * item overload builds a single preview entry locally. The release button asks for confirmation,
 * and IEreleaseButton_click then branches on fromType_, sends the release, updates the club's card
 * list, shows the rewards board and destroys this panel.
 */
using System;
using System.Collections; 
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardBagReleaseInfoBoard : MonoBehaviour {
    [SerializeField]
    protected RectTransform contentTrans_;

    [SerializeField]
    protected Button releaseButton_;

    [SerializeField]
    protected Button closeButton_;

    /// <summary>
    /// Cost taken from the single-card preview's nMoney; only the single-card release branch
    /// compares it with the club's money.
    /// </summary>
    private int needCostMoney_;

    private Card bagCard_;

    private List<Card> releaseCardList_;

    /// <summary>
    /// Ids of releaseCardList_ in the same order, built by GetReleaseCardIds and sent in both the
    /// batch preview and the batch release.
    /// </summary>
    private int[] releaseCardIds_;

    private List<int> releaseItemIds_;

    /// <summary>
    /// Paired by index with releaseItemIds_; both lists are turned into arrays for the release
    /// request.
    /// </summary>
    private List<int> releaseItemNum_;

    private ClassType itemType_;

    /// <summary>
    /// Set by whichever loadData overload ran last, and selects the branch taken in
    /// releaseButton_click and IEreleaseButton_click.
    /// </summary>
    private ComeFromType fromType_;

    private void Start() {
        releaseButton_.onClick.AddListener(releaseButton_click);
        closeButton_.onClick.AddListener(closeButton_click);
    }

    public void loadData(BagCardUIWrapper bagCardWrapper) {
        fromType_ = ComeFromType.FromCardRelease;
        var card = bagCardWrapper.bagCard;
        this.bagCard_ = card;
        // The coroutine runs on this MonoBehaviour, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(IEloadData());
    }

    IEnumerator IEloadData() {
        // Clears earlier preview entries first, so reloading does not stack rows.
        contentTrans_.CCRemoveAllChildren();
        var readyRealeaseCardWrapper = new ReadyReleaseCardWrapper();
        readyRealeaseCardWrapper.cardId = bagCard_.id;
        yield return StartCoroutine(readyRealeaseCardWrapper.sync());
        // On a server error the content stays empty and needCostMoney_ keeps its previous value,
        // which is 0 on a first load.
        if (readyRealeaseCardWrapper.hasServerError) yield break;

        readyRealeaseCardWrapper.syncToMemory();
        needCostMoney_ = readyRealeaseCardWrapper.nMoney;
        for (int i = 0, max = readyRealeaseCardWrapper.itemGroup.groupItems.Length; i < max; i++) {
            var item = readyRealeaseCardWrapper.itemGroup.groupItems[i];
            CMM.current.ui.show<CardBagReleaseExpItem>(contentTrans_).loadData(item);
        }
    }

    public void loadData(List<Card> releaseCardList) {
        fromType_ = ComeFromType.FromBatchCardRelease;
        releaseCardList_ = releaseCardList;
        GetReleaseCardIds();
        StartCoroutine(IEBatchLoadData());
    }

    private void GetReleaseCardIds() {
        // For example, a list of three cards gives an array of their three ids in list order.
        releaseCardIds_ = new int[releaseCardList_.Count];
        for (int i = 0, max = releaseCardList_.Count; i < max; i++) {
            releaseCardIds_[i] = releaseCardList_[i].id;
        }
    }

    IEnumerator IEBatchLoadData() {
        var readyBatchRealeaseCardWrapper = new ReadyBatchReleaseCardWrapper();
        readyBatchRealeaseCardWrapper.cardIds = releaseCardIds_;
        yield return StartCoroutine(readyBatchRealeaseCardWrapper.sync());
        if (readyBatchRealeaseCardWrapper.hasServerError) yield break;

        readyBatchRealeaseCardWrapper.syncToMemory();
        // Entries are created only after the end of the current frame; unlike the single-card
        // load, the content is not cleared first.
        yield return new WaitForEndOfFrame();

        needCostMoney_ = readyBatchRealeaseCardWrapper.nMoney;
        for (int i = 0, max = readyBatchRealeaseCardWrapper.itemGroup.groupItems.Length; i < max; i++) {
            var item = readyBatchRealeaseCardWrapper.itemGroup.groupItems[i];
            CMM.current.ui.show<CardBagReleaseExpItem>(contentTrans_).loadData(item);
        }
    }

    public void loadData(List<int> releaseItemIds, List<int> releaseItemNum, float totalNumber, ClassType type) {
        fromType_ = ComeFromType.FromBatchItemRelease;
        itemType_ = type;
        releaseItemIds_ = releaseItemIds;
        releaseItemNum_ = releaseItemNum;
        // No server call is made in item mode; the preview is a single entry that shows the
        // combined total.
        var expItem = CMM.current.ui.show<CardBagReleaseExpItem>(contentTrans_);
        ItemGroupItem item = new ItemGroupItem();
        // This is the same id that the single-card release branch looks for among its rewards.
        item.id = 99999;
        item.type = itemType_;
        // The cast truncates toward zero, so a total of 12.9 is shown as 12.
        item.number = (int)totalNumber;
        expItem.loadData(item);
    }

    private void releaseButton_click() {
        CMM.current.playSoundEffect("Audio/waringEffect");
        // Only single-card release names the card in the prompt; both batch modes share one
        // generic question.
        var tipContent = fromType_ == ComeFromType.FromCardRelease ?
        string.Format(l.localize("是否与<color=red>{0}</color>解约？"), bagCard_.name) :
        string.Format("是否全部解约？");
        var board = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", tipContent, "");
        // The release starts only when the player confirms; cancelling leaves the panel open and
        // unchanged.
        board.OnConfirm = () => {
            StartCoroutine(IEreleaseButton_click());
        };
    }

    IEnumerator IEreleaseButton_click() {
        switch (fromType_) {
            case ComeFromType.FromBatchItemRelease:
                // Soul-stone items use one request type and every other item type uses the other;
                // both send the id array and the count array in matching order.
                if (itemType_ == ClassType.CardSoulStone) {
                    // An empty selection shows a message and exits before any request, leaving the
                    // panel open and skipping the final cleanup.
                    if (releaseItemIds_.Count < 1) {
                        CMM.current.ui.showSingletonMessage("没有合约可解约!", 1.5f);
                        yield break;
                    }

                    var releaseSoulStoneWrapper = new BatchReleaseSoulStoneWrapper();
                    releaseSoulStoneWrapper.cardIds = releaseItemIds_.ToArray();
                    releaseSoulStoneWrapper.number = releaseItemNum_.ToArray();
                    yield return StartCoroutine(releaseSoulStoneWrapper.sync());
                    if (releaseSoulStoneWrapper.hasServerError) yield break;

                    releaseSoulStoneWrapper.syncToMemory();
                    var soulStoneGiftBoard = CMM.current.ui.show<CommonConfirmBoard>();
                    StartCoroutine(soulStoneGiftBoard.loadData(releaseSoulStoneWrapper.itemGroup));
                    releaseSoulStoneWrapper = null;

                } else {
                    if (releaseItemIds_.Count < 1) {
                        CMM.current.ui.showSingletonMessage("没有默契卡可解约!", 1.5f);
                        yield break;
                    }

                    var releaseFetterWrapper = new BatchReleaseFetterWrapper();
                    releaseFetterWrapper.cardIds = releaseItemIds_.ToArray();
                    releaseFetterWrapper.number = releaseItemNum_.ToArray();
                    yield return StartCoroutine(releaseFetterWrapper.sync());
                    if (releaseFetterWrapper.hasServerError) yield break;

                    releaseFetterWrapper.syncToMemory();
                    var fetterGiftBoard = CMM.current.ui.show<CommonConfirmBoard>();
                    StartCoroutine(fetterGiftBoard.loadData(releaseFetterWrapper.itemGroup));
                    releaseFetterWrapper = null;
                }
                // After either item release, a DebrisBagBoard under the same parent is reloaded if
                // one exists.
                var debrisBoard = transform.parent.GetComponentInChildren<DebrisBagBoard>();
                if (debrisBoard != null) {
                    debrisBoard.reload();
                }
                break;
            case ComeFromType.FromCardRelease:
                // Money is checked on the client before any request. Players at level 12 or above
                // are offered the currency panel; lower levels only see a message. Either way the
                // panel stays open.
                if (needCostMoney_ > GM.current.playerClub.money) {
                    if (GM.current.playerClub.level >= 12) {
                        CMM.current.ui.show<CurrencyNotEnough>().loadData(ClassType.Money, string.Format(l.localize("金币不足(需要{0}金币), 无法解约！使用点金手？"), needCostMoney_));
                    } else {
                        CMM.current.ui.showSingletonMessage(string.Format(l.localize("金币不足(需要{0}金币), 无法解约!"), needCostMoney_), 1.5f);
                    }
                    CMM.current.playSoundEffect("Audio/waringEffect");
                    yield break;
                }

                var releaseCardWrapper = new ReleaseCardWrapper();
                releaseCardWrapper.cardId = bagCard_.id;
                yield return StartCoroutine(releaseCardWrapper.sync());
                if (releaseCardWrapper.hasServerError) yield break;

                releaseCardWrapper.syncToMemory();
                // Rebuilds the club's cards without the released one: each card is added and then
                // removed again when its id matches bagCard_.
                List<Card> releaseList = new List<Card>();
                for (int i = 0; i < GM.current.playerClub.cards.Length; i++) {
                    var card = GM.current.playerClub.cards[i];
                    releaseList.Add(card);
                    if (bagCard_.id == card.id) {
                        releaseList.Remove(card);
                    }
                }
                GM.current.playerClub.cards = releaseList.ToArray();
                CommonConfirmBoard board = CMM.current.ui.show<CommonConfirmBoard>();
                StartCoroutine(board.loadData(releaseCardWrapper.itemGroup));
                // When isDouble is 1, the reward with id 99999 is found and its number is passed
                // to the board; if no such reward exists, 0 is passed.
                if (releaseCardWrapper.isDouble == 1) {
                    var debrisNumber = 0;
                    for (int i = 0, max = releaseCardWrapper.itemGroup.groupItems.Length; i < max; i++) {
                        var item = releaseCardWrapper.itemGroup.groupItems[i];
                        if (item.id == 99999) {
                            debrisNumber = item.number;
                            break;
                        }
                    }
                    board.showReleaseDoubleInfo(debrisNumber);
                }
                GM.current.playerClub.needRefreshCard = true;
                // Deactivating and then reactivating the sibling CardBagBoard across a frame end
                // makes its OnDisable and OnEnable run again.
                var cardBagBoard = transform.parent.GetComponentInChildren<CardBagBoard>();
                cardBagBoard.gameObject.SetActive(false);
                yield return new WaitForEndOfFrame();
                cardBagBoard.gameObject.SetActive(true);
                break;
            case ComeFromType.FromBatchCardRelease:
                // An empty batch exits before any request, and the panel is not destroyed.
                if (releaseCardIds_.Length < 1) {
                    CMM.current.ui.showSingletonMessage("没有球员可解约!", 1.5f);
                    yield break;
                }

                var batchReleaseCardWrapper = new BatchReleaseCardWrapper();
                batchReleaseCardWrapper.cardIds = releaseCardIds_;
                yield return StartCoroutine(batchReleaseCardWrapper.sync());
                if (batchReleaseCardWrapper.hasServerError) yield break;

                batchReleaseCardWrapper.syncToMemory();
                List<Card> releaseSurplusList = new List<Card>();
                for (int i = 0, max = GM.current.playerClub.cards.Length; i < max; i++) {
                    var card = GM.current.playerClub.cards[i];
                    // Matching uses List.Contains, which compares Card objects by Equals rather
                    // than by id as the single-card branch does.
                    if (!releaseCardList_.Contains(card)) {
                        releaseSurplusList.Add(card);
                    }
                }

                GM.current.playerClub.cards = releaseSurplusList.ToArray();
                var releaseBoard = transform.parent.GetComponentInChildren<BatchReleaseBoard>();
                if (releaseBoard != null) {
                    // Closes the batch selection board before the rewards board is shown.
                    UIExtend.CCClose(releaseBoard.transform, true);
                }
                var confirmBoard = CMM.current.ui.show<CommonConfirmBoard>();
                StartCoroutine(confirmBoard.loadData(batchReleaseCardWrapper.itemGroup));
                GM.current.playerClub.needRefreshCard = true;
                break;
        }
        // Reached only by branches that finish without an early exit. The club's sorted soul-stone
        // data is refreshed and then this panel is removed at once.
        GM.current.playerClub.getSortedSoulStoneCards();
        DestroyImmediate(this.gameObject);
    }

    private void closeButton_click() {
        // Closing does not send any release request.
        UIExtend.CCClose(this.transform, true);
    }
}
