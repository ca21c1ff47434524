/*
 * Runs a tabbed card-draw screen. Each tab button calls controlSelectShow to highlight the tab and
 * set the grid layout, then fills the view with refreshList, refreshCardGroupList or the turntable
 * sub-board. refreshList syncs team-card and draw-card data from the server, then adds one
 * DrawBoardItem for each server entry whose local DrawCard type fits the tab. Each list coroutine
 * is kept in a field and stopped before a new one of the same kind starts. selectDrawCardType and
 * selectIndex survive disable and enable, so OnEnable can restore the last tab, and the scroll
 * position saved on disable is reapplied after a list rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UniLinq;
using DG.Tweening;

public class DrawBoard : CCMaskBehaviour
{
    [SerializeField]
    protected RectTransform gridObject_;

    [SerializeField]
    protected Scrollbar scrollBar_;
    [SerializeField]
    protected Button ruleButton_;
    [SerializeField]
    protected Button BtnNormal_;
    [SerializeField]
    protected Button BtnFixTime_;
    [SerializeField]
    protected Button BtnCardGroup_;
    [SerializeField]
    protected Button BtnFetterLevelUp_;
    [SerializeField]
    protected Button BtnCardTurntable_;
    [SerializeField]
    protected Text fetterlevelUpText_;

    [SerializeField]
    private GameObject[] btnsSelect_;

    [SerializeField]
    protected DrawCardFlagShow drawCardFlagShow_;
    [SerializeField]
    protected RectTransform CardGroupBottom_;
    [SerializeField]
    protected GameObject CardGroup_;
    [SerializeField]
    protected HorizontalLayoutGroup horizontalLayoutGroup_;
    [SerializeField]
    protected Button BtnCardAll_;
    [SerializeField]
    Image redImage;
    [SerializeField]
    protected GameObject leftPart_;
    [SerializeField]
    protected TurntableCardBoard turntableCardBoard_;
    [SerializeField]
    protected Button closeBtn_;
    /// <summary>
    /// Saved in OnDisable and written back at the end of refreshList, so a rebuilt list reopens at
    /// the position where it was left.
    /// </summary>
    float oldScrollBarValue = 0;


    /// <summary>
    /// Tab index into btnsSelect_: the handlers use 0 for normal, 1 for fixed time, 2 for fetter
    /// level-up, 3 for card group and 4 for turntable. OnEnable and CloseClick read it.
    /// </summary>
    int selectIndex;

    /// <summary>
    /// Awake runs before the first OnEnable, so setting firstIn here forces a full rebuild on the
    /// first enable. Clearing firstInTuentable makes the first turntable open skip UpdateData.
    /// </summary>
    private void Awake()
    {
        if (GM.current.playerClub.needGuide(6201) == false)
        {
            CMM.current.ui.show<GuideStep6_201>();
        }
        firstIn = true;
        turntableCardBoard_.gameObject.SetActive(false);
        firstInTuentable = false;
        closeBtn_.onClick.AddListener(CloseClick);
    }
    /// <summary>
    /// Last chosen category. It starts as Normal, so the first OnEnable loads the normal list.
    /// </summary>
    DrawCardType selectDrawCardType = DrawCardType.Normal;
    /// <summary>
    /// Start runs after the first OnEnable, so the red point set here overrides the hide done in
    /// that OnEnable. Later enables that rebuild the list hide it again.
    /// </summary>
    IEnumerator Start()
    {
        BtnNormal_.onClick.AddListener(BtnNormal_click);
        BtnFixTime_.onClick.AddListener(BtnFixTime_click);
        BtnCardGroup_.onClick.AddListener(BtnCardGroup_click);
        BtnFetterLevelUp_.onClick.AddListener(BtnFetterLevelUp_click);
        BtnCardAll_.onClick.AddListener(BtnCardAll_click);
        BtnCardTurntable_.onClick.AddListener(BtnCardTurntable_click);
        ruleButton_.onClick.AddListener(ruleButton_click);

        fetterlevelUpText_.gameObject.SetActive(false);

        if (GM.current.playerClub.allCardsRedPoint)
        {
            redImage.gameObject.SetActive(true);
        }
        else
        {
            redImage.gameObject.SetActive(false);
        }

        yield return new WaitForEndOfFrame();
    }
    int oldPosition_ = -99;
    /// <summary>
    /// True until the first OnEnable. While true, OnEnable always rebuilds, even when the saved
    /// category is card group or turntable.
    /// </summary>
    private bool firstIn;
    /// <summary>
    /// When true, refreshCardGroupList builds the team tabs under CardGroupBottom_ and then clears
    /// it. BtnCardGroup_click sets it again, so switching teams through
    /// refreshCardGroupListEnumerator keeps the tabs that already exist.
    /// </summary>
    private bool first = true;
    void OnDisable()
    {
        oldScrollBarValue = scrollBar_.value;
    }
    public void guideClick()
    {
        transform.CCClose(true);
    }
    /// <summary>
    /// On a later enable, the card group and turntable tabs keep their content, and the turntable
    /// is only refreshed through OnUpdata. Any other tab re-highlights selectIndex and rebuilds its
    /// list.
    /// </summary>
    void OnEnable()
    {
        if (GM.current.playerClub.needGuide(5121) && GM.current.playerClub.needGuide(5123) == false)
        {
            CMM.current.ui.show<GuideStep5_123>();
        }

        if (GM.current.playerClub.needGuide(6201) && GM.current.playerClub.needGuide(6203) == false)
        {
            CMM.current.ui.show<GuideStep6_203>();
        }
        if (firstIn == false)
        {

            if (selectDrawCardType == DrawCardType.CardGroup || selectDrawCardType == DrawCardType.Turntable)
            {
                if (selectDrawCardType == DrawCardType.Turntable)
                {
                    turntableCardBoard_.OnUpdata();
                }
                return;
            }
        }
        firstIn = false;
        controlSelectShow(selectIndex);
        reloadListIEnumerator(selectDrawCardType);
        redImage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Stopping the previous refreshList first keeps two runs from adding items to the same grid.
    /// The turntable board is hidden because the list is drawn in gridObject_.
    /// </summary>
    public void reloadListIEnumerator(DrawCardType drawCardType = DrawCardType.Normal)
    {
        turntableCardBoard_.gameObject.SetActive(false);
        selectDrawCardType = drawCardType;
        if (reloadListIEnumerator_ != null)
        {
            StopCoroutine(reloadListIEnumerator_);
        }
        reloadListIEnumerator_ = refreshList(drawCardType);
        StartCoroutine(reloadListIEnumerator_);
    }
    /// <summary>
    /// Local DrawCard table, recreated on each refreshList run. Server entries are matched to it by
    /// id.
    /// </summary>
    DrawCard[] drawCards_;
    IEnumerator reloadListIEnumerator_;
    IEnumerator refreshList(DrawCardType drawCardType = DrawCardType.Normal)
    {
        gridObject_.CCRemoveAllChildren();
        drawCardFlagShow_.gameObject.SetActive(false);
        CardGroup_.gameObject.SetActive(false);

        drawCards_ = CCEntityFactory.createBySource<DrawCard>();
        // Fetter level-up cards, used later to drop those entries when no card has an active
        // fetter.
        var dfuDrawCards_ = drawCards_.Where(a => a.type == DrawCardType.FetterLevelUp).ToArray();

        // Becomes true at the first fetter with flagOfIsOnFetter on any card, and both breaks end
        // the scan there. For example, with card A having no fetter on and card B having its
        // second fetter on, it turns true at B's second entry.
        bool CanFetterLevelUp_ = false;
        for (int i = 0, cnt = GM.current.playerClub.cards.Length; i < cnt; i++)
        {
            for (int j = 0, cnt1 = GM.current.playerClub.cards[i].cardFetterAllInfo.Length; j < cnt1; j++)
            {
                if (GM.current.playerClub.cards[i].cardFetterAllInfo[j].flagOfIsOnFetter)
                {
                    CanFetterLevelUp_ = true;
                    break;
                }
            }
            if (CanFetterLevelUp_)
            {
                break;
            }
        }

        // Team card info is synced before draw-card info. A server error in either ends the
        // coroutine, leaving the grid that was cleared above empty and the scroll value unchanged.
        var syncWrapper = new GetTeamCardInfoArrayWrapper();
        yield return StartCoroutine(syncWrapper.sync());
        if (syncWrapper.hasServerError)
        {
            yield break;
        }
        syncWrapper.syncToMemory();
        var getDrawCardInfoWrapper = new GetDrawCardInfoWrapper();
        yield return StartCoroutine(getDrawCardInfoWrapper.sync());
        if (getDrawCardInfoWrapper.hasServerError)
        {
            yield break;
        }
        getDrawCardInfoWrapper.syncToMemory();

        // With no active fetter, the fetter tab button and its highlight btnsSelect_[2] are
        // hidden. Otherwise the button is shown again, but the highlight is left as it is.
        if (CanFetterLevelUp_ == false)
        {
            if (BtnFetterLevelUp_.gameObject.activeSelf)
            {
                BtnFetterLevelUp_.gameObject.SetActive(false);
            }
            if (btnsSelect_[2].gameObject.activeSelf)
            {
                btnsSelect_[2].gameObject.SetActive(false);
            }
        }
        else
        {
            if (BtnFetterLevelUp_.gameObject.activeSelf == false)
            {
                BtnFetterLevelUp_.gameObject.SetActive(true);
            }
        }

        // Guide 2201 also needs an active fetter. Guide 2301 also needs the club level to reach
        // teamCardShowLevel.
        if (GM.current.playerClub.needGuide(6203) && GM.current.playerClub.needGuide(2201) == false && CanFetterLevelUp_)
        {
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(2201, 2202);
        }
        if (GM.current.playerClub.needGuide(2301) == false && GM.current.playerClub.level >= GM.current.playerClub.teamCardShowLevel)
        {
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(2301);
        }
 
        // dfuCard_ is reset per entry, and a server id missing from the local table is skipped.
        DrawCard dfuCard_ = null;
        var serverDrawCards = getDrawCardInfoWrapper.drawCardList;
        // Items follow the order of the server list, not the order of the local table.
        for (int i = 0, cnt = serverDrawCards.Length; i < cnt; i++)
        {
            var ele = serverDrawCards[i];
            dfuCard_ = null;
            for (int j = 0, cnt1 = drawCards_.Length; j < cnt1; j++)
            {
                if (ele.id == drawCards_[j].id)
                {
                    dfuCard_ = drawCards_[j];
                    break;
                }
            }
            if (dfuCard_ == null)
            {
                continue;
            }
            // The Normal tab also collects Guide, SevenDaysEveryDay and TimeLimited cards, while
            // any other tab keeps only its own type. For example, a TimeLimited card appears under
            // Normal but not under FixTime.
            if (drawCardType == DrawCardType.Normal)
            {
                if (dfuCard_.type != drawCardType && dfuCard_.type != DrawCardType.Guide && dfuCard_.type != DrawCardType.SevenDaysEveryDay && dfuCard_.type != DrawCardType.TimeLimited)
                {
                    continue;
                }
            }
            else
            {
                if (dfuCard_.type != drawCardType)
                {
                    continue;
                }

            }
            bool isFetterLevelUpCard = false;
            for (int m = 0; m < dfuDrawCards_.Length; m++)
            {
                if (ele.id == dfuDrawCards_[m].id)
                {
                    isFetterLevelUpCard = true;
                    break;
                }
            }
            // A fetter level-up card is dropped whenever no fetter is active, whichever tab is
            // being built.
            if (isFetterLevelUpCard && CanFetterLevelUp_ == false)
            {
                isFetterLevelUpCard = false;
                continue;
            }
            CMM.current.ui.show<DrawBoardItem>(gridObject_).loadData(ele, this);
            // Items are added one per frame. The scroll value below is applied only after the loop
            // has added every item.
            yield return new WaitForEndOfFrame();
        }
        scrollBar_.value = oldScrollBarValue;
    }
    /// <summary>
    /// Team switches call this with a team id, and openState is passed through to each
    /// DrawBoardItem.
    /// </summary>
    public void refreshCardGroupListEnumerator(int teamid, int openState)
    {
        if (reloadListCardGroupIEnumerator_ != null)
        {
            StopCoroutine(reloadListCardGroupIEnumerator_);
        }
        reloadListCardGroupIEnumerator_ = refreshCardGroupList(teamid, openState);
        StartCoroutine(reloadListCardGroupIEnumerator_);
    }
    IEnumerator reloadListCardGroupIEnumerator_;
    /// <summary>
    /// Shows two draw entries with ids teamid and teamid + 1; for teamid 500 these are 500 and 501.
    /// When first is set, it then builds one CardGroupItem per team and links each one to this
    /// board and to the flag display.
    /// </summary>
    IEnumerator refreshCardGroupList(int teamid, int openState)
    {
        gridObject_.CCRemoveAllChildren();
        CardGroup_.gameObject.SetActive(true);
        drawCardFlagShow_.gameObject.SetActive(true);

        drawCardFlagShow_.loadData(teamid);

        for (int i = 0; i < 2; i++)
        {

            ListAndExpireTime drawCardInfo = new ListAndExpireTime();
            drawCardInfo.id = teamid + i;
            CMM.current.ui.show<DrawBoardItem>(gridObject_).loadData(drawCardInfo, this, openState);
            yield return new WaitForEndOfFrame();
        }

        if (first)
        {
            CardGroupBottom_.CCRemoveAllChildren();

            if (GM.current.playerClub.teamInfoArray != null && GM.current.playerClub.teamInfoArray.Length > 0)
            {
                for (int i = 0; i < GM.current.playerClub.teamInfoArray.Length; i++)
                {
                    var g = CMM.current.ui.show<CardGroupItem>(CardGroupBottom_);
                    g.loadData(GM.current.playerClub.teamInfoArray[i], i);
                    g.drawCardFlagShow_ = drawCardFlagShow_;
                    g.drawBoad_ = this;
                    yield return new WaitForEndOfFrame();
                }
            }
            first = false;
        }
    }
    void ruleButton_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<TopspeedMatchRule>().loadData(RuleType.DiamondTips);
    }
    /// <summary>
    /// selectIndex is stored before the range check. The card group tab (3) gets spacing -35, left
    /// padding 205 and grid scale 0.9. Any other index gets -90, 190 and 1. Festival music restarts
    /// for every index except the turntable (4).
    /// </summary>
    void controlSelectShow(int index)
    {
        selectIndex = index;
        int len = btnsSelect_.Length;
        if (index > len)
        {
            return;
        }
        for (int i = 0; i < len; i++)
        {
            btnsSelect_[i].gameObject.SetActive(i == index);
        }
        horizontalLayoutGroup_.spacing = index == 3 ? -35 : -90;
        horizontalLayoutGroup_.padding.left = index == 3 ? 205 : 190;
        float gridScale = index == 3 ? 0.9f : 1;
        gridObject_.localScale = Vector3.one * gridScale;
        if (index != 4)
        {
            CMM.current.playBackgroudMusicFestival();
        }
    }
    public void BtnNormal_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(0);
        gridObject_.gameObject.SetActive(true);
        reloadListIEnumerator(DrawCardType.Normal);
        if (fetterlevelUpText_.gameObject.activeSelf)
        {
            fetterlevelUpText_.gameObject.SetActive(false);
        }
    }
    public void BtnFixTime_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(1);

        reloadListIEnumerator(DrawCardType.FixTime);
        gridObject_.gameObject.SetActive(true);
        if (fetterlevelUpText_.gameObject.activeSelf)
        {
            fetterlevelUpText_.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only the fetter tab shows fetterlevelUpText_, and the other tab handlers hide it.
    /// </summary>
    public void BtnFetterLevelUp_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(2);
        gridObject_.gameObject.SetActive(true);
        reloadListIEnumerator(DrawCardType.FetterLevelUp);
        if (!fetterlevelUpText_.gameObject.activeSelf)
        {
            fetterlevelUpText_.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// A running refreshList is stopped so it cannot keep adding normal items to the grid that now
    /// shows team entries. first is set so the team tabs are rebuilt, and the view opens on the
    /// first team.
    /// </summary>
    public void BtnCardGroup_click()
    {
        turntableCardBoard_.gameObject.SetActive(false);
        CMM.current.playSoundEffect("Audio/hitButton");
        controlSelectShow(3);
        gridObject_.gameObject.SetActive(true);
        selectDrawCardType = DrawCardType.CardGroup;
        if (reloadListIEnumerator_ != null)
        {
            StopCoroutine(reloadListIEnumerator_);
        }

        // Opens on the first team; shows an empty list if teamInfoArray is null or empty.
        if (GM.current.playerClub.teamInfoArray == null || GM.current.playerClub.teamInfoArray.Length == 0)
        {
            gridObject_.CCRemoveAllChildren();
            return;
        }
        var teamCardInfoArray = GM.current.playerClub.teamInfoArray.ToArray();
        first = true;
        refreshCardGroupListEnumerator(teamCardInfoArray[0].teamId, 1);
        if (fetterlevelUpText_.gameObject.activeSelf)
        {
            fetterlevelUpText_.gameObject.SetActive(false);
        }
    }
    void BtnCardAll_click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<CardAllBoard>();
    }
    /// <summary>
    /// Rebuilds the card group tab from the start and returns to the first team.
    /// </summary>
    public void RefreshCardGroup()
    {
        BtnCardGroup_click();
    }
    /// <summary>
    /// Marks the CardGroupItem at position i as selected and the others as not. An i at or past the
    /// item count changes nothing, and a negative i deselects all of them.
    /// </summary>
    public void OnClickItem(int i)
    {
        CardGroupItem[] cardItems = CardGroupBottom_.GetComponentsInChildren<CardGroupItem>();
        if (cardItems != null && cardItems.Length > i)
        {
            for (int j = 0; j < cardItems.Length; j++)
            {
                cardItems[j].OnBtnClick(i == j);
            }
        }

    }
    /// <summary>
    /// Clears and hides the grid and the card group view before showing turntableCardBoard_.
    /// UpdateData runs on every turntable open except the first after Awake.
    /// </summary>
    public void BtnCardTurntable_click()
    {
        if (fetterlevelUpText_.gameObject.activeSelf)
        {
            fetterlevelUpText_.gameObject.SetActive(false);
        }
        selectDrawCardType = DrawCardType.Turntable;
        drawCardFlagShow_.gameObject.SetActive(false);
        CMM.current.playSoundEffect("Audio/hitButton");
        gridObject_.CCRemoveAllChildren();
        gridObject_.gameObject.SetActive(false);
        CardGroup_.gameObject.SetActive(false);
        controlSelectShow(4);
        turntableCardBoard_.gameObject.SetActive(true);
        if (firstInTuentable)
        {
            turntableCardBoard_.UpdateData();
        }
        firstInTuentable = true;
    }
    private bool firstInTuentable;
    /// <summary>
    /// Closing from the turntable tab restarts festival music, because controlSelectShow skips it
    /// for that tab.
    /// </summary>
    void CloseClick()
    {
        if (selectIndex == 4)
        {
            CMM.current.playBackgroudMusicFestival();
        }
    }
}
