/*
 * Builds a young cup match result board and animates it, reading the delivered
 * YoungCupMatchOutputWrapper, the live playerClub values and the match statistics in
 * CoreGameManager.current. loadData starts one coroutine. It fills both club panels, the scores
 * and the goal timeline, reveals the stars, runs the club exp and money count-ups, and awaits the
 * reward and card-experience rows. It then calls switchBoard, which loads the analysis rows. Two
 * load-once flags and a busy flag stop content being built twice or switched mid-transition.
 * confirmOK syncs the wrapper, then loads the Community scene or leaves a ClubLevelUpBoard open.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class YoungCupMatchResultBoard : MonoBehaviour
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

    protected CCLoadingBar clubExps_;

    [SerializeField]

    protected Text money_;

    [SerializeField]

    protected RectTransform cardExpsRealContent_;

    [SerializeField]

    protected RectTransform outputs_;

    [SerializeField]

    protected RectTransform analysisRealContent_;

    [SerializeField]

    protected Text analysisButtonText_;

    [SerializeField]

    protected Button analysisButton_;

    [SerializeField]

    protected RectTransform confirmButton_;

    [SerializeField]

    protected Image[] stars_;

    [SerializeField]

    protected GameObject[] starsParticleSystem_;

    [SerializeField]

    protected GameObject[] resultImageWordFx_;

    [SerializeField]

    protected GameObject GuideFX_;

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

    [SerializeField]
    protected Transform line;

    /// <summary>
    /// Starts true, so the switchBoard call at the end of the load sequence flips to the analysis
    /// side and loads its rows.
    /// </summary>
    private bool isCardExpsContentShow = true;
    /// <summary>
    /// Kept from loadData until confirmOK, which sets it as a delivery after the match wrapper has
    /// been synced and cleared.
    /// </summary>
    private GuideGetYoungCupMatchRewardWrapper guideGetYoungCupMatchRewardWrapper_ = null;
    /// <summary>
    /// Set for the whole of a switchBoard run so repeated clicks during its 0.6 second wait are
    /// ignored.
    /// </summary>
    private bool isSwitchBoardBusy = false;

    private void Awake()
    {
        // confirmButton_ is stored as a RectTransform for its scale animation, so the Button is
        // fetched from the same object here.
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
    }

    /// <summary>
    /// Both flags are set at the start of their load coroutines, not at the end, so a second
    /// request while rows are still appearing is already blocked.
    /// </summary>
    private bool isLoadOutputData_ = false;
    private bool isLoadAnalysisData_ = false;
    public void loadData(GuideGetYoungCupMatchRewardWrapper guideGetYoungCupMatchRewardWrapper)
    {
        // A null argument leaves any guide wrapper stored by an earlier call in place.
        if (guideGetYoungCupMatchRewardWrapper != null)
        {
            guideGetYoungCupMatchRewardWrapper_ = guideGetYoungCupMatchRewardWrapper;
        }
        StartCoroutine(loadDataByAniamtion());
    }

    private IEnumerator loadDataByAniamtion()
    {
        // Confirm stays hidden and analysis stays disabled until the output rows have finished
        // loading at the end of this coroutine.
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;
        UIExtend.CCFindInParents<GameResultItem>(transform);

        YoungCupMatchOutputWrapper youngCupMatchOutputWrapper = GM.current.getDelivery<YoungCupMatchOutputWrapper>();

        // The player's border prefab is chosen by borderId; the opponent below always uses border
        // prefab 0.
        GameObject borderPrefabOur = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId.ToString());
        clubBorderA_ = Instantiate<GameObject>(borderPrefabOur);
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);
        BorderAvter borderAvterOur = clubBorderA_.GetComponent<BorderAvter>();
        borderAvterOur.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        borderAvterOur.loadWorldRank(-99, -99);
        clubNameOur_.text = GM.current.playerClub.name;
        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;
        scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(youngCupMatchOutputWrapper.ourGoal);

        // Integer division of the floored seconds gives whole minutes, so any time from 5340 to
        // 5399 seconds is shown as 90'; for example, 5390 floors to 89 minutes.
        if (Mathf.FloorToInt(CoreGameManager.current.showGameTime) / 60 == 89)
        {
            closerTime_.text = "90'";
        }
        else
        {
            closerTime_.text = CCMath.TimeSecondToMMSS(CoreGameManager.current.showGameTime) + "'";
        }

        // Each goal time becomes a ball on the timeline line, with team A above the line at y 12.5
        // and team B below it at y -12.5.
        foreach (float scoreTime in CoreGameManager.current.matchScoreTimeTeamA)
        {
            GameBall ball = CMM.current.ui.show<GameBall>(line);
            ball.transform.SetParent(line);
            // The goal's share of the shown game time is spread over 500 units, then shifted by
            // -195, so x runs from -195 to 305; a goal at the halfway time lands at 250 - 195 =
            // 55.
            float x = scoreTime / CoreGameManager.current.showGameTime * 500f + 110f - 305f;
            ball.transform.localPosition = new Vector3(x, 12.5f, 0f);
        }
        foreach (float scoreTime in CoreGameManager.current.matchScoreTimeTeamB)
        {
            GameBall ball = CMM.current.ui.show<GameBall>(line);
            ball.transform.SetParent(line);
            float x = scoreTime / CoreGameManager.current.showGameTime * 500f + 110f - 305f;
            ball.transform.localPosition = new Vector3(x, -12.5f, 0f);
        }

        // Only a strict win plays the win sound; a draw plays the fail sound.
        if (youngCupMatchOutputWrapper.ourGoal > youngCupMatchOutputWrapper.npcGoal)
        {
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1f;
        }
        else
        {
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1f;
        }

        CupMatchSmall cupMatchSmall = CCEntityFactory.create<CupMatchSmall>(youngCupMatchOutputWrapper.careerSmallId);
        GameObject borderPrefabVS = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/0");
        clubBorderB_ = Instantiate<GameObject>(borderPrefabVS);
        clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);
        BorderAvter borderAvterVS = clubBorderB_.GetComponent<BorderAvter>();
        borderAvterVS.load(cupMatchSmall.badgeId, MatchType.None, true, false, true);
        borderAvterVS.loadWorldRank(-1, -99);
        clubNameVS_.text = cupMatchSmall.name;
        scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(youngCupMatchOutputWrapper.npcGoal);
        clubNameB_.text = cupMatchSmall.name;
        teamNameVS_.text = cupMatchSmall.name;

        // All three result word effects are hidden first so exactly one is shown by the star count
        // below.
        resultImageWordFx_[0].SetActive(false);
        resultImageWordFx_[1].SetActive(false);
        resultImageWordFx_[2].SetActive(false);

        int starCount = GM.current.playerClub.youngStars;
        foreach (Image star in stars_)
        {
            star.gameObject.SetActive(false);
        }

        // Positive star counts show effect 0, zero shows effect 2 and negative counts show effect
        // 1. Stars are capped at three, each showing its particle object 0.15 seconds before its
        // image.
        if (starCount > 0)
        {
            resultImageWordFx_[0].SetActive(true);
            for (int i = 0; i < starCount && i < 3; i++)
            {
                starsParticleSystem_[i].SetActive(true);
                yield return new WaitForSeconds(0.15f);
                stars_[i].gameObject.SetActive(true);
            }
        }
        else if (starCount == 0)
        {
            resultImageWordFx_[2].SetActive(true);
        }
        else
        {
            resultImageWordFx_[1].SetActive(true);
        }

        PlayerClubData playerClub = GM.current.playerClub;
        // The wrapper's exp and level are the new values and playerClub's are the old ones,
        // because the wrapper is only synced in confirmOK; this animation runs alongside the rest
        // of the sequence.
        StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, clubLV_, (float)youngCupMatchOutputWrapper.exp, (float)playerClub.exp, youngCupMatchOutputWrapper.level, playerClub.level));
        // Counts up from 0 to the money gained, the wrapper total minus the club's current money.
        CCAnimationExtend.startProgressAnimation(money_, 0, youngCupMatchOutputWrapper.money - playerClub.money, 10, 0.04f);

        if (!isLoadOutputData_)
        {
            // Awaited, so confirm and switchBoard only start after every card and item row has
            // appeared.
            yield return StartCoroutine(loadOutputData());
        }

        confirmButton_.gameObject.SetActive(true);
        confirmButton_.localScale = Vector3.zero;
        // Confirm was zeroed in scale just above, so this action grows it into view.
        TransformExtend.runAction(confirmButton_, new CCScaleTo(1f, 0.1f));
        StartCoroutine(switchBoard());
        analysisButton_.interactable = true;
    }

    private IEnumerator loadOutputData()
    {
        isLoadOutputData_ = true;
        YoungCupMatchOutputWrapper youngCupMatchOutputWrapper = GM.current.getDelivery<YoungCupMatchOutputWrapper>();
        PlayerClubData playerClubData = GM.current.playerClub;
        Card[] teamALineupCards = youngCupMatchOutputWrapper.cards;

        if (teamALineupCards != null)
        {
            Vector2 lineOffsetBegin = new Vector2(226.4f, -22f);
            Vector2 lineOffsetEnd = new Vector2(448f, -28f);
            int columns = 2;
            // The prefab is created once and passed to each show call below.
            GameObject original = CMM.current.ui.createPrefab<GameResultCardItem>();
            // The index i fixes each row's grid slot, so cards skipped by either continue still
            // use up a slot and leave a gap.
            for (int i = 0; i < teamALineupCards.Length; i++)
            {
                Card wrapperItem = teamALineupCards[i];
                // When the result holds card id 242, 233 or 285 and the club does not own it, that
                // card is listed among the rewards instead of getting an experience row.
                if (playerClubData.cards.FirstOrDefault(a => a.id == 242) == null && wrapperItem.id == 242
                    || (playerClubData.cards.FirstOrDefault(a => a.id == 233) == null && wrapperItem.id == 233
                    || playerClubData.cards.FirstOrDefault(a => a.id == 285) == null && wrapperItem.id == 285))
                {
                    CMM.current.ui.show<GameResultItem>(outputs_).loadData(wrapperItem);
                    continue;
                }

                // Goal counts come from the baller still on team A. A card no longer in the lineup
                // falls back to the team's per-card statistics, looked up through originalCardIds.
                Baller SelectedBaller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                int changegoalcount = 0;
                if (SelectedBaller != null)
                {
                    changegoalcount = SelectedBaller.statisticData.goalCount;
                }
                else
                {
                    for (int j = 0, count = GM.current.playerClub.originalCardIds.Count; j < count; j++)
                    {
                        int temp = GM.current.playerClub.originalCardIds[j];
                        if (temp == wrapperItem.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(temp))
                        {
                            changegoalcount = CoreGameManager.current.teamA.dicMatchStatisticsData_[temp].goalCount;
                        }
                    }
                }

                // Lineup cards the club does not hold get no row.
                Card card = playerClubData.cards.FirstOrDefault(a => a.id == wrapperItem.id);
                if (card == null)
                {
                    continue;
                }

                GameResultCardItem gameResultCardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, original);
                gameResultCardItem.loadData(card, changegoalcount);
                // Passes the wrapper's exp and level as the new values and the club card's as the
                // old ones, as the club bar above does.
                StartCoroutine(startProgressAnimation<CardLevel>(gameResultCardItem, gameResultCardItem.expsLoadingBar, gameResultCardItem.LV, (float)wrapperItem.exp, (float)card.exp, wrapperItem.level, card.level));
                RectTransform rectTransform = gameResultCardItem.transform as RectTransform;
                // Two columns 448 apart and rows 28 apart from (226.4, -22); for example, i = 3
                // lands at (674.4, -50).
                rectTransform.anchoredPosition = lineOffsetBegin + new Vector2(i % columns * lineOffsetEnd.x, i / columns * lineOffsetEnd.y);
                UIExtend.CCSetAllAlpha(rectTransform, 0f);
                TransformExtend.runAction(rectTransform, new CCFadeAllTo(1f, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }

        // Cards in nowCardIds get rows with no exp change: old and new exp and level are the same,
        // so their bars only show the current state.
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            Vector2 lineOffsetBegin = new Vector2(226.4f, -22f);
            Vector2 lineOffsetEnd = new Vector2(448f, -28f);
            int columns = 2;
            GameObject original = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0, count = GM.current.playerClub.nowCardIds.Count; i < count; i++)
            {
                int changeCardId = GM.current.playerClub.nowCardIds[i];
                Baller baller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int changegoalcount = 0;
                if (baller != null)
                {
                    changegoalcount = baller.statisticData.goalCount;
                }

                Card card = playerClubData.cards.FirstOrDefault(a => a.id == changeCardId);
                if (card == null)
                {
                    continue;
                }

                GameResultCardItem gameResultCardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, original);
                gameResultCardItem.loadData(card, changegoalcount);
                StartCoroutine(startProgressAnimation<CardLevel>(gameResultCardItem, gameResultCardItem.expsLoadingBar, gameResultCardItem.LV, (float)card.exp, (float)card.exp, card.level, card.level));
                RectTransform rectTransform = gameResultCardItem.transform as RectTransform;
                // The index continues after the lineup slots, so these rows follow the lineup rows
                // above.
                int slot = i + (teamALineupCards != null ? teamALineupCards.Length : 0);
                rectTransform.anchoredPosition = lineOffsetBegin + new Vector2(slot % columns * lineOffsetEnd.x, slot / columns * lineOffsetEnd.y);
                UIExtend.CCSetAllAlpha(rectTransform, 0f);
                TransformExtend.runAction(rectTransform, new CCFadeAllTo(1f, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }

        // Reward items go to outputs_, next to any reward cards added from the lineup loop.
        if (youngCupMatchOutputWrapper.items != null)
        {
            for (int c = 0; c < youngCupMatchOutputWrapper.items.Length; c++)
            {
                var wrapperItem = youngCupMatchOutputWrapper.items[c];
                CMM.current.ui.show<GameResultItem>(outputs_).loadData(wrapperItem);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    private IEnumerator loadAnalysisData()
    {
        isLoadAnalysisData_ = true;
        YoungCupMatchOutputWrapper youngCupMatchOutputWrapper = GM.current.getDelivery<YoungCupMatchOutputWrapper>();
        // With no wrapper or either side's statistics, no analysis rows are built, though the load
        // flag is already set so no later retry happens.
        if (youngCupMatchOutputWrapper == null || youngCupMatchOutputWrapper.our == null || youngCupMatchOutputWrapper.their == null)
        {
            yield break;
        }

        Vector2 lineOffsetBegin = new Vector2(0f, 111f);
        Vector2 lineOffsetEnd = new Vector2(0f, -37f);
        int columns = 1;
        // Row order follows the key order of MatchData.NameKeys, whose values are passed as the
        // row labels.
        string[] strs = MatchData.NameKeys.Keys.ToArray();
        GameObject original = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
        for (int b = 0; b < strs.Length; b++)
        {
            string key = strs[b];
            // These two keys get no row, but their index b is still used, so their slot stays
            // empty and the background alternation is not reset.
            if (key == "passSuccessRate" || key == "ballRate")
            {
                continue;
            }

            string str1;
            string str2;
            if (youngCupMatchOutputWrapper.our.isType<float>(key))
            {
                // Float statistics are treated as fractions, scaled to percent and clamped to
                // 0..100; for example, 0.634 is shown as 63% and 1.2 as 100%.
                float process = youngCupMatchOutputWrapper.our.getValue<float>(key) * 100f;
                if (process > 100f)
                {
                    process = 100f;
                }
                else if (process < 0f)
                {
                    process = 0f;
                }
                float processVS = youngCupMatchOutputWrapper.their.getValue<float>(key) * 100f;
                if (processVS > 100f)
                {
                    processVS = 100f;
                }
                else if (processVS < 0f)
                {
                    processVS = 0f;
                }
                str1 = string.Format("{0:f0}%", process);
                str2 = string.Format("{0:f0}%", processVS);
            }
            else
            {
                // Any key that is not a float is read and shown as an int.
                str1 = string.Format("{0}", youngCupMatchOutputWrapper.our.getValue<int>(key));
                str2 = string.Format("{0}", youngCupMatchOutputWrapper.their.getValue<int>(key));
            }

            GameResultAnalysisItem gameResultAnalysisItem = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, original);
            gameResultAnalysisItem.loadData(MatchData.NameKeys[key], str1, str2);
            // Rows with even b have their background turned off, giving alternating stripes.
            if (b % 2 == 0)
            {
                gameResultAnalysisItem.bgEnable = false;
            }
            RectTransform rectTransform = gameResultAnalysisItem.transform as RectTransform;
            // One column, so x stays 0 and each row sits 37 units below the last, starting at y
            // 111.
            rectTransform.anchoredPosition = lineOffsetBegin + new Vector2(b % columns * lineOffsetEnd.x, b / columns * lineOffsetEnd.y);
            UIExtend.CCSetAllAlpha(rectTransform, 0f);
            TransformExtend.runAction(rectTransform, new CCFadeAllTo(1f, 0.1f));
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Steps level by level from oldLevel up to currentLevel, animating each level's bar; if the
    /// card ends above its old level, its level-up effect is shown.
    /// </summary>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel ,new()
    {
        lvText.text = "LV" + oldLevel.ToString();

		T[] clubLevels = CCEntityFactory.createBySource<T> ();
		// currentEntiyLevel is declared outside the loop so the final level reached can be checked
		// after it.
		var i = 0; var newLevel = 0; T currentEntiyLevel = null;
        do
        {
            newLevel = oldLevel + i;
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            // A missing level entry or exp already at the cap shows the localized text, fills the
            // bar and stops before any effect.
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id.ToString();

            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            // The bar first shows the old exp against this level's cap, with a 0.25 second pause
            // on the first level only.
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }

            float current = currentExp;
            float old = oldExp;

            // Levels below the target fill to their cap and the target level fills to currentExp.
            // Only the first level starts from oldExp; later ones start from 0. For example, from
            // level 3 with 40 exp to level 5 with 20 exp, the bar runs 40 to the cap, then 0 to
            // the cap, then 0 to 20.
            if (newLevel < currentLevel)
            {
                current = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    old = 0f;
                }
            }
            else if (newLevel != oldLevel)
            {
                old = 0f;
            }

            // Awaited so the levels animate one after another rather than all at once.
            yield return StartCoroutine(loadingBar.setAnimationValue(current, old, currentEntiyLevel.levelUpExp));
            i++;
        }
        while (currentLevel > newLevel);

        // Only the card overload shows the effect, once the last animated level is above the
        // starting one.
        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }
    }
    /// <summary>
    /// Same level stepping as the card overload, used for the club bar, with no effect at the end.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel ,new()
    {
        lvText.text = "LV" + oldLevel.ToString();

		T[] clubLevels = CCEntityFactory.createBySource<T> ();
		var i = 0; var newLevel = 0;
        do
        {
            newLevel = oldLevel + i;
            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id.ToString();

            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }

            float current = currentExp;
            float old = oldExp;

            if (newLevel < currentLevel)
            {
                current = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    old = 0f;
                }
            }
            else if (newLevel != oldLevel)
            {
                old = 0f;
            }

            yield return StartCoroutine(loadingBar.setAnimationValue(current, old, currentEntiyLevel.levelUpExp));
            i++;
        }
        while (currentLevel > newLevel);
    }

    public IEnumerator switchBoard()
    {
        // The click sound plays even when a switch in progress causes an early return.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy)
        {
            yield break;
        }
        isSwitchBoardBusy = true;

        // Each side loads its rows only the first time it is shown; later switches only change the
        // button text and wait.
        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            analysisButtonText_.text = l.localize("战利品");
            yield return new WaitForSeconds(0.1f);

            if (!isLoadAnalysisData_)
            {
                StartCoroutine(loadAnalysisData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            isCardExpsContentShow = true;
            analysisButtonText_.text = l.localize("数据统计");
            yield return new WaitForSeconds(0.1f);

            if (!isLoadOutputData_)
            {
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }

        isSwitchBoardBusy = false;
    }

    public void confirmClick()
    {
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    public IEnumerator confirmOK()
    {
        // Waiting for the end of the frame lets the click finish before boards are shown or the
        // scene changes.
        yield return new WaitForEndOfFrame();

        YoungCupMatchOutputWrapper wrapper = GM.current.getDelivery<YoungCupMatchOutputWrapper>();
        bool isUnity = true;
        bool isClueLevelUp = false;
        // A higher level in the wrapper than on the club opens the level-up board and stops the
        // scene load below.
        if (wrapper != null && wrapper.level > GM.current.playerClub.level)
        {
            isUnity = false;
            isClueLevelUp = true;
            ClubLevelUpBoard board = CMM.current.ui.show<ClubLevelUpBoard>();
            board.loadFlagOfNeedLoadScene(false);
            board.loadYoungCupInfo(wrapper, MatchType.YoungCup);
            board.loadData(wrapper.level, wrapper.energy, true);
        }

        if (wrapper != null)
        {
            // The wrapper is synced and cleared after the level comparison above, which needs the
            // club's level before syncing.
            wrapper.syncToMemory();
            GM.current.clearDelivery();
        }

        // The guide wrapper is set only after clearDelivery has run.
        if (guideGetYoungCupMatchRewardWrapper_ != null)
        {
            GM.current.setDelivery<GuideGetYoungCupMatchRewardWrapper>(guideGetYoungCupMatchRewardWrapper_);
        }

        // Without a level-up, the loading board gets 0.7 seconds on screen before the Community
        // scene loads.
        if (isUnity)
        {
            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield break;
        }

        if (wrapper.cupYoung > 2 && !isClueLevelUp)
        {
            CMM.current.ui.show<GuideShowContextSpeak>().showMessage("Boss太棒啦！我们获得了冠军！接下来是颁奖典礼，让我们尽情庆祝吧！", 596);
            // Either way this board closes itself and the level-up board stays open.
            UIExtend.CCClose(transform, true);
        }
        else
        {
            UIExtend.CCClose(transform, true);
        }
    }
}
