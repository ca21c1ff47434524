/*
 * Drives the post-match result screen. loadData shows both clubs' scores, plays a win or loss
 * sound, reveals up to three stars, and animates the club's experience bar and money gain from a
 * MatchSettlementWrapper fetched through setWrapper. Card experience rows and reward items are
 * built once into the output panel. The statistics rows are built the first time switchBoard
 * slides the analysis panel in. The wrapper supplies the end values and GM.current.playerClub
 * supplies the values the bars start from. Confirming syncs the wrapper, clears the delivery and
 * loads the Community scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

/// <summary>
/// Derived boards can change where the settlement comes from by overriding setWrapper, and add
/// per-match display through setSmallMatchData. No serialized reference below is null-checked
/// before use, so each must be assigned in the scene.
/// </summary>
public class CommonMatchResultBoard : MonoBehaviour {

    [SerializeField] protected Image clubImageOur_ = null;
    [SerializeField] protected Text clubNameOur_ = null;
    [SerializeField] protected Text scoreOur_ = null;
    [SerializeField] protected Image clubImageVS_ = null;
    [SerializeField] protected Text clubNameVS_ = null;
    [SerializeField] protected Text scoreVS_ = null;
    [SerializeField] protected Text clubLV_ = null;
    [SerializeField] protected CCLoadingBar clubExps_ = null;
    [SerializeField] protected Text money_ = null;
    [SerializeField] protected RectTransform cardExpsContent_ = null;
    [SerializeField] protected RectTransform cardExpsRealContent_ = null;
    [SerializeField] protected RectTransform outputs_ = null;
    [SerializeField] protected RectTransform analysisContent_ = null;
    [SerializeField] protected RectTransform analysisRealContent_ = null;
    [SerializeField] protected Text analysisButtonText_ = null;
    [SerializeField] protected Button analysisButton_ = null;
    [SerializeField] protected RectTransform confirmButton_ = null;

    /// <summary>
    /// The star loop reads these two arrays at indexes 0 to 2 and never past 2, so each needs three
    /// entries when a match earns three or more stars.
    /// </summary>
    [SerializeField] protected Image[] stars_ = null;
    [SerializeField] protected GameObject[] starsParticleSystem_ = null;
    /// <summary>
    /// Entry 0 is shown when the match earned at least one star and entry 1 when it earned none;
    /// both are hidden first.
    /// </summary>
    [SerializeField] protected GameObject[] resultImageWordFx_ = null;
    
    protected int matchSmallId_ = 0;

    /// <summary>
    /// True while the card experience panel is the one on screen; switchBoard flips it at the start
    /// of each slide.
    /// </summary>
    bool isCardExpsContentShow = true;

    /// <summary>
    /// Each flag is set at the start of its loader, so switchBoard and loadDataByAniamtion build
    /// each panel's rows only once.
    /// </summary>
    bool isLoadOutputData_ = false;
    bool isLoadAnalysisData_ = false;

    /// <summary>
    /// Listeners are added once per component, so each click starts exactly one coroutine.
    /// </summary>
    void Awake() {
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
        analysisButton_.onClick.AddListener(switchBoardClick);
    }

    /// <summary>
    /// The whole reveal runs as a coroutine on this component, so its GameObject must be active
    /// when this is called.
    /// </summary>
    public void loadData() {
        StartCoroutine(loadDataByAniamtion());
    }

    IEnumerator loadDataByAniamtion() {
        // Confirm and the panel toggle stay unusable until the output rows are built, so the
        // player cannot leave or switch panels mid-reveal.
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;

        var nbaClub = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
        clubImageOur_.sprite = CMM.current.ui.createSprite((ClassType)nbaClub.resType, nbaClub.resId);
        clubNameOur_.text = GM.current.playerClub.name;
        var wrapper = setWrapper();
        // Captured before any animation; these values are what the level-up board receives at the
        // end.
        var oldEnergy = wrapper.energy;
        var oldLevel = wrapper.level;
        matchSmallId_ = wrapper.careerSmallId;

        scoreOur_.text = wrapper.ourGoal.ToString();
        // A draw takes the else branch and plays the losing sound.
        if (wrapper.ourGoal > wrapper.npcGoal) {
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1f;
        } else {
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1f;
        }

        // Hook for derived boards, run after the result sound and before the opponent's score is
        // set.
        setSmallMatchData();

        scoreVS_.text = wrapper.npcGoal.ToString();

        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);

        var star = wrapper.matchStar;
        if (star > 0) {
            resultImageWordFx_[0].gameObject.SetActive(true);
            // Reveals one star per step, capped at three: with matchStar 5 the loop runs indexes
            // 0, 1 and 2, then breaks at 3. Each step starts that star's particle object, waits
            // 0.15 s, then queues an action that turns the star's image white after a further 0.3
            // s.
            for (var index = 0; index < star; ++index) {
                if (index == 3) {
                    break;
                }
                starsParticleSystem_[index].gameObject.SetActive(true);
                yield return new WaitForSeconds(0.15f);
                if (index == 0) {
                    var starTransform = stars_[0].gameObject.transform;
                    starTransform.runAction(new CCSequence(new CCDelayTime(0.3f), new CCCallFunc(() => {
                        stars_[0].color = new Color(1f, 1f, 1f);
                    })));
                }
                if (index == 1) {
                    var starTransform = stars_[1].gameObject.transform;
                    starTransform.runAction(new CCSequence(new CCDelayTime(0.3f), new CCCallFunc(() => {
                        stars_[1].color = new Color(1f, 1f, 1f);
                    })));
                }
                if (index == 2) {
                    var starTransform = stars_[2].gameObject.transform;
                    starTransform.runAction(new CCSequence(new CCDelayTime(0.3f), new CCCallFunc(() => {
                        stars_[2].color = new Color(1f, 1f, 1f);
                    })));
                }
            }
        } else {
            resultImageWordFx_[1].gameObject.SetActive(true);
        }

        // The wrapper gives the end exp and level and playerClub the starting ones. This animation
        // is started, not awaited, so it runs alongside the rest of the reveal.
        var checkClubData = GM.current.playerClub;
        StartCoroutine(
            startProgressAnimation<ClubLevel>(
                clubExps_, clubLV_,
                wrapper.exp, checkClubData.exp,
                wrapper.level, checkClubData.level));
        // Counts up from 0 to the money gained: wrapper 1500 against club 1200 shows 300.
        CCAnimationExtend.startProgressAnimation(money_, 0, wrapper.money - checkClubData.money);

        // Awaited so the confirm button only appears after every card and item row has been
        // placed.
        if (!isLoadOutputData_) {
            yield return StartCoroutine(loadOutputData());
        }

        confirmButton_.gameObject.SetActive(true);
        confirmButton_.localScale = Vector3.zero;
        confirmButton_.runAction(new CCScaleTo(1f, 0.1f));
        // After 2 s the board slides to the analysis panel by itself, and the toggle is enabled at
        // the same moment.
        yield return new WaitForSeconds(2f);

        StartCoroutine(switchBoard());
        analysisButton_.interactable = true;
        // The level-up board opens only when the wrapper's level is above the club's stored level.
        if (wrapper.level > GM.current.playerClub.level) {
            CMM.current.ui.show<ClubLevelUpBoard>().loadData(oldLevel, oldEnergy, true);
        }
    }

    /// <summary>
    /// Builds the output panel in three passes: settlement cards from the wrapper, then cards
    /// listed in nowCardIds, then reward items. It waits 0.05 s between rows so they appear one
    /// after another.
    /// </summary>
    IEnumerator loadOutputData() {

        isLoadOutputData_ = true;

        var wrapper = setWrapper();

        Vector2 itemPosition = default(Vector2);
        Vector2 itemSplit = default(Vector2);
        int itemColumn = 0;
        // Set to wrapper.cards.Length, counting entries skipped by the continue below, and used as
        // the first grid slot of the nowCardIds pass.
        int cardSlotCount = 0;

        GameObject resultCardItem = null;
        var playerClubData = GM.current.playerClub;

        if (wrapper.cards != null) {
            // Two columns 448 apart starting at (226.4, -22), each row 28 lower: index 3 falls in
            // column 1, row 1, at (674.4, -50).
            itemPosition = new Vector2(226.4f, -22f);
            itemSplit = new Vector2(448, -28);
            itemColumn = 2;

            // One prefab is created per pass and reused for every row in it.
            resultCardItem = CMM.current.ui.createPrefab<GameResultCardItem>();

            cardSlotCount = wrapper.cards.Length;
            for (var index = 0; index < wrapper.cards.Length; ++index) {

                var wrapperItem = wrapper.cards[index];
                // Goals come from the matching baller on team A. If no baller matches, the id is
                // searched in originalCardIds and read from dicMatchStatisticsData_. If neither
                // holds it, the count stays 0.
                var baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                int goalCount = 0;
                if (baller != null) {
                    goalCount = baller.statisticData.goalCount;
                } else {
                    for (int i = 0, length = GM.current.playerClub.originalCardIds.Count; i < length; ++i) {
                        int originalId = GM.current.playerClub.originalCardIds[i];
                        if(originalId == wrapperItem.id &&CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(originalId)) {
                            goalCount = CoreGameManager.current.teamA.dicMatchStatisticsData_[originalId].goalCount;
                        }
                    }
                }

                // A card missing from the player club gets no row, but its index still advances
                // the grid position.
                var nowCard = playerClubData.cards.FirstOrDefault(a => a.id == wrapperItem.id);
                if (nowCard == null) {
                    continue;
                }
                var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, resultCardItem);
                item.loadData(nowCard, goalCount);

                // Animates from the club's stored exp and level to the wrapper's values. It is not
                // awaited, so all card bars run together.
                StartCoroutine(
                    startProgressAnimation<CardLevel>(
                    item, item.expsLoadingBar, item.LV,
                    wrapperItem.exp, nowCard.exp,
                    wrapperItem.level, nowCard.level));

                RectTransform itemRectTransform = item.transform as RectTransform;
                // The newly fielded cards below continue from the slot after the last settlement
                // card in the same content.
                itemRectTransform.anchoredPosition = itemPosition + new Vector2((index % itemColumn) * itemSplit.x, (index / itemColumn) * itemSplit.y);
                // Rows start fully transparent and fade in.
                itemRectTransform.CCSetAllAlpha(0f);
                itemRectTransform.runAction(new CCFadeAllTo(1f, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }
            itemPosition = default(Vector2);
            itemSplit = default(Vector2);
            resultCardItem = null;
        }

        //新上场的卡牌
        if (GM.current.playerClub.nowCardIds.Count > 0) {
            itemPosition = new Vector2(226.4f, -22f);
            itemSplit = new Vector2(448, -28);
            itemColumn = 2;

            resultCardItem = CMM.current.ui.createPrefab<GameResultCardItem>();
            
            for (var index = 0; index < GM.current.playerClub.nowCardIds.Count; ++index) {

                var changeCardId = GM.current.playerClub.nowCardIds[index];
                // Here only a fielded baller gives a goal count; otherwise it stays 0.
                var baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int goalCount = 0;
                if (baller != null) {
                    goalCount = baller.statisticData.goalCount;
                }

                var nowCard = playerClubData.cards.FirstOrDefault(a => a.id == changeCardId);
                if (nowCard == null) {
                    continue;
                }
                var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, resultCardItem);
                item.loadData(nowCard, goalCount);

                // Start and end values both come from the stored card, so the bar shows its
                // current exp without growth and the level-up effect never plays.
                StartCoroutine(
                    startProgressAnimation<CardLevel>(
                    item, item.expsLoadingBar, item.LV,
                    nowCard.exp, nowCard.exp,
                    nowCard.level, nowCard.level));

                RectTransform itemRectTransform = item.transform as RectTransform;
                // With 5 settlement cards, the first new card takes slot 5: column 1, row 2.
                var slot = cardSlotCount + index;
                itemRectTransform.anchoredPosition = itemPosition + new Vector2((slot % itemColumn) * itemSplit.x, (slot / itemColumn) * itemSplit.y);
                itemRectTransform.CCSetAllAlpha(0f);
                itemRectTransform.runAction(new CCFadeAllTo(1f, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }
            itemPosition = default(Vector2);
            itemSplit = default(Vector2);
            resultCardItem = null;
        }

        // Reward rows are added to outputs_ without setting a position here.
        if (wrapper.items != null) {
            for (var index = 0; index < wrapper.items.Length; ++index) {
                var itemRowData = wrapper.items[index];
                CMM.current.ui.show<GameResultItem>(outputs_).loadData(itemRowData);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// Builds one row per statistic, comparing the wrapper's our and their data. Nothing is added
    /// if either side is null, though the flag is still set.
    /// </summary>
    IEnumerator loadAnalysisData() {
        isLoadAnalysisData_ = true;

        var wrapper = setWrapper();
        if (wrapper.our != null && wrapper.their != null) {
            // Single column starting at y 111, each row 37 lower: index 2 sits at y 37.
            Vector2 itemPosition = new Vector2(0, 111f);
            Vector2 itemSplit = new Vector2(0f, -37f);
            int itemColumn = 1;

            // Rows follow the order in which MatchData.NameKeys enumerates its keys, and each
            // key's value is the label shown.
            var names = MatchData.NameKeys.Keys.ToArray();

            var itemPrefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
            for (var index = 0; index < names.Length; ++index) {
                var nameKey = names[index];

                string myValue;
                string otherValue;

                // Float stats are treated as ratios: scaled by 100, clamped to 0..100 and printed
                // with no decimals, so 0.456 shows 46% and 1.2 shows 100%. Other stats are read as
                // int and printed as they are.
                if (wrapper.our.isType<float>(nameKey)) {

                    var firstValue = wrapper.our.getValue<float>(nameKey) * 100;
                    if (firstValue > 100) {
                        firstValue = 100;
                    } else if (firstValue < 0) {
                        firstValue = 0;
                    }
                    var otherFirstValue = wrapper.their.getValue<float>(nameKey) * 100;
                    if (otherFirstValue > 100) {
                        otherFirstValue = 100;
                    } else if (otherFirstValue < 0) {
                        otherFirstValue = 0;
                    }
                    myValue = string.Format("{0:f0}%", firstValue);
                    otherValue = string.Format("{0:f0}%", otherFirstValue);
                } else {
                    myValue = string.Format("{0}", wrapper.our.getValue<int>(nameKey));
                    otherValue = string.Format("{0}", wrapper.their.getValue<int>(nameKey));
                }

                var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, itemPrefab);
                item.loadData(MatchData.NameKeys[nameKey], myValue, otherValue);
                // Even-indexed rows have their background turned off, giving alternate row
                // shading.
                if (index % 2 == 0) {
                    item.bgEnable = false;
                }

                RectTransform itemRectTransform = item.transform as RectTransform;
                itemRectTransform.anchoredPosition = itemPosition + new Vector2((index % itemColumn) * itemSplit.x, (index / itemColumn) * itemSplit.y);
                itemRectTransform.CCSetAllAlpha(0f);
                itemRectTransform.runAction(new CCFadeAllTo(1f, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }
        }
    }
    
    /// <summary>
    /// Card version of the bar animation. It keeps the last level entry reached and plays the row's
    /// loadFX when that level is above the starting one. An early exit for a maxed level skips the
    /// effect.
    /// </summary>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp,
        float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new() {

        lvText.text = "LV" + oldLevel.ToString();

        var clubLevels = CCEntityFactory.createBySource<T>();

        T currentEntiyLevel = null;
        // Walks one level per pass from oldLevel up to currentLevel, animating one bar segment per
        // level. Example: oldLevel 3, oldExp 40, currentLevel 5, currentExp 20 with a level 3
        // threshold of 100. Level 3 passes (100, 40), level 4 passes (its threshold, 0), level 5
        // passes (20, 0), and the loop ends.
        for (var index = 0; ; ++index) {

            var newLevel = oldLevel + index;

            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            // No entry for this level means the table has none higher, so the bar is shown full
            // with a localized label and the coroutine ends.
            if (currentEntiyLevel == null) {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;
            // The same full display is used when the starting exp already reaches this level's
            // threshold.
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp) {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            // Snaps the bar to the starting exp before the animated segment.
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);

            // Only the first segment is preceded by a 0.25 s pause.
            if (index == 0) {
                yield return new WaitForSeconds(0.25f);
            }

            var currentExp2 = currentExp;
            var oldExp2 = oldExp;
            // Levels passed through fill to their threshold. Every level after the first starts
            // from 0; only the first keeps oldExp.
            if (newLevel < currentLevel) {
                currentExp2 = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel) {
                    oldExp2 = 0;
                }
            } else if (newLevel != oldLevel) {
                oldExp2 = 0;
            }
            // Awaited so the segments play strictly one after another.
            yield return StartCoroutine(loadingBar.setAnimationValue(currentExp2, oldExp2,
                currentEntiyLevel.levelUpExp));

            // Stops after the target level's segment has played.
            if (currentLevel <= newLevel) {
                break;
            }
        }
        // A card going from level 3 to 5 ends on entry 5, so loadFX plays; a card that stays at 3
        // does not.
        if (currentEntiyLevel.id > oldLevel) {
            cardItem.loadFX();
        }
    }

    /// <summary>
    /// Same level-by-level walk as the card overload, without keeping the final level or playing an
    /// effect; used for the club bar.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp,
        float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new() {

        lvText.text = "LV" + oldLevel.ToString();

        var clubLevels = CCEntityFactory.createBySource<T>();

        for (var index = 0; ; ++index) {

            var newLevel = oldLevel + index;

            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null) {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp) {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);

            if (index == 0) {
                yield return new WaitForSeconds(0.25f);
            }

            var currentExp2 = currentExp;
            var oldExp2 = oldExp;
            if (newLevel < currentLevel) {
                currentExp2 = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel) {
                    oldExp2 = 0;
                }
            } else if (newLevel != oldLevel) {
                oldExp2 = 0;
            }
            yield return StartCoroutine(loadingBar.setAnimationValue(currentExp2, oldExp2,
                currentEntiyLevel.levelUpExp));

            if (currentLevel <= newLevel) {
                break;
            }
        }
    }

    /// <summary>
    /// The click sound plays at once while the scene change waits in the coroutine.
    /// </summary>
    public void confirmClick() {
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Waits for the end of the frame. If a wrapper is delivered, it calls syncToMemory on it and
    /// clears the delivery. The loading board then stays up 0.7 s before the Community scene loads.
    /// </summary>
    public IEnumerator confirmOK() {
        yield return new WaitForEndOfFrame();
        var wrapper = setWrapper();
        if (wrapper != null) {
            wrapper.syncToMemory();
            GM.current.clearDelivery();
        }

        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    /// <summary>
    /// Set for the length of a slide. A call made during that time returns at once, so clicks
    /// mid-slide are ignored.
    /// </summary>
    bool isSwitchBoardBusy = false;
    protected void switchBoardClick() {
        StartCoroutine(switchBoard());
    }

    public IEnumerator switchBoard() {

        if (isSwitchBoardBusy) {
            yield break;
        }
        isSwitchBoardBusy = true;

        // Both panels must be active while one slides out and the other slides in.
        cardExpsContent_.gameObject.SetActive(true);
        analysisContent_.gameObject.SetActive(true);

        if (isCardExpsContentShow) {
            isCardExpsContentShow = false;

            // The card panel slides left by its own width, while the analysis panel is placed one
            // width to the right and eased to the origin, both over 0.5 s.
            cardExpsContent_.runActions(new CCEaseExponentialOut(new CCMoveByAP(new Vector2(-cardExpsContent_.rect.width, 0f), 0.5f)));
            analysisContent_.anchoredPosition = new Vector2(analysisContent_.rect.width, 0f);
            analysisContent_.runActions(new CCEaseExponentialOut(new CCMoveToAP(new Vector2(0f, 0f), 0.5f)));
            // The toggle's label is set to a different localized key for each direction.
            analysisButtonText_.text = l.localize("战利品");

            yield return new WaitForSeconds(0.1f);
            // Analysis rows are built once, 0.1 s into the first slide toward them.
            if (!isLoadAnalysisData_) {
                StartCoroutine(loadAnalysisData());
            }

            // After the slide, 0.6 s in all, the panel that moved off screen is deactivated.
            yield return new WaitForSeconds(0.5f);
            cardExpsContent_.gameObject.SetActive(false);
            analysisContent_.gameObject.SetActive(true);
        } else {
            isCardExpsContentShow = true;

            cardExpsContent_.runActions(new CCEaseExponentialOut(new CCMoveToAP(new Vector2(0f, 0f), 0.5f)));
            analysisContent_.runActions(new CCEaseExponentialOut(new CCMoveToAP(new Vector2(analysisContent_.rect.width, 0f), 0.5f)));
            analysisButtonText_.text = l.localize("数据统计");

            yield return new WaitForSeconds(0.1f);

            // Builds the output rows only if no earlier call has started them.
            if (!isLoadOutputData_) {
                StartCoroutine(loadOutputData());
            }

            yield return new WaitForSeconds(0.5f);
            cardExpsContent_.gameObject.SetActive(true);
            analysisContent_.gameObject.SetActive(false);
        }

        isSwitchBoardBusy = false;
    }

    /// <summary>
    /// Default source is the delivery held by GM.current. loadDataByAniamtion reads it without a
    /// null check; confirmOK checks it.
    /// </summary>
    public virtual MatchSettlementWrapper setWrapper() {
        return GM.current.getDelivery<MatchSettlementWrapper>();
    }

    /// <summary>
    /// Empty by default; derived boards fill in per-match display here.
    /// </summary>
    public virtual void setSmallMatchData() {
    }
}
