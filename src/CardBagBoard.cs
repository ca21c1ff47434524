/*
 * Lists the club's cards for the active tab, building either a plain scroll list of rows or a
 * virtualized UIWarpContent list, depending on the tab's isShow value. Start waits for the club to
 * exist and then calls reload, which starts reloadAll. reloadAll chooses the card arrays from
 * data_, or from the club when no tab data is set, moves the tab highlight, clears both contents
 * and runs the fill coroutine. refresh, run on enable, either reloads everything when the club
 * sets needRefreshCard or re-renders rows and scrolls to selectCardId, then resets that id to -99.
 * Guide boards opened in Start get a row's position and size through checkGuide.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UniLinq;

public class CardBagBoard : CCTabs
{
    [SerializeField]
    protected RectTransform cardsContentTrans_;

    [SerializeField]
    protected RectTransform textsContentTrans_;

    [SerializeField]
    protected RectTransform soulStoneContentTrans_;

    [SerializeField]
    protected RectTransform UIWarpContentTrans_;

    [SerializeField]
    protected GameObject redPoint_;

    [SerializeField]
    GameObject[] btnsSelect_;

    [SerializeField]
    GameObject batchRelease_;

    [SerializeField]
    Button btnBatchRelease_;

    [SerializeField]
    protected GameObject leftImageButtons_;
    /// <summary>
    /// Currently highlighted entry of btnsSelect_; reloadAll hides it and shows the entry at index
    /// isShow instead.
    /// </summary>
    GameObject lastSelect_;
    [SerializeField]
    protected Scrollbar scrollBar1_;
    [SerializeField]
    protected Scrollbar scrollBar2_;
    [SerializeField]
    protected GameObject cardsScroll_;
    [SerializeField]
    protected RectTransform cardsRectTransform_;

    [SerializeField]
    protected GameObject UIWarpScroll_;

    /// <summary>
    /// Saved scrollBar2_ position. The warp branch of the fill coroutine restores it when it is
    /// below 1, and OnTabClick resets it to 1.
    /// </summary>
    float scrollBarLastValue = 1;

    ICardBagData data_;
    GuideStep5_42 guideStep5_42;
    GuideSpeakBallerLevelUp3 guideSpeakBallerLevelUp3_;

    /// <summary>
    /// Assigned only by the warp branch of the fill coroutine, and filtered by batchReleaseClick.
    /// </summary>
    Card[] releaseCardsList;
    CardBagItem cardBagItem;
    CardBagItem firstCardBagItem;
    BagCardUIWrapper bagCardUIWrapper;
    PleaseWaitBoard pleaseWaitBoard;
    /// <summary>
    /// Card id whose row is handed to guideStep5_42 when it appears in the list.
    /// </summary>
    int guide542CardId = 170;

    /// <summary>
    /// Lineup ability totals captured in Awake, using side argument 1 for this field and 0 for the
    /// next.
    /// </summary>
    public int oldGuestTatolAbility;
    public int oldHomeTatolAbility;

    IEnumerator reloadAllCoroutine;
    /// <summary>
    /// Kept so reloadAll can stop a fill that is still running before starting a new one; otherwise
    /// two coroutines would add rows to the same content.
    /// </summary>
    IEnumerator reloadCardsIEnumerator;
    UIWarpContent warpContent;

    /// <summary>
    /// The totals are read before base.Awake and only when the club already exists; otherwise both
    /// stay 0.
    /// </summary>
    protected override void Awake()
    {
        if (GM.current.playerClub != null)
        {
            oldGuestTatolAbility = GM.current.playerClub.getLineupCardsAbillity(1);
            oldHomeTatolAbility = GM.current.playerClub.getLineupCardsAbillity(0);
        }
        base.Awake();


    }

    /// <summary>
    /// Takes tab button 3 as the data source. If that button is not an ICardBagData the cast gives
    /// null, and reloadAll then falls back to the club's own lineup cards.
    /// </summary>
    public void loadData()
    {
        data_ = tabButtons_[3] as ICardBagData;
        reload();
    }

    /// <summary>
    /// Hides every selector highlight, then polls once per end of frame until playerClub exists.
    /// reload is started before the guide boards are assigned, and the row-building branch yields
    /// before creating any row, so the rows it builds can see those guide fields.
    /// </summary>
    IEnumerator Start()
    {
        for (int i = 0; i < btnsSelect_.Length; i++)
        {
            btnsSelect_[i].SetActive(false);
        }

        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        reload();
        if (GM.current.playerClub.needGuide(541) && !GM.current.playerClub.needGuide(542))
        {
            guideStep5_42 = CMM.current.ui.show<GuideStep5_42>();
        }
        else if (GM.current.playerClub.needGuide(1601) && !GM.current.playerClub.needGuide(1603))
        {
            guideSpeakBallerLevelUp3_ = CMM.current.ui.show<GuideSpeakBallerLevelUp3>();
        }
        if (CMM.current.isFirstForGM && GM.current.playerClub.level >= 3)
        {
            CMM.current.ui.show<GuideFirst>();
        }
        // The listener is added only after the club wait, so the button does nothing before then.
        btnBatchRelease_.onClick.AddListener(batchReleaseClick);
    }
    /// <summary>
    /// Allows the recruit red point to light up. It turns false after a reload with isShow 5, so
    /// later reloads never light the point again.
    /// </summary>
    bool isSign = true;
    void OnDestroy()
    {
        
    }
    /// <summary>
    /// Runs on every enable, including the first one before Start; refresh returns at once while
    /// the club is missing.
    /// </summary>
    void OnEnable()
    {
        onDataChanged();
    }

    void batchReleaseClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Keeps only cards that are unlocked, not in the guest lineup, and not in either lineup's
        // locked-card info.
        List<Card> cards = releaseCardsList.Where(a => a.isLock == 0 && a.isLineupCardGuest == 0 && GM.current.playerClub.lineup.GetLockedCardsInfoById(a.id) == null && GM.current.playerClub.lineupGuest.GetLockedCardsInfoById(a.id) == null).ToList();
        if (cards.Count <= 0)
        {
            // When nothing qualifies, shows a short singleton message for 1.5 seconds and opens no
            // board.
            CMM.current.ui.showSingletonMessage("没有可解约的球员！",1.5f);
            return;
        }
        CMM.current.ui.show<BatchReleaseBoard>().loadData(cards);
    }
    protected void onDataChanged()
    {
        refresh();
    }

    void refresh()
    {
        if (GM.current.playerClub == null) return;
        if (GM.current.playerClub.needRefreshCard)
        {
            GM.current.playerClub.needRefreshCard = false;
            // Saves the current list position before reloading so the warp branch can restore it
            // afterwards.
            scrollBarLastValue = scrollBar2_.value;
            reload();
            return;
        }
        // A value of 0 or below, including the -99 reset value, means no card is selected, so
        // nothing else is done.
        if (GM.current.playerClub.selectCardId <= 0) return;

        switch (data_ == null ? 0 : data_.isShow())
        {
            case (int)CardShow.Warehouse:
            case (int)CardShow.DuringTheNewChampions:
            case (int)CardShow.Injured:
                int selectIndex = -1;
                var cardBagItems_ = transform.GetComponentsInChildren<CardBagItem>();
                var cardBagSoulStones_ = transform.GetComponentsInChildren<CardBagSoulStone>();

                if (cardBagItems_ != null && cardBagItems_.Length > 0)
                {
                    for (int i = 0; i < cardBagItems_.Length; i++)
                    {
                        cardBagItems_[i].Refresh();
                        // When the same id matches more than one row, the last match wins.
                        if (GM.current.playerClub.selectCardId == cardBagItems_[i].bagCardWrapper_.bagCard.id)
                        {
                            selectIndex = i;
                        }
                    }

                    // Uses the card viewport height and a spacing of 4 to scroll toward the
                    // selected row.
                    StartCoroutine(delaySetValue(selectIndex, cardBagItems_.Length, cardsRectTransform_.rect.height, scrollBar1_, 4));
                }

                if (cardBagSoulStones_ != null)
                {
                    for (int i = 0; i < cardBagSoulStones_.Length; i++)
                    {
                        if (GM.current.playerClub.selectCardId == cardBagSoulStones_[i].card_.id)
                        {
                            // Removes only the first soul stone row whose card matches the
                            // selection, and removes it right away.
                            DestroyImmediate(cardBagSoulStones_[i].gameObject);
                            break;
                        }
                    }
                }

                GM.current.playerClub.selectCardId = -99;
                break;
            default:
                StartCoroutine(refreshWarpContent());
                break;
        }

    }

    /// <summary>
    /// Scrolls the warp list to the selected card in cards_, then writes each visible item's Index
    /// back to itself.
    /// </summary>
    IEnumerator refreshWarpContent()
    {

        int selectIndex = -1;       

        if (cards_ != null && cards_.Length > 0)
        {
            for (int i = 0; i < cards_.Length; i++)
            {
                if (GM.current.playerClub.selectCardId == cards_[i].id)
                {
                    selectIndex = i;
                }
            }

            // The viewport height here is fixed at 407 * 2 + 80 = 894, with a spacing of 10.
            yield return StartCoroutine(delaySetValue(selectIndex, cards_.Length, 407 * 2 + 80, scrollBar2_, 10));
        }
        
        var uiWarpItems = transform.GetComponentsInChildren<UIWarpContentItem>();

        if (uiWarpItems != null && uiWarpItems.Length > 0)
        {
            for (int i = 0; i < uiWarpItems.Length; i++)
            {
                int ind = uiWarpItems[i].Index;
                uiWarpItems[i].Index = ind;
            }

        }

        GM.current.playerClub.selectCardId = -99;
    }

    Card[] cards_;

    /// <summary>
    /// Animates a scrollbar toward the selected row, using a row height of 90 and the given
    /// spacing. Example: Length 10, spacing 4 and height 600 give a content height of 900 + 36 =
    /// 936. For selectIndex 2 the height below the row start is 8*90 + 7*4 = 748, so endValue is
    /// (748-600)/(936-600) ≈ 0.44. Content shorter than the viewport gives 1, and a row inside the
    /// last screenful gives 0.
    /// </summary>
    IEnumerator delaySetValue(int selectIndex, int Length, float hight, Scrollbar scrollBar,float spaceTall)
    {
        if (selectIndex < 0) yield break;
        float id = 90;
        float scrollRectHight = hight;
        float contentHight = Length * id + spaceTall * (Length - 1);
        float selectIdHight = (Length - selectIndex) * id + spaceTall * (Length - selectIndex - 1);
        float endValue = 1;
        if (contentHight < scrollRectHight)
        {
            endValue = 1;
        }
        else if (selectIdHight < scrollRectHight)
        {
            endValue = 0;
        }
        else
        {
            endValue = (selectIdHight - scrollRectHight) / (contentHight - scrollRectHight);
        }
        // Moves by deltaTime each frame (one unit per second) until it passes endValue. It can
        // overshoot, so after 0.1 seconds the value is set exactly.
        if (scrollBar.value < endValue)
        {
            while (scrollBar.value < endValue)
            {
                yield return new WaitForEndOfFrame();
                scrollBar.value += GM.current.deltaTime * 1;
            }
        }
        else
        {
            while (scrollBar.value > endValue)
            {
                yield return new WaitForEndOfFrame();
                scrollBar.value -= GM.current.deltaTime * 1;
            }
        }
        yield return new WaitForSeconds(0.1f);
        scrollBar.value = endValue;
    }

    [IFix.Core.IDTag(1)]
    protected void reload()
    {
        // Checks only this object's own active flag. While it is off, nothing reloads and the red
        // point is left as it was.
        if (gameObject.activeSelf)
        {
            redPoint_.gameObject.SetActive(false);
            StartCoroutine(reloadAll());
        }
    }
    protected IEnumerator reloadAll()
    {
        pleaseWaitBoard = CMM.current.ui.show<PleaseWaitBoard>();
        if (reloadCardsIEnumerator != null)
        {
            StopCoroutine(reloadCardsIEnumerator);
        }

        // The fallback list holds lineup cards with an id below rentIdAdds, sorted by
        // footballerPosition1, then FIFAAbility, then abilityValue, all descending.
        Card[] cards = data_ == null
            ? GM.current.playerClub.cards.Where(a => a.isLineup && a.id < GM.current.playerClub.rentIdAdds).OrderByDescending(a => a.footballerPosition1).ThenByDescending(a => a.FIFAAbility).ThenByDescending(a => a.abilityValue).ToArray()
            : data_.getBagCards();

        Card[] localCards = data_ == null
            ? GM.current.playerClub.getSortedSoulStoneCards().Where(a => a.isRecruit).ToArray()
            : data_.getLocalCards();

        int isShow = data_ == null ? 0 : data_.isShow();

        // On the first reload the previous highlight is the target itself, so hiding it and
        // showing it again leaves it visible.
        if (lastSelect_ == null)
        {
            lastSelect_ = btnsSelect_[isShow];
        }

        lastSelect_.SetActive(false);
        lastSelect_ = btnsSelect_[isShow];
        lastSelect_.SetActive(true);

        // When soul stone rows are present, localCards is rebuilt from the club's recruit soul
        // stones and the rows are removed immediately, before the general clear below.
        if (cardsContentTrans_.GetComponentsInChildren<CardBagSoulStone>().Length > 0)
        {
            localCards = GM.current.playerClub.getSortedSoulStoneCards().Where(a => a.isRecruit).ToArray();
            cardsContentTrans_.CCRemoveAllChildrenImmediate();
        }

        // Only recruit cards are passed on to the fill coroutine and counted for the red point.
        var recruitSoulStoneCards = localCards.Where(a => a.isRecruit).ToArray();
        if (recruitSoulStoneCards.Length > 0 && isSign)
        {
            redPoint_.gameObject.SetActive(true);
        }
        if (isShow == 5)
        {
            isSign = false;
        }

        cardsContentTrans_.CCRemoveAllChildren();

        UIWarpContentTrans_.CCRemoveAllChildren();

        reloadCardsIEnumerator = reload(recruitSoulStoneCards, cards);
        yield return StartCoroutine(reloadCardsIEnumerator);
    }

    [IFix.Core.IDTag(0)]
    protected IEnumerator reload(Card[] localCards, Card[] cards)
    {
        // Hidden at the start of each fill; onInitializeItem shows it again once the warp list
        // creates items.
        batchRelease_.SetActive(false);
        cards_ = cards;

        // Soul stone rows are built only when the tab reports isRecruit; otherwise the loop breaks
        // on its first pass.
        bool isRecruit = data_ != null && data_.isRecruit();
        for (int i = 0, count = localCards.Length; i < count; i++)
        {
            if (!isRecruit) break;
            if (localCards[i].isRecruit)
            {
                CMM.current.ui.show<CardBagSoulStone>(cardsContentTrans_).loadData(localCards[i]);
                UIWarpScroll_.gameObject.SetActive(false);
                cardsScroll_.gameObject.SetActive(true);
            }
        }
        switch (data_ == null ? 0 : data_.isShow())
        {
            case (int)CardShow.Warehouse:
            case (int)CardShow.DuringTheNewChampions:
            case (int)CardShow.Injured:

                UIWarpScroll_.gameObject.SetActive(false);
                cardsScroll_.gameObject.SetActive(true);
                // Each card costs two end-of-frame waits, so building 50 rows spreads over about
                // 100 frames. Armor is computed only when it is still null.
                for (int i = 0, count = cards.Length; i < count; i++)
                {
                    if (cards[i].armors == null)
                    {
                        cards[i].calArmor();
                    }
                    yield return new WaitForEndOfFrame();

                    bool isLockedCardsInfo = false;
                    if (GM.current.playerClub.lineup.lockedCardIdInfos != null)
                    {
                        isLockedCardsInfo = GM.current.playerClub.lineup.GetLockedCardsInfoById(cards[i].id) != null;
                    }

                    if (!isLockedCardsInfo && GM.current.playerClub.lineupGuest.lockedCardIdInfos != null)
                    {
                        isLockedCardsInfo = GM.current.playerClub.lineupGuest.GetLockedCardsInfoById(cards[i].id) != null;
                    }

                    CardBagItem cardBagItem = null;
                    // Cards that are in a lineup, locked or rented get a plain CardBagItem; all
                    // other cards get a CardBagRelease row.
                    if (cards[i].isLineup || isLockedCardsInfo || GM.current.playerClub.isRentCardId(cards[i].id))
                    {
                        cardBagItem = CMM.current.ui.show<CardBagItem>(cardsContentTrans_);
                    }
                    else
                    {
                        cardBagItem = CMM.current.ui.show<CardBagRelease>(cardsContentTrans_);
                    }

                    BagCardUIWrapper bagCardUIWrapper = new BagCardUIWrapper(cards, i);
                    cardBagItem.loadData(bagCardUIWrapper);

                    // The first row is remembered only while a guide board is open; it supplies
                    // the position that checkGuide uses.
                    if (i == 0)
                    {
                        if (guideStep5_42 != null || guideSpeakBallerLevelUp3_ != null)
                        {
                            this.firstCardBagItem = cardBagItem;
                            this.bagCardUIWrapper = bagCardUIWrapper;
                        }
                    }

                    if (guideStep5_42 != null && cards[i].id == guide542CardId)
                    {
                        this.cardBagItem = cardBagItem;
                        this.bagCardUIWrapper = bagCardUIWrapper;
                    }

                    yield return new WaitForEndOfFrame();
                    checkGuide();
                }
                break;
            default:
                UIWarpScroll_.gameObject.SetActive(true);
                cardsScroll_.gameObject.SetActive(false);
                
                releaseCardsList = cards;

                warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
                // The callback is assigned before Init so that items created by Init are filled by
                // onInitializeItem.
                warpContent.onInitializeItem = onInitializeItem;
                warpContent.Init(cards.Length);

                // Restores a saved position by first writing it plus 0.001 and then the exact
                // value, one frame apart; otherwise the list is set to 1.
                if (scrollBarLastValue < 1)
                {
                    yield return new WaitForEndOfFrame();
                    scrollBar2_.value = scrollBarLastValue + 0.001f;

                    yield return new WaitForEndOfFrame();
                    scrollBar2_.value = scrollBarLastValue;
                }
                else {
                    scrollBar2_.value = 1;
                }
                break;
        }

        // Closes the wait board opened by reloadAll once filling is done.
        if (pleaseWaitBoard != null)
        {
            DestroyImmediate(pleaseWaitBoard.gameObject);
        }
    }

    /// <summary>
    /// Called by the warp list with an item object and its index into cards_. The object is
    /// expected to carry a CardBagRelease component.
    /// </summary>
    void onInitializeItem(GameObject go, int i)
    {
        CardBagRelease cardBagRelease = go.transform.GetComponent<CardBagRelease>();

        BagCardUIWrapper bagCardUIWrapper = new BagCardUIWrapper(cards_, i);

        cardBagRelease.loadData(bagCardUIWrapper);

        // Shows the batch-release control the first time any item is filled, provided cards_ is
        // not empty.
        if (!batchRelease_.activeSelf)
        {
            batchRelease_.SetActive(cards_.Length != 0);
        }

        if (i == 0)
        {
            if (guideStep5_42 != null || guideSpeakBallerLevelUp3_ != null)
            {
                this.firstCardBagItem = cardBagRelease;
                this.bagCardUIWrapper = bagCardUIWrapper;
            }
        }

        if (guideStep5_42 != null && cards_[i].id == guide542CardId)
        {
            this.cardBagItem = cardBagRelease;
            this.bagCardUIWrapper = bagCardUIWrapper;
        }
        checkGuide();
    }





    /// <summary>
    /// guideStep5_42 takes priority. It always gets the first row's world position, but the size of
    /// the row for guide542CardId when that row was found, and the first row's size otherwise.
    /// firstCardBagItem is set when row 0 is built, which comes before the first call here.
    /// </summary>
    protected void checkGuide()
    {
        if (guideStep5_42 != null)
        {
            if (cardBagItem != null)
            {
                // Turns the row's local position into a world position through its parent's
                // transform.
                Vector3 v = firstCardBagItem.transform.parent.TransformPoint(firstCardBagItem.transform.localPosition);
                RectTransform rectTransform = cardBagItem.GetComponent<RectTransform>();
                guideStep5_42.loadData(bagCardUIWrapper, v, rectTransform.sizeDelta);
                return;
            }
            else
            {
                Vector3 v = firstCardBagItem.transform.parent.TransformPoint(firstCardBagItem.transform.localPosition);
                RectTransform rectTransform = firstCardBagItem.GetComponent<RectTransform>();
                guideStep5_42.loadData(bagCardUIWrapper, v, rectTransform.sizeDelta);
                return;
            }
        }

        if (guideSpeakBallerLevelUp3_ != null)
        {
            Vector3 v = firstCardBagItem.transform.parent.TransformPoint(firstCardBagItem.transform.localPosition);
            RectTransform rectTransform = firstCardBagItem.GetComponent<RectTransform>();
            guideSpeakBallerLevelUp3_.loadData(bagCardUIWrapper, v, rectTransform.sizeDelta);
        }
    }

    /// <summary>
    /// Clears the saved list position so the new tab does not restore the old one. Buttons that are
    /// not ICardBagData change nothing.
    /// </summary>
    protected override void OnTabClick(CCTabButton tabBtn)
    {
        scrollBarLastValue = 1;
        ICardBagData data = tabBtn as ICardBagData;
        if (data != null)
        {
            data_ = data;
            reload();
        }
    }

    public void beforeClose()
    {
    }

    /// <summary>
    /// Soul stone rows are destroyed immediately and given one frame. The remaining children are
    /// then returned to the object pool as CardBagItem.
    /// </summary>
    IEnumerator OnBeforeClose()
    {
        if (cardsContentTrans_.GetComponentsInChildren<CardBagSoulStone>().Length > 0)
        {
            UIExtend.CCRemoveAllChildrenImmediate(cardsContentTrans_);
            yield return new WaitForEndOfFrame();
        }
        UIExtend.CCRemoveAllChildrenToObjectPool<CardBagItem>(cardsContentTrans_);
    }

}
