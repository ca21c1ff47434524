/*
 * Runs the post-match result board. Once loadData receives both scores, both statistics objects
 * and the opponent's team data, a coroutine fills each club's border, name and score sprite. It
 * then places goal markers on a timeline, picks the win, draw or loss effect, fades in the lineup
 * cards and, through switchBoard, a table that compares the two sides' statistics. Flags shared
 * between these coroutines let each content block load at most once. ShowSpecial and the guide
 * path fill an extra reward panel with the tactician grade, match currency and reward cells. Each
 * way out goes through confirmOK, and Start takes that path by itself about 1.5 seconds after it
 * begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Fields for side A hold the player's club and fields for side B or VS hold the opponent. Most
/// serialized references are used without null checks, so they must be assigned in the editor; only
/// the two rank-info panels are checked.
/// </summary>
public class PRIVORACommonResultBoard : MonoBehaviour, DFCIResultPanel
{
    [SerializeField]
    protected Transform clubBorderTransA_;
    [SerializeField]
    protected GameObject clubBorderA_;
    [SerializeField]
    protected Text clubNameOur_;
    [SerializeField]
    protected Image scoreOur_;

    [SerializeField]
    protected Transform clubBorderTransB_;
    [SerializeField]
    protected GameObject clubBorderB_;
    [SerializeField]
    protected Text clubNameVS_;
    [SerializeField]
    protected Image scoreVS_;

    [SerializeField]
    protected Text clubLV_;
    [SerializeField]
    protected PRIVORALoadingBar clubExps_;
    [SerializeField]
    protected RectTransform cardExpsRealContent_;
    [SerializeField]
    protected RectTransform analysisRealContent_;

    [SerializeField]
    protected Button confirmButton_;
    /// <summary>
    /// Indexed by outcome in loadDataByAniamtion: 0 for a win, 1 for a loss and 2 for a draw, so at
    /// least three entries are required.
    /// </summary>
    [SerializeField]
    protected GameObject[] resultImageWordFx_;

    [SerializeField]
    protected Text teamNameOur_;
    [SerializeField]
    protected Text teamNameVS_;

    [SerializeField]
    protected Text clubNameA_;
    [SerializeField]
    protected Text clubNameB_;
    [SerializeField]
    protected Text closerTime_;
    /// <summary>
    /// Parent for the goal markers. Each marker's local x encodes the time of a goal, and its y is
    /// 12.5 for the player's side and -12.5 for the opponent.
    /// </summary>
    [SerializeField]
    protected Transform line;

    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfoOur_;
    [SerializeField]
    protected PRIVORAOneOnOneRankInfo oneOnOneRankInfoVS_;

    [SerializeField]
    protected GameObject tacticianReward_;
    [SerializeField]
    protected Text tacticianGradeText_;
    [SerializeField]
    protected Text tacticianCurrencyText_;
    [SerializeField]
    protected Text baseText_;
    [SerializeField]
    protected Text continueWinOrLostText_;
    [SerializeField]
    protected Text interestRewardText_;
    [SerializeField]
    protected RectTransform rewardTrans_;
    private bool isStarStone_ = false;
    private bool isClothWear_ = false;
    private int StarPromoteCard = -99;
    private int clothWearCard_ = -99;
    private int ourGoal_;
    private int npcGoal_;
    private int newExp_;
    private int newLevel_;
    private bool isCardExpsContentShow = true;
    private PRIVORAMatchData our_;
    private PRIVORAMatchData their_;
    private PRIVORAItem[] items_;
    private int borderId_;
    private int badgeId_;
    private int clubAreaId_;
    private int clubId_;
    private string clubName_;
    /// <summary>
    /// Border for the player's club. loadData defaults it to -99, and any value not above zero
    /// falls back to the club's own borderId.
    /// </summary>
    private int myBorderId_;
    private PRIVORABattleResultShowType resultType_;

    /// <summary>
    /// Each flag is set when its loader starts, not when it ends, so a second request made during
    /// the fade-in is skipped rather than adding duplicate items.
    /// </summary>
    private bool isLoadOutputData_;
    private bool isLoadAnalysisData_;

    /// <summary>
    /// Blocks overlapping switchBoard runs during the roughly 0.6 seconds each run waits.
    /// </summary>
    private bool isSwitchBoardBusy = false;

    IEnumerator Start()
    {
        // The countdown below subtracts Time.deltaTime, which stays at zero while the time scale
        // is zero, so without this reset the board would never close by itself.
        UnityEngine.Time.timeScale = 1;

        // Counts down about 1.5 seconds of scaled time, one frame at a time, then leaves the board
        // through the same path as the confirm button.
        float timer = 1.5f;
        while (timer > 0)
        {
            timer -= Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        confirmClick();
    }

    void Awake()
    {
        // Registered in Awake so the button works before Start runs its countdown.
        confirmButton_.onClick.AddListener(confirmClick);
    }

    /// <summary>
    /// Stores the scores and both statistics objects for the later coroutines and copies border,
    /// badge, name and id from teamBData for the opponent header. myBorderId overrides the player's
    /// border only when it is positive.
    /// </summary>
    public void loadData(PRIVORATeamData teamBData,  int ourGoal, int enemyGoal, PRIVORAMatchData our, PRIVORAMatchData their, int myBorderId = -99)
    {
        ourGoal_ = ourGoal;
        npcGoal_ = enemyGoal;

        our_ = our;
        their_ = their;
        myBorderId_ = myBorderId;

        borderId_ = teamBData.borderId;
        badgeId_ = teamBData.badgeId;
        clubName_ = teamBData.name;
        clubId_ = teamBData.id;

        // StartCoroutine runs the animation synchronously up to its first yield, so the headers,
        // scores and timeline are already filled before the match result is saved below.
        StartCoroutine(loadDataByAniamtion());

        PRIVORACoreGameManager.current.saveMatchResultInfo();

        // A draw counts as not winning, because only a strictly higher own score sets the flag:
        // 2-2 stores false.
        DFCGM.current.PRIVORAPlayerClub.lastBattleWin = ourGoal_ > enemyGoal;
    }

    /// <summary>
    /// Fills the board with the result of the match just played, as at the end of an ordinary
    /// match.
    /// </summary>
    public IEnumerator initResultPanel()
    {
        // Feeds in the live match state, with teamA as the player's side and teamB as the
        // opponent. The opponent header comes from the club's teamDataB, and nothing yields before
        // loadData returns.
        PRIVORACoreGameManager gm = PRIVORACoreGameManager.current;
        loadData(DFCGM.current.PRIVORAPlayerClub.teamDataB, gm.teamA.score, gm.teamB.score, gm.teamA.teamStatisticData, gm.teamB.teamStatisticData);
        yield break;
    }

    /// <summary>
    /// Replays the opponent data cached by loadData into showTeamB.
    /// </summary>
    void LoadTeamB()
    {
        showTeamB(borderId_, clubId_, badgeId_, clubName_);
    }

    /// <summary>
    /// Shows the tactician reward panel from a settlement result: the grade with its change, total
    /// and base currency, a streak line, an interest line and one reward cell per lineup item under
    /// rewardTrans_.
    /// </summary>
    public void ShowSpecial(PRIVORASettlementMatchWrapper wrapper)
    {
        tacticianReward_.SetActive(true);
        // A plus sign is added only for non-negative changes, because a negative number prints its
        // own minus. A total of 12 with a change of 3 gives "12(+3)", a change of -2 gives
        // "12(-2)", and 0 gives "12(+0)".
        if (wrapper.changeGrade >= 0)
        {
            tacticianGradeText_.text = wrapper.totalGrade + "(+" + wrapper.changeGrade + ")";
        }
        else
        {
            tacticianGradeText_.text = wrapper.totalGrade + "(" + wrapper.changeGrade + ")";
        }

        tacticianCurrencyText_.text = wrapper.totalMatchCurrency.ToString();
        baseText_.text = "回合基础战术币：" + wrapper.changeMatchCurrency;

        // The win streak is tested before the loss streak, and both displayed counts are one less
        // than the stored value, so continueWin 3 shows 2. When neither is above 1 the line is
        // hidden, and this code never shows it again.
        if (wrapper.continueWin > 1)
        {
            continueWinOrLostText_.text = string.Format("连胜{0}：{1}", wrapper.continueWin - 1, wrapper.continueWinMatchMoney);
        }
        else if (wrapper.continueLost > 1)
        {
            continueWinOrLostText_.text = string.Format("连败{0}：{1}", wrapper.continueLost - 1, wrapper.continueLostMatchMoney);
        }
        else
        {
            continueWinOrLostText_.gameObject.SetActive(false);
        }

        // Interest is shown only when positive; zero or a negative value hides its text object.
        if (wrapper.interestMatchMoney > 0)
        {
            interestRewardText_.text = string.Format("战术币利息：{0}", wrapper.interestMatchMoney);
        }
        else
        {
            interestRewardText_.gameObject.SetActive(false);
        }

        if (wrapper.lineupItems != null)
        {
            for (int i = 0; i < wrapper.lineupItems.Length; i++)
            {
                PRIVORALineupItem item = wrapper.lineupItems[i];
                // Cells are parented to rewardTrans_ in lineupItems order and marked as
                // rank-lineup rewards before their data is loaded.
                PRIVORACommonResultRewardCell reward = CMM.current.ui.show<PRIVORACommonResultRewardCell>("Prefabs/UI/CoreGame/", rewardTrans_);
                reward.setBtnActive();
                reward.setRankLineup();
                reward.loadData(item);
            }
        }
    }

    public void loadGuideData()
    {
        StartCoroutine(IEloadGuide());
    }

    /// <summary>
    /// Fills the reward panel with fixed sample values for a guided play-through. It picks one of
    /// two value sets depending on whether guide 506 has been passed, and adds one sample armour
    /// reward cell only when it has not.
    /// </summary>
    IEnumerator IEloadGuide()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            tacticianGradeText_.text = "8(+8)";
            tacticianCurrencyText_.text = "7500";
            baseText_.text = "回合基础战术币：7500";
            PRIVORALineupItem item = new PRIVORALineupItem();
            item.id = 1;
            item.itemId = 50001;
            item.itemType = PRIVORAClassType.PRIVORACoreGameArmor;
            PRIVORACommonResultRewardCell reward = CMM.current.ui.show<PRIVORACommonResultRewardCell>("Prefabs/UI/CoreGame/", rewardTrans_);
            reward.setBtnActive();
            reward.setRankLineup();
            reward.loadData(item);
        }
        else
        {
            tacticianGradeText_.text = "16(+8)";
            tacticianCurrencyText_.text = "8000";
            baseText_.text = "回合基础战术币：7500";
        }

        // The same passGuide test chooses which comma-separated list of guide ids the wrapper
        // sends.
        var guideWrapper = new PRIVORAGuideNotForceWrapper();

        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            guideWrapper.guideIds = "506,507,508,509,510";
        }
        else
        {
            guideWrapper.guideIds = "800,801,802,803,804,805,806,807,808,809,900,902,903,904,905";
        }
        // The panel appears only after the sync succeeds. On a server error the coroutine stops
        // before syncToMemory, so nothing is recorded locally and tacticianReward_ stays as it
        // was.
        yield return StartCoroutine(guideWrapper.sync());

        if (guideWrapper.hasServerError)
        {
            yield break;
        }

        guideWrapper.syncToMemory();

        tacticianReward_.SetActive(true);

        yield return new WaitForEndOfFrame();
    }

    IEnumerator loadDataByAniamtion()
    {        
        UIDFCExtend.PRIVORAFindInParents<PRIVORAGameResultItem>(transform);
        // With the default myBorderId of -99 the club's stored borderId is used; a positive value
        // such as 30 replaces it.
        int borderId = myBorderId_ > 0 ? myBorderId_ : DFCGM.current.PRIVORAPlayerClub.borderId;
        DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, borderId, DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTransA_.transform,
            PRIVORAMatchType.None, true, 1.0f, 1.0f);

        scoreOur_.sprite = CMM.current.ui.createSprite<PRIVORANewGameResultScore>(ourGoal_);
        // The player's club name goes to three separate texts: the club label, the team label and
        // side A's label.
        clubNameOur_.text = DFCGM.current.PRIVORAPlayerClub.name;
        teamNameOur_.text = DFCGM.current.PRIVORAPlayerClub.name;
        clubNameA_.text = DFCGM.current.PRIVORAPlayerClub.name;

        // The rank panels are optional, so each side's rank data loads only when its reference is
        // assigned.
        if (oneOnOneRankInfoOur_ != null)
        {
            oneOnOneRankInfoOur_.LoadRankData(DFCGM.current.PRIVORAPlayerClub.id);
        }

        LoadTeamB();

        scoreVS_.sprite = CMM.current.ui.createSprite<PRIVORANewGameResultScore>(npcGoal_);
        // The closing time text is always "90'", whatever the match data holds.
        closerTime_.text = "90'";

        // Each recorded goal time for the player's side becomes a marker on the line. The x
        // formula maps 0 to -195 and showGameTime to 305, a track 500 units long. With
        // showGameTime 90, a goal at 45 lands at 45/90*500+110-305 = 55.
        foreach (float t in PRIVORACoreGameManager.current.matchScoreTimeTeamA)
        {
            PRIVORAGameBall blue = CMM.current.ui.show<PRIVORAGameBall>("Prefabs/UI/CoreGame/", line);
            blue.transform.SetParent(line);
            float x = t / PRIVORACoreGameManager.current.showGameTime * 500 + 110 - 305;
            Vector3 pos = new Vector3(x, 12.5f, 0);
            blue.transform.localPosition = pos;
        }

        // Opponent goals use the same x mapping, mirrored below the line at y -12.5.
        foreach (float t in PRIVORACoreGameManager.current.matchScoreTimeTeamB)
        {
            PRIVORAGameBall red = CMM.current.ui.show<PRIVORAGameBall>("Prefabs/UI/CoreGame/", line);
            red.transform.SetParent(line);
            float x = t / PRIVORACoreGameManager.current.showGameTime * 500 + 110 - 305;
            Vector3 pos = new Vector3(x, -12.5f, 0);
            red.transform.localPosition = pos;
        }

        // All three outcome effects are hidden first so that exactly one is left active. A 2-1
        // result gives teamResult 1 and shows index 0, 1-1 shows index 2, and 0-3 shows index 1.
        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);

        var teamResult = ourGoal_ - npcGoal_;
        if (teamResult > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (teamResult == 0)
        {
            resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {
            resultImageWordFx_[1].gameObject.SetActive(true);
        }

        // Waits for the lineup cards to finish fading in before switching boards; the first
        // switchBoard call then starts the statistics table.
        if (!isLoadOutputData_)
        {
            yield return StartCoroutine(loadOutputData());
        }

        StartCoroutine(switchBoard());
    }

    void showTeamB(int borderId, int id, int badgeId, string clubName)
    {
        // Any border id below 25 is raised to 25 before loading, so an opponent border of 3 is
        // shown as 25.
        if (borderId < 25)
        {
            borderId = 25;
        }

        // Unlike the player's border, this call passes the current match type and leaves the
        // trailing float arguments at their defaults.
        DFCGM.current.PRIVORAPlayerClub.loadBorder(id, borderId, 
            badgeId, clubBorderTransB_.transform, 
            PRIVORACoreGameManager.currentMatchType, true);

        clubNameVS_.text = clubName;
        clubNameB_.text = clubName;
        teamNameVS_.text = clubName;

        if (oneOnOneRankInfoVS_ != null)
        {
            oneOnOneRankInfoVS_.LoadRankData(id);
        }
    }

    /// <summary>
    /// Fills cardExpsRealContent_ with one fading card per lineup card, then one per id in
    /// nowCardIds, all placed in one shared two-column grid.
    /// </summary>
    IEnumerator loadOutputData()
    {
        isLoadOutputData_ = true;

        var clubData = DFCGM.current.PRIVORAPlayerClub;
        PRIVORACard[] lineupData;
        // A tactician result uses the tactician lineup and card list, both here and in the card
        // lookup below. Any other result type uses the club's normal lineup and cards.
        if (resultType_ == PRIVORABattleResultShowType.TacticianResult)
        {
            lineupData = DFCGM.current.PRIVORAPlayerClub.getLineupCards(DFCGM.current.PRIVORAPlayerClub.tacticianMyLineup, DFCGM.current.PRIVORAPlayerClub.tacticianMyCards);
        }
        else
        {
            lineupData = DFCGM.current.PRIVORAPlayerClub.getLineupCards();
        }
        if (lineupData != null)
        {
            // Each card goes in column i % 2 and row i / 2, offset from (226.4, -22) by 448 across
            // and -28 down. For example, i = 3 gives column 1, row 1, at position (674.4, -50).
            var cardContentPosition = new Vector2(226.4f, -22);
            var cardPositionOffset = new Vector2(448, -28);
            var columnNumber = 2;
            var gameResultCardItemPrefab = CMM.current.ui.createPrefab<PRIVORAGameResultCardItem>("Prefabs/UI/CoreGame/");
            int i = 0;
            foreach (var wrapperItem in lineupData)
            {
                // Goals come from the live baller with the same id. For a card not among
                // teamA.ballers, goals come from saved baller data, but only when the id is in
                // originalCardIds and in dicSaveBallerData_; otherwise they stay 0.
                var baller = PRIVORACoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                var goal = 0;
                if (baller != null)
                {
                    goal = baller.statisticData.goalCount; 
                }
                else
                {
                    for (int j = 0, jlength = DFCGM.current.PRIVORAPlayerClub.originalCardIds.Count; j < jlength; j++)
                    {
                        int a = DFCGM.current.PRIVORAPlayerClub.originalCardIds[j];
                        if (a == wrapperItem.id && PRIVORACoreGameManager.current.teamA.dicSaveBallerData_.ContainsKey(a))
                        {
                            goal = PRIVORACoreGameManager.current.teamA.dicSaveBallerData_[a].matchData.goalCount;
                        }
                    }
                }

                PRIVORACard itemData;
                if (resultType_ == PRIVORABattleResultShowType.TacticianResult)
                {
                    itemData = clubData.tacticianMyCards.FirstOrDefault(a => a.id == wrapperItem.id);
                }
                else
                {
                    itemData = clubData.cards.FirstOrDefault(a => a.id == wrapperItem.id);
                }

                // A card missing from the card list is skipped, but i still advances below, so its
                // grid slot stays empty.
                if (itemData != null)
                {           
                    PRIVORAGameResultCardItem cardItem = CMM.current.ui.show<PRIVORAGameResultCardItem>(cardExpsRealContent_, gameResultCardItemPrefab);
                    cardItem.loadData(itemData, goal);

                    var cardItemTransform = cardItem.transform as RectTransform;
                    cardItemTransform.anchoredPosition = cardContentPosition +
                        new Vector2(i % columnNumber * cardPositionOffset.x, i / columnNumber * cardPositionOffset.y);
                    // Each card starts at zero alpha and fades to 1 over 0.1 s, with 0.05 s
                    // between cards, so the cards appear one after another.
                    cardItemTransform.PRIVORASetAllAlpha(0);
                    cardItemTransform.runAction(new CCFadeAllTo(1, .1f));

                    yield return new WaitForSeconds(.05f);
                }
                i++;
            }
        }

        
        // Cards in nowCardIds are appended after the lineup. Their goals come only from live
        // ballers, and they are looked up in the club's normal cards even for tactician results.
        if (clubData.nowCardIds.Count > 0)
        {
            var analysisExpPosition = new Vector2(226.4f, -22);
            var analysisPositionOffset = new Vector2(448, -28);
            var analysisColumnNumber = 2;
            var analysisGameResultExpItemPrefab = CMM.current.ui.createPrefab<PRIVORAGameResultCardItem>("Prefabs/UI/CoreGame/");
            int i = 0;
            var nowCardCount = clubData.nowCardIds.Count;
            while(i < nowCardCount)
            {
                int changeCardId = clubData.nowCardIds[i];
                var baller = PRIVORACoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                var goal = 0;
                if (baller != null)
                {
                    goal = baller.statisticData.goalCount;
                }

                PRIVORACard itemData = clubData.cards.FirstOrDefault(a => a.id == changeCardId);

                if (itemData != null)
                {           
                    PRIVORAGameResultCardItem cardItem = CMM.current.ui.show<PRIVORAGameResultCardItem>(cardExpsRealContent_,
                        analysisGameResultExpItemPrefab);
                    cardItem.loadData(itemData, goal);

                    var cardItemTransform = cardItem.transform as RectTransform;
                    // Continues after the lineup cards' slots in the same content.
                    int slot = i + (lineupData != null ? lineupData.Length : 0);
                    // With 11 lineup cards, the first appended card takes slot 11, which is column
                    // 1, row 5, at position (674.4, -162).
                    cardItemTransform.anchoredPosition = analysisExpPosition +
                        new Vector2(slot % analysisColumnNumber * analysisPositionOffset.x, slot / analysisColumnNumber * analysisPositionOffset.y);
                    cardItemTransform.PRIVORASetAllAlpha(0);
                    cardItemTransform.runAction(new CCFadeAllTo(1, .1f));

                    yield return new WaitForSeconds(.05f);
                }
                ++i;
            }
        }
    }

    /// <summary>
    /// Builds the statistics comparison with one row per NameKeys entry, showing the label and both
    /// sides' values. If either side's data is null no rows are added, though the loaded flag is
    /// still set.
    /// </summary>
    IEnumerator loadAnalysisData()
    {
        isLoadAnalysisData_ = true;

        if (our_ != null && their_ != null)
        {
            // The table has a single column, so each row sits 37 units below the previous one,
            // starting at y 111; row 2 is at y 37.
            var cardItemRowOrigin = new Vector2(0, 111);
            var cardItemPositionOffset = new Vector2(0, -37);
            var columnNumber = 1;

            var keys = PRIVORAMatchData.NameKeys.Keys.ToArray();
            var analysisItemPrefab = CMM.current.ui.createPrefab<PRIVORAGameResultAnalysisItem>("Prefabs/UI/CoreGame/");

            for (int i = 0; i < keys.Length; i++)
            {
                var key = keys[i];

                string ourValue;
                string theirValue;

                // Only our_ is checked for the value type, and the opponent's value is read as the
                // same type. Float values are scaled by 100, clamped to 0–100 and printed with no
                // decimals, so 0.456 shows "46%" and 1.2 shows "100%". Integer values print as
                // they are.
                if (our_.isType<float>(key))
                {
                    var our = our_.getValue<float>(key) * 100;
                    if(our > 100)
                    {
                        our = 100;
                    }else if(our < 0)
                    {
                        our = 0;
                    }

                    var their = their_.getValue<float>(key) * 100;
                    if (their > 100)
                    {
                        their = 100;
                    }
                    else if (their < 0)
                    {
                        their = 0;
                    }

                    ourValue = string.Format("{0:f0}%", our);
                    theirValue = string.Format("{0:f0}%", their);
                }
                else
                {
                    ourValue = string.Format("{0}", our_.getValue<int>(key));
                    theirValue = string.Format("{0}", their_.getValue<int>(key));
                }

                PRIVORAGameResultAnalysisItem item = CMM.current.ui.show<PRIVORAGameResultAnalysisItem>(analysisRealContent_, analysisItemPrefab);
                item.loadData(PRIVORAMatchData.NameKeys[key], ourValue, theirValue);
                // Rows with an even index turn their background off, which gives alternating
                // stripes starting with row 0.
                if (i % 2 == 0)
                {
                    item.bgEnable = false;
                }

                var tf = item.transform as RectTransform;
                tf.anchoredPosition = cardItemRowOrigin + new Vector2(i % columnNumber * cardItemPositionOffset.x, i / columnNumber * cardItemPositionOffset.y);
                tf.PRIVORASetAllAlpha(0);
                tf.runAction(new CCFadeAllTo(1, .1f));

                yield return new WaitForSeconds(.05f);
            }
        }
    }

    /// <summary>
    /// Animates a level bar from oldLevel and oldExp to currentLevel and currentExp, one
    /// level-table step at a time. When the walk ends above oldLevel, it triggers the card's
    /// level-up effect.
    /// </summary>
    IEnumerator startProgressAnimation<T>(PRIVORAGameResultCardItem cardItem, PRIVORALoadingBar loadingBar,
        Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : PRIVORAUpgradeLevel, new()
    {

        // -99 marks a missing current experience value and is treated as 0.
        if (currentExp == -99)
        {
            currentExp = 0;
        }

        lvText.text = "LV" + oldLevel.ToString();

        T[] clubLevels = PRIVORAEntityFactory.createBySource<T>();

        int i = 0;
        T currentEntiyLevel;
        while (true)
        {
            var newLevel = oldLevel + i;
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);

            // Running off the level table, or starting with oldExp already at this level's
            // levelUpExp, shows the localized max-level text with a full bar. The coroutine then
            // ends without the level-up effect.
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(DFCI.DFClocalize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;

            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(DFCI.DFClocalize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);

            // Only the first step pauses 0.25 s before animating.
            if (i == 0)
            {
                yield return new WaitForSeconds(.25f);
            }

            float nextCurrentExp = currentExp;
            float nextOldExp = oldExp;

            // Levels passed through are filled to levelUpExp, every level after the first starts
            // from 0, and the final level aims at currentExp. Take oldLevel 3 with 40 exp,
            // currentLevel 4 with 10 exp, and level 3 needing 100: step one animates 40 to 100,
            // step two shows LV4 and animates 0 to 10, and then the loop ends.
            if (newLevel < currentLevel)
            {
                nextCurrentExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    nextOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                nextOldExp = 0;
            }

            yield return StartCoroutine(loadingBar.setAnimationValue(nextCurrentExp, nextOldExp, currentEntiyLevel.levelUpExp));

            i++;

            // The loop stops once the step reaches currentLevel; if currentLevel is not above
            // oldLevel, it runs a single step at oldLevel.
            if (currentLevel <= newLevel)
            {
                break;
            }
        }

        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }
    }

    /// <summary>
    /// Runs the same level walk for a bar that isn't tied to a card, so no level-up effect plays at
    /// the end.
    /// </summary>
    IEnumerator startProgressAnimation<T>(PRIVORALoadingBar loadingBar,
        Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : PRIVORAUpgradeLevel, new()
    {

        if (currentExp == -99)
        {
            currentExp = 0;
        }

        lvText.text = "LV" + oldLevel.ToString();

        T[] clubLevels = PRIVORAEntityFactory.createBySource<T>();

        int i = 0;
        while (true)
        {
            var newLevel = oldLevel + i;
            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);

            if (currentEntiyLevel == null)
            {
                loadingBar.setText(DFCI.DFClocalize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;

            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(DFCI.DFClocalize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);

            if (i == 0)
            {
                yield return new WaitForSeconds(.25f);
            }

            var nextCurrentExp = currentExp;
            var nextOldExp = oldExp;

            if (newLevel < currentLevel)
            {
                nextCurrentExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    nextOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                nextOldExp = 0;
            }

            yield return StartCoroutine(loadingBar.setAnimationValue(nextCurrentExp, nextOldExp, currentEntiyLevel.levelUpExp));

            i++;

            if (currentLevel <= newLevel)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Toggles which content the board is set to show and starts that side's loader the first time
    /// it is visited. The click sound plays even when the call is rejected as busy.
    /// </summary>
    public IEnumerator switchBoard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (isSwitchBoardBusy)
        {
            yield break;
        }
        isSwitchBoardBusy = true;

        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            yield return new WaitForSeconds(.1f);

            // The loader starts without being awaited, so its items can keep fading in after the
            // busy flag clears.
            if (!isLoadAnalysisData_)
            {
                StartCoroutine(loadAnalysisData());
            }
            yield return new WaitForSeconds(.5f);
        }
        else
        {
            isCardExpsContentShow = true;
            yield return new WaitForSeconds(.1f);

            if (!isLoadOutputData_)
            {
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(.5f);
        }

        isSwitchBoardBusy = false;
    }

    /// <summary>
    /// Promote and star-promote follow the same rule. If their flag is not set, a localized notice
    /// shows for 1.5 s and the board stays; otherwise they leave the board the same way the confirm
    /// button does.
    /// </summary>
    public void clickPromoteCard()
    {
        if (!isClothWear_)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有可进阶球员!"), 1.5f);
            return;
        }

        StartCoroutine(confirmOK());
    }

    void clickStarPromoteCard()
    {
        if (!isStarStone_)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("没有可升星球员!"), 1.5f);
            return;
        }

        StartCoroutine(confirmOK());
    }

    /// <summary>
    /// The exit starts before the sound plays; the scene change itself is delayed inside confirmOK.
    /// </summary>
    public void confirmClick()
    {
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Clears deliveries, shows the loading board, waits 0.7 s so that board is visible, then loads
    /// the community scene.
    /// </summary>
    public IEnumerator confirmOK()
    {
        DFCGM.current.clearDelivery();

        CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");

        yield return new WaitForSeconds(.7f);

        CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACommunity);
    }
}
