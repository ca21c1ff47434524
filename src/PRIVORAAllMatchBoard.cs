/*
 * A Unity panel that offers the double-row auto, double-row ranks and qualify match entries, plus
 * a star card list. Awake registers the button handlers and, in debug state, swaps which recovery
 * images show; Start tints the double-row entries by unlock state, then either shows the qualify
 * guide or plays an entrance animation, and always starts loading star cards. The double-row
 * buttons share the isClick flag, so only one server request chain runs at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class PRIVORAAllMatchBoard : PRIVORAMaskBehaviour
{
    #region 属性

    [SerializeField]
    protected Button doubleAutoBtn, doubleRanksBtn, qualifyBtn;

    [SerializeField]
    protected Image bgImage;
    [SerializeField]
    protected GameObject suo;

    [SerializeField]
    protected GameObject leftObj;

    [SerializeField]
    protected GameObject rightObj;

    [SerializeField]
    protected GameObject middleObj;

    [SerializeField]
    protected GameObject bottomObj;

    [SerializeField]
    protected Button closeBtn;

    [SerializeField]
    protected RectTransform starCardContent_;

    [SerializeField]
    protected Button ruleBtn;

    [SerializeField]
    protected Image sourceImg1;
    [SerializeField]
    protected Image shenheImg1;
    [SerializeField]
    protected Image sourceImg2;
    [SerializeField]
    protected Image shenheImg2;

    /// <summary>
    /// Created in Start only while guide 301 is not passed; qualify_Click closes it if it exists.
    /// </summary>
    PRIVORAGuideQualify_302 PRIVORAGuideQualify_302_;

    /// <summary>
    /// Set before a double-row coroutine starts and cleared on each of its exits, so repeated taps
    /// cannot start parallel server requests.
    /// </summary>
    bool isClick;
    #endregion


    #region Life
    void Awake()
    {
        // 上架屏蔽
        if (CMM.current.getDebugState())
        {
            // 屏蔽资源找回
            sourceImg1.gameObject.SetActive(false);
            // 开放审核找回
            shenheImg1.gameObject.SetActive(true);
            // 屏蔽资源找回
            sourceImg2.gameObject.SetActive(false);
            // 开放审核找回
            shenheImg2.gameObject.SetActive(true);
        }


        doubleAutoBtn.onClick.AddListener(doubleAuto_Click);
        doubleRanksBtn.onClick.AddListener(doubleRanks_Click);
        qualifyBtn.onClick.AddListener(qualify_Click);
        closeBtn.onClick.AddListener(close_Click);
        ruleBtn.onClick.AddListener(ruleClick);
    }

    new void Start()
    {
        // The entries look unlocked only when the mode is switched on (sign 1) and the club meets
        // the level requirement; the click handlers check the same two conditions again on their
        // own.
        if (DFCGM.current.PRIVORAPlayerClub.doubleRowSign == 1 && DFCGM.current.PRIVORAPlayerClub.LevelRequirements)
        {
            suo.SetActive(false);

            bgImage.color = Color.white;
            doubleAutoBtn.GetComponent<Image>().color = Color.white;
            doubleRanksBtn.GetComponent<Image>().color = Color.white;
        }
        else
        {
            suo.SetActive(true);
            bgImage.color = Color.grey;
            doubleAutoBtn.GetComponent<Image>().color = Color.black;
            doubleRanksBtn.GetComponent<Image>().color = Color.black;
        }

        // While guide 301 is not passed, the guide overlay is shown and the panels stay in place
        // without animation.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(301))
        {
            // 302 引导
            PRIVORAGuideQualify_302_ = CMM.current.ui.show<PRIVORAGuideQualify_302>("Prefabs/UI/Guide/", CMM.current.uiStay.transform);
        }
        else
        {
            // Keeps the designed position, pushes the panel 1000 units right, fades it to zero
            // over one second, then moves it back with exponential ease-out while fading in; a
            // panel at x=300 starts at 1300 and lands at 300 after about two seconds.
            var rTemp = rightObj.transform.localPosition;
            Vector3 seatFightRight_ = new Vector3(rTemp.x, rTemp.y, rTemp.z);
            rightObj.transform.localPosition += new Vector3(1000, 0, 0);
            var fadeIn_ = new CCFadeAllTo(1f, 0f);
            var fadeOut_ = new CCFadeAllTo(1f, 1f);
            var easeOut_ = new CCEaseExponentialOut(new CCMoveTo(seatFightRight_, 1f));
            var spawn_ = new CCSpawn(easeOut_, fadeOut_);
            var seq_ = new CCSequence(fadeIn_, spawn_);

            rightObj.transform.runAction(seq_);


            var lTemp = leftObj.transform.localPosition;
            Vector3 seatFightLeft_ = new Vector3(lTemp.x, lTemp.y, lTemp.z);
            // Same as the right panel, but offset 1000 units to the left.
            leftObj.transform.localPosition += new Vector3(-1000, 0, 0);
            var fadeIn_1 = new CCFadeAllTo(1f, 0f);
            var fadeOut_1 = new CCFadeAllTo(1f, 1f);
            var easeOut_1 = new CCEaseExponentialOut(new CCMoveTo(seatFightLeft_, 1f));
            var spawn_1 = new CCSpawn(easeOut_1, fadeOut_1);
            var seq_1 = new CCSequence(fadeIn_1, spawn_1);

            leftObj.transform.runAction(seq_1);

            var bTemp = bottomObj.transform.localPosition;
            Vector3 seatMiddleBottom_ = new Vector3(bTemp.x, bTemp.y, bTemp.z);

            // The bottom strip slides up 200 units back into place without any fading.
            bottomObj.transform.localPosition += new Vector3(0, -200, 0);

            var easeOut_4 = new CCEaseExponentialOut(new CCMoveTo(seatMiddleBottom_, 1f));
            var seq_4 = new CCSequence(easeOut_4);
            bottomObj.transform.runAction(seq_4);
        }

        // Runs in both branches, so star cards load whether or not the guide is shown.
        StartCoroutine(IEloadStarCards());
    }

    
    IEnumerator IEloadStarCards()
    {
        // When no request is allowed, SetStarCards works from the card data the club already
        // holds.
        if (DFCGM.current.PRIVORAPlayerClub.canAskStarCards)
        {
            var cards = new GetStarCardsWrapper();
            yield return StartCoroutine(cards.sync());

            // On a server error the coroutine ends before SetStarCards, so no cards are created.
            if (cards.hasServerError)
            {
                yield break;
            }

            cards.syncToMemory();
        }

        DFCGM.current.PRIVORAPlayerClub.SetStarCards();


        if (DFCGM.current.PRIVORAPlayerClub.starCards != null)
        {
            // The count comes from cardsListForStar and indexes starCards with the same i, so
            // starCards needs at least as many entries; one card is created per frame to spread
            // the work.
            for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.cardsListForStar.Length; i++)
            {
                var _card = CMM.current.ui.show<PRIVORAShowCardItem>("Prefabs/UI/Lineup/", starCardContent_.transform);
                _card.loadStarCard(DFCGM.current.PRIVORAPlayerClub.cardsListForStar[i], DFCGM.current.PRIVORAPlayerClub.starCards[i]);
                yield return new WaitForEndOfFrame();
            }
        }
    }
    #region Click


    void doubleAuto_Click()
    {
        // Ignores taps while an earlier request chain is still running.
        if (isClick) { return; }

        // A sign of 0 means the mode is off; checked before the level, so that message takes
        // priority.
        if (DFCGM.current.PRIVORAPlayerClub.doubleRowSign == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("双排暂未开启"), 1.5f);

            return;
        }

        if (!DFCGM.current.PRIVORAPlayerClub.LevelRequirements)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("俱乐部{0}级开放双人排位赛！"), DFCGM.current.PRIVORAPlayerClub.doubleRowLevelLimit), 1.5f);

            return;
        }

        isClick = true;

        StartCoroutine(doubleAuto());
    }

    IEnumerator doubleAuto()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The team request must finish first because its team id feeds the lineup request.
        var doubleRowBuildTeamWrapper = new PRIVORADoubleRowBuildTeamWrapper();
        doubleRowBuildTeamWrapper.doubleRowMatchType = PRIVORAGameMatchType.DoubleRow;
        yield return StartCoroutine(doubleRowBuildTeamWrapper.sync());

        if (doubleRowBuildTeamWrapper.hasServerError)
        {
            // Clearing the flag on error lets the player tap again.
            isClick = false;
            yield break;
        }
        doubleRowBuildTeamWrapper.syncToMemory();

        var doubleRowSelectLineupWrapper = new PRIVORADoubleRowSelectLineupWrapper();
        doubleRowSelectLineupWrapper.doubleRowTeamId = doubleRowBuildTeamWrapper.doubleRowTeamInfo.doubleRowTeamId;
        doubleRowSelectLineupWrapper.doubleRowMatchType = PRIVORAGameMatchType.DoubleRow;
        yield return StartCoroutine(doubleRowSelectLineupWrapper.sync());
        if (doubleRowSelectLineupWrapper.hasServerError)
        {
            isClick = false;
            yield break;
        }
        doubleRowSelectLineupWrapper.syncToMemory();

        // The lineup board opens only after both responses are synced to memory.
        CMM.current.ui.show<PRIVORADoubleRowLineupBoard>("Prefabs/UI/DoubleRow/").loadData(doubleRowBuildTeamWrapper.doubleRowTeamInfo);
        isClick = false;
    }

    void doubleRanks_Click()
    {
        if (isClick) { return; }

        if (DFCGM.current.PRIVORAPlayerClub.doubleRowSign == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("双排暂未开启"), 1.5f);

            return;
        }

        if (!DFCGM.current.PRIVORAPlayerClub.LevelRequirements)
        {
            CMM.current.ui.showSingletonMessage(string.Format(DFCI.DFClocalize("俱乐部{0}级开放双人排位赛！"), DFCGM.current.PRIVORAPlayerClub.doubleRowLevelLimit), 1.5f);

            return;
        }

        isClick = true;

        StartCoroutine(doubleRanks());
    }

    /// <summary>
    /// Sends the same team request as doubleAuto but skips lineup selection and opens the ranks
    /// board instead.
    /// </summary>
    IEnumerator doubleRanks()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var doubleRowBuildTeamWrapper = new PRIVORADoubleRowBuildTeamWrapper();
        doubleRowBuildTeamWrapper.doubleRowMatchType = PRIVORAGameMatchType.DoubleRow;
        yield return StartCoroutine(doubleRowBuildTeamWrapper.sync());
        if (doubleRowBuildTeamWrapper.hasServerError)
        {
            isClick = false;
            yield break;
        }
        doubleRowBuildTeamWrapper.syncToMemory();

        CMM.current.ui.show<PRIVORADoubleRowBoard>("Prefabs/UI/DoubleRow/").loadData(doubleRowBuildTeamWrapper.doubleRowTeamInfo);
        isClick = false;
    }

    void qualify_Click()
    {
        // Closes the guide overlay if the qualify guide is not yet passed and the overlay was
        // created in Start.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(302) && PRIVORAGuideQualify_302_ != null)
        {
            UIDFCExtend.PRIVORAClose(PRIVORAGuideQualify_302_.transform, true);

        }

        isClick = false;
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAQualifyBoard>("Prefabs/UI/Lineup/");
    }

    void ruleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        // The rule board shows the star card rules under a localized title.
        PRIVORARuleBoard _rule = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        _rule.load(PRIVORARuleType.PRIVORAStarCard);
        _rule.setTitleText(DFCI.DFClocalize("明星球员说明"));
    }

    void close_Click()
    {
        UIDFCExtend.PRIVORAClose(this.transform, true);
    }
    #endregion

    #endregion
}
