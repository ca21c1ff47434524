/*
 * Builds the post-match result screen for a qualify challenge from the delivered
 * GetLaunchQualifyChallengeResult, the player's club and the live match statistics in
 * CoreGameManager. loadData starts one coroutine that fills both club headers, places goal markers
 * on a timeline, picks the first lineup card able to star up or wear armor, shows the result word,
 * and starts the club experience bar. It then waits for the loot view (card experience bars and
 * reward items) before revealing the confirm button and calling switchBoard. switchBoard toggles
 * between the loot view and a statistics view, loading each at most once through flags. confirmOK
 * writes the result back to memory, clears the delivery and loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniLinq;

public class QualifyMatchResultBoard : MonoBehaviour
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
    protected Text cupNumbers_;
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
    [SerializeField]
    protected Button starUpBtn_;
    [SerializeField]
    protected GameObject starUpFx_;
    [SerializeField]
    protected Button tiShengBtn_;
    [SerializeField]
    protected GameObject tiShengFx_;
    [SerializeField]
    protected Button shengJieBtn_;
    [SerializeField]
    protected GameObject shengJieFx_;
    [SerializeField]
    protected Image logoImage_;
    [SerializeField]
    protected Button shareButton_;

    protected QualifyChallengersClub qualifyClub_;
    int tmpCupNumbers_;
    /// <summary>
    /// Stays -99 when no card qualifies; otherwise it is an index into the cards array sorted in
    /// loadDataByAniamtion, not the raw lineup order, and clickStarPromoteCard copies it into GM
    /// unchanged.
    /// </summary>
    private int StarPromoteCard = -99; //返回的最高升星球员索引
    /// <summary>
    /// Like StarPromoteCard, this is -99 until a card is found and then indexes the same sorted
    /// array.
    /// </summary>
    private int clothWearCard_ = -99;//返回的最高可进阶的球员索引
    private bool isStarStone_;
    private bool isClothWear_;
    /// <summary>
    /// The two goal counts are kept so confirmOK can tell a loss or draw (ourGoal_ &lt;= npcGoal_)
    /// after the delivery has been cleared.
    /// </summary>
    private int ourGoal_;
    private int npcGoal_;
    /// <summary>
    /// Each view loader sets its flag on its first line, so the flag is already true while it is
    /// still running and a second start is refused.
    /// </summary>
    private bool isLoadOutputData_;
    private bool isLoadAnalysisData_;
    /// <summary>
    /// Starts true so that the switchBoard call at the end of loading flips it to false and opens
    /// the statistics view.
    /// </summary>
    private bool isCardExpsContentShow = true;
    /// <summary>
    /// Set for roughly 0.6 seconds per switch so quick repeated clicks are ignored.
    /// </summary>
    private bool isSwitchBoardBusy;

    /// <summary>
    /// The three hint effects start hidden; loadDataByAniamtion turns the star-up or armor effects
    /// on only when a matching card exists.
    /// </summary>
    void Awake()
    {
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);

        // confirmButton_ is kept as a RectTransform for scaling, so its Button is fetched from the
        // same object.
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
        starUpFx_.gameObject.SetActive(false);
        tiShengFx_.gameObject.SetActive(false);
        shengJieFx_.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Needs GM.current.playerClub.qualifyChallengers and the delivered match result to be present
    /// before it is called, since the coroutine reads both without waiting.
    /// </summary>
    public void loadData()
    {
        qualifyClub_ = GM.current.playerClub.qualifyChallengers;

        StartCoroutine(loadDataByAniamtion());
    }

    /// <summary>
    /// Runs in stages: hides the confirm button and disables the analysis button, fills both sides,
    /// then waits only for the loot view before re-enabling them.
    /// </summary>
    IEnumerator loadDataByAniamtion()
    {
        var gamePlayer = UIExtend.CCFindInParents<GameResultItem>(transform);
        // 基础信息
        var matchResult = GM.current.getDelivery<GetLaunchQualifyChallengeResult>();
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;

        // 球队A
        var borderA = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorderA_ = GameObject.Instantiate(borderA);
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);
        BorderAvter borderAvtarA = clubBorderA_.GetComponent<BorderAvter>();
        borderAvtarA.load(GM.current.playerClub.badgeId, MatchType.None);
        borderAvtarA.loadWorldRank(-99, -99);
        clubNameOur_.text = GM.current.playerClub.name;
        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;
        scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(matchResult.ourGoal);
        closerTime_.text = "90'";

        //比赛进下球
        foreach (float timer in CoreGameManager.current.matchScoreTimeTeamA)
        {
            GameBall goalMarker = CMM.current.ui.show<GameBall>(line);
            goalMarker.transform.SetParent(line);
            // Maps a goal time onto the timeline, from -195 at time 0 to 305 at showGameTime.
            // Example: timer 45 with showGameTime 90 gives 0.5 * 500 + 110 - 305 = 55.
            float x = timer / (float)CoreGameManager.current.showGameTime * 500f + 110f - 305;
            // Team A markers sit at y 12.5 and team B markers at -12.5, so the two sides' goals
            // form two rows on the same line.
            Vector3 position = new Vector3(x, 12.5f, 0);
            goalMarker.transform.localPosition = position;
        }
        foreach (float timer in CoreGameManager.current.matchScoreTimeTeamB)
        {
            GameBall goalMarker = CMM.current.ui.show<GameBall>(line);
            goalMarker.transform.SetParent(line);
            float x = timer / (float)CoreGameManager.current.showGameTime * 500f + 110f - 305;
            Vector3 position = new Vector3(x, -12.5f, 0);
            goalMarker.transform.localPosition = position;
        }

        //球员升星物品判断
        Card[] cards = GM.current.playerClub.getTeamALineupCards().OrderByDescending(a => a.footballerPosition1).ThenByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();
        for (int i = 0; i < cards.Length; i++)
        {
            // Cards at star 5 are skipped. For the rest, the soul stone count the player owns for
            // that card id (0 when absent) is compared with the CardStarEvolution row that matches
            // both the displayed FIFA ability and the current star.
            if (cards[i].star < 5)
            {
                int needNumber;
                int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
                var item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
                int itemNumber = item == null ? 0 : item.number;
                needNumber = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == cards[i].star).soulStoneCount;

                // Example: 30 stones held against a need of 20 qualifies, so the loop stops on the
                // first such card and its index is stored.
                if (itemNumber >= needNumber)
                {
                    StarPromoteCard = i;//记录球员索引
                    isStarStone_ = true;
                    break;
                }
            }
        }
        // Without a qualifying card the button is only tinted black; it stays clickable, and
        // clickStarPromoteCard then shows a message instead.
        if (isStarStone_ != true)
        {
            starUpBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            starUpFx_.gameObject.SetActive(true);
        }

        //服饰位判断
        for (int c = 0; c < cards.Length; c++)
        {
            // calArmor is called before the check, so isHasArmorNoWear is evaluated on freshly
            // computed armor for each card until the first hit.
            cards[c].calArmor();
            if (cards[c].isHasArmorNoWear())
            {
                isClothWear_ = true;
                clothWearCard_ = c;
                break;
            }
        }
        if (isClothWear_ != true)
        {
            tiShengBtn_.GetComponent<Image>().color = Color.black;
            shengJieBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            tiShengFx_.gameObject.SetActive(true);
            shengJieFx_.gameObject.SetActive(true);
        }

        ourGoal_ = matchResult.ourGoal;
        npcGoal_ = matchResult.enemyGoal;
        // On a win, outputs_ is emptied before loadOutputData adds reward items to it, and no
        // listeners are added to the star-up and promote buttons. Only a loss or draw wires those
        // buttons.
        if (matchResult.ourGoal > matchResult.enemyGoal)
        {
            UIExtend.CCRemoveAllChildren(outputs_);
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1f;
        }
        else
        {
            starUpBtn_.onClick.AddListener(clickStarPromoteCard);
            tiShengBtn_.onClick.AddListener(clickPromoteCard);
            shengJieBtn_.onClick.AddListener(clickPromoteCard);
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1f;
        }


        // 球队B  //资料填写
        if (qualifyClub_.borderId < 25)
        {
            qualifyClub_.borderId = 25;
        }
        var borderB = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(qualifyClub_.borderId, qualifyClub_.clubID));
        clubBorderB_ = GameObject.Instantiate(borderB);
        clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);
        BorderAvter borderAvtarB = clubBorderB_.GetComponent<BorderAvter>();
        borderAvtarB.load(qualifyClub_.badgeId, MatchType.None);
        borderAvtarB.loadWorldRank(qualifyClub_.clubID);
        clubNameVS_.text = qualifyClub_.clubName;
        scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(matchResult.enemyGoal);
        clubNameB_.text = qualifyClub_.clubName;
        teamNameVS_.text = qualifyClub_.clubName;

        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);
        // Goal difference picks the word effect: positive shows index 0, zero shows index 2,
        // negative shows index 1. All three are hidden first so only one is active.
        int scored = matchResult.ourGoal - matchResult.enemyGoal;
        foreach (var star in stars_)
        {
            star.gameObject.SetActive(false);
        }

        if (scored > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (scored == 0)
        {
            resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {
            resultImageWordFx_[1].gameObject.SetActive(true);
        }

        // 更新升级数据
        cupNumbers_.text = matchResult.ourRanking + "(+" + matchResult.up + ")";
        var playerClub = GM.current.playerClub;

        // 俱乐部经验条安排
        StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, clubLV_, matchResult.exp, playerClub.exp, matchResult.level, playerClub.level));

        // Waits for all card rows and reward items to finish their staggered appearance before the
        // confirm button is shown.
        if (!isLoadOutputData_)
        {
            yield return StartCoroutine(loadOutputData());
        }

        confirmButton_.gameObject.SetActive(true);
        // Starts at zero scale so the scale action grows the button into view.
        confirmButton_.localScale = Vector3.zero;
        confirmButton_.runAction(new CCScaleTo(1, 0.1f));
        // switchBoard flips the view flag from its initial true, so the statistics view is loaded
        // here.
        StartCoroutine(switchBoard());
        analysisButton_.interactable = true;
    }

    /// <summary>
    /// Plays a level bar from the old level up to the new one, one configured level per loop pass.
    /// Levels passed on the way animate from that level's levelUpExp down to 0. The old level
    /// animates from currentExp to oldExp. The final level animates from currentExp to oldExp, or
    /// to 0 when it is not the old level. A value of -99 for currentExp is read as 0.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        if (currentExp == -99)
        {
            currentExp = 0;
        }

        lvText.text = "LV" + oldLevel.ToString();
        var clubLevels = CCEntityFactory.createBySource<T>();

        // Worked case, oldLevel 3 and currentLevel 5: level 3 animates from its levelUpExp to
        // oldExp, level 4 from its levelUpExp to 0, and level 5 from currentExp to 0. The loop
        // then stops because 5 > 5 is false. With equal levels, or currentLevel below oldLevel,
        // only one pass runs, from currentExp to oldExp.
        int i = 0;
        int newLevel = 0;
        T currentEntiyLevel = null;
        do
        {
            newLevel = oldLevel + i;

            // 处理增加等级的过程中出现找不到等级配置的情况
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            // A level with no config row ends the animation with a full bar and the localized
            // max-level text, and the later levels are not shown.
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;

            // 判断是否已满级
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            // The bar is first set to oldExp against this level's threshold. Only the first pass
            // pauses 0.25 seconds before animating.
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }

            float from = currentExp;
            float to = oldExp;
            if (newLevel < currentLevel)
            {
                from = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    to = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                to = 0;
            }

            // Each level's animation finishes before the next level is looked up, so the passes
            // play one after another.
            yield return StartCoroutine(loadingBar.setAnimationValue(from, to, currentEntiyLevel.levelUpExp));


            i++;
        }
        while (currentLevel > newLevel);
    }

    /// <summary>
    /// Same level walk as the club overload, driving a card row's bar, and afterwards plays the
    /// card's level-up effect when the last level reached is above oldLevel.
    /// </summary>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        if (currentExp == -99)
        {
            currentExp = 0;
        }

        lvText.text = "LV" + oldLevel.ToString();
        var clubLevels = CCEntityFactory.createBySource<T>();

        int i = 0;
        int newLevel = 0;
        T currentEntiyLevel = null;
        do
        {
            newLevel = oldLevel + i;

            // Both early exits below return before the loadFX check, so no level-up effect plays
            // when the walk ends at a missing or maxed level.
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;

            // 判断是否已满级
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }

            float from = currentExp;
            float to = oldExp;
            if (newLevel < currentLevel)
            {
                from = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    to = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                to = 0;
            }

            yield return StartCoroutine(loadingBar.setAnimationValue(from, to, currentEntiyLevel.levelUpExp));


            i++;
        }
        while (currentLevel > newLevel);

        // 增加卡片等级
        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }
    }

    public IEnumerator switchBoard()
    {
        // The click sound plays even when the call is rejected as busy.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy)
        {
            yield break;
        }
        isSwitchBoardBusy = true;

        // The button label switches between two localized keys as the view flag flips.
        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            analysisButtonText_.text = l.localize("战利品");
        }
        else
        {
            isCardExpsContentShow = true;
            analysisButtonText_.text = l.localize("数据统计");
        }
        if (!isCardExpsContentShow)
        {
            yield return new WaitForSeconds(0.1f);
            // The loader is started without waiting; the 0.1 and 0.5 second waits only keep the
            // busy flag set. Once a view has loaded, switching back to it loads nothing again.
            if (!isLoadAnalysisData_)
            {
                StartCoroutine(loadAnalysisData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            if (!isLoadOutputData_)
            {
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }

        isSwitchBoardBusy = false;
    }

    IEnumerator loadOutputData()
    {
        // Set first so switchBoard, running alongside, cannot start a second copy while the
        // staggered rows are still appearing.
        isLoadOutputData_ = true;
        var matchResult = GM.current.getDelivery<GetLaunchQualifyChallengeResult>();

        var playerClub = GM.current.playerClub;
        var playerClubCards = matchResult.cards;
        if (playerClubCards != null)
        {
            // Rows form a two-column grid. Slot i sits at 226.4 + (i % 2) * 448 across and -22 +
            // (i / 2) * -28 down. Example: slot 3 lands at (674.4, -50).
            Vector2 cardItemOriPos = new Vector2(226.4f, -22f);
            Vector2 moveRange = new Vector2(448f, -28f);
            int colNum = 2;
            GameObject prefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < playerClubCards.Length; i++)
            {
                var wrapperItem = playerClubCards[i];
                // Goals come from the live team A baller with the card's id. When none matches,
                // they are looked up by id in dicMatchStatisticsData_ for ids listed in
                // originalCardIds, and stay 0 if neither source has them.
                var l_faller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                int goals = 0;
                if (l_faller != null)
                {
                    goals = l_faller.statisticData.goalCount;
                }
                else
                {
                    List<int> originalCardIds = GM.current.playerClub.originalCardIds;
                    int count = originalCardIds.Count;
                    for (int j = 0; j < count; j++)
                    {
                        int cardId = originalCardIds[j];
                        if (cardId == wrapperItem.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(cardId))
                        {
                            goals = CoreGameManager.current.teamA.dicMatchStatisticsData_[cardId].goalCount;
                        }
                    }
                }

                var card = playerClub.cards.FirstOrDefault(a => a.id == wrapperItem.id);
                // Cards the club no longer owns are skipped, but i still advances, so their grid
                // slot stays empty.
                if (card == null)
                {
                    continue;
                }
                var cardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefab);
                cardItem.loadData(card, goals);
                // Animates from the result's exp and level to the card's stored exp and level, so
                // the level-up effect fires when the result level is above the stored one.
                StartCoroutine(startProgressAnimation<CardLevel>(cardItem, cardItem.expsLoadingBar, cardItem.LV, wrapperItem.exp, card.exp, wrapperItem.level, card.level));

                // 位置调整
                RectTransform iteamRect = cardItem.transform as RectTransform;
                iteamRect.anchoredPosition = cardItemOriPos + new Vector2((i % colNum) * moveRange.x, (i / colNum) * moveRange.y);
                iteamRect.CCSetAllAlpha(0);
                iteamRect.runAction(new CCFadeAllTo(1, 0.1f));

                // Each row fades in 0.05 seconds after the previous one.
                yield return new WaitForSeconds(0.05f);
            }
        }

        // 横向判断几行几列
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            Vector2 cardItemOriPos = new Vector2(226.4f, -22f);
            Vector2 moveRange = new Vector2(448f, -28f);
            int colNum = 2;
            GameObject prefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < GM.current.playerClub.nowCardIds.Count; i++)
            {
                //球员详情面板
                int changeCardId = GM.current.playerClub.nowCardIds[i];
                var changeCard = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int goals = 0;
                if (changeCard != null)
                {
                    goals = changeCard.statisticData.goalCount;
                }

                Card card = playerClub.cards.FirstOrDefault(a => a.id == changeCardId);
                if (card == null)
                {
                    continue;
                }
                var cardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefab);
                cardItem.loadData(card, goals);
                // Both exp values and both levels are the card's own, so the walk makes a single
                // pass from card.exp to card.exp. The bar just shows the current state and no
                // level-up effect plays.
                StartCoroutine(startProgressAnimation<CardLevel>(cardItem, cardItem.expsLoadingBar, cardItem.LV, card.exp, card.exp, card.level, card.level));

                RectTransform iteamRect = cardItem.transform as RectTransform;
                // Slots continue after the lineup cards' slots above.
                int slot = i + (playerClubCards != null ? playerClubCards.Length : 0);
                iteamRect.anchoredPosition = cardItemOriPos + new Vector2((slot % colNum) * moveRange.x, (slot / colNum) * moveRange.y);
                iteamRect.CCSetAllAlpha(0);
                iteamRect.runAction(new CCFadeAllTo(1, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }
        }

        // Reward items go into outputs_, one every 0.05 seconds, after all card rows.
        if (matchResult.items != null)
        {
            for (int i = 0; i < matchResult.items.Length; i++)
            {
                var item = matchResult.items[i];
                CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    IEnumerator loadAnalysisData()
    {
        // The flag is set before the null check, so data missing on the first switch is not
        // retried on later switches.
        isLoadAnalysisData_ = true;
        var matchResult = GM.current.getDelivery<GetLaunchQualifyChallengeResult>();
        if (matchResult == null || matchResult.our == null || matchResult.their == null)
        {
            yield break;
        }
        // A single column: row i sits at y = 111 - 37 * i, and x stays 0.
        Vector2 itemOriPos = new Vector2(0f, 111f);
        Vector2 moveRange = new Vector2(0, -37f);
        int colNum = 1;
        // Rows follow the order in which MatchData.NameKeys.Keys yields its keys. Each key is
        // shown with its mapped label and both teams' values.
        string[] OurKeys = MatchData.NameKeys.Keys.ToArray();
        GameObject prefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
        for (int i = 0; i < OurKeys.Length; ++i)
        {
            string key = OurKeys[i];
            string ourValue;
            string theirValue;
            // Only our side's type is checked; their value for the same key is read as the same
            // type.
            if (matchResult.our.isType<float>(key))
            {
                // Float stats are fractions turned into a percentage, clamped to 0..100 and
                // rounded to a whole number. Example: 0.456 becomes 45.6 and shows "46%"; 1.2
                // shows "100%".
                float ourFloat = matchResult.our.getValue<float>(key) * 100f;
                ourFloat = ourFloat > 100 ? 100f : ourFloat;
                ourFloat = ourFloat < 0 ? 0f : ourFloat;
                float theirFloat = matchResult.their.getValue<float>(key) * 100f;
                theirFloat = theirFloat > 100 ? 100f : theirFloat;
                theirFloat = theirFloat < 0 ? 0f : theirFloat;
                ourValue = string.Format("{0:f0}%", ourFloat);
                theirValue = string.Format("{0:f0}%", theirFloat);
            }
            else
            {
                ourValue = string.Format("{0}", matchResult.our.getValue<int>(key));
                theirValue = string.Format("{0}", matchResult.their.getValue<int>(key));
            }

            var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, prefab);
            item.loadData(MatchData.NameKeys[key], ourValue, theirValue);
            // Even rows have their background turned off, so rows alternate.
            if (i % 2 == 0)
            {
                item.bgEnable = false;
            }

            RectTransform iteamRect = item.transform as RectTransform;
            iteamRect.anchoredPosition = itemOriPos + new Vector2((i % colNum) * moveRange.x, (i / colNum) * moveRange.y);
            iteamRect.CCSetAllAlpha(0);
            iteamRect.runAction(new CCFadeAllTo(1, 0.1f));

            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Shared by both armor buttons. It hands GM the sorted-array index found during loading, then
    /// leaves the board through confirmOK.
    /// </summary>
    public void clickPromoteCard()
    {
        if (!isClothWear_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5f);
            return;
        }
        GM.current.needPromoteCardIndex = clothWearCard_;
        GM.current.needPromoteCard = true;
        StartCoroutine(confirmOK());
    }

    /// <summary>
    /// Works like clickPromoteCard but sets the star-promotion flag and index on GM before leaving.
    /// </summary>
    void clickStarPromoteCard()
    {
        if (!isStarStone_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
            return;
        }
        GM.current.needStarPromoteCard = true;
        GM.current.starPromoteCardIndex = StarPromoteCard;
        StartCoroutine(confirmOK());
    }

    public void confirmClick()
    {
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// On a loss or draw the hint effects are hidden before the frame ends, since on those results
    /// their buttons can lead here.
    /// </summary>
    public IEnumerator confirmOK()
    {
        if (ourGoal_ <= npcGoal_)
        {
            starUpFx_.gameObject.SetActive(false);
            tiShengFx_.gameObject.SetActive(false);
            shengJieFx_.gameObject.SetActive(false);
        }

        // Waits one frame before touching the delivery and loading the next scene.
        yield return new WaitForEndOfFrame();

        var matchResult = GM.current.getDelivery<GetLaunchQualifyChallengeResult>();

        // The result is synced to memory before the delivery is cleared. A later call finds no
        // delivery and skips the sync but still loads the scene.
        if (matchResult != null)
        {
            matchResult.syncToMemory();
            GM.current.clearDelivery();
        }

        // The loading board is shown for 0.7 seconds before the Community scene load begins.
        LoadingBoard loading = CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    /// <summary>
    /// Shows the logo and hides the share and confirm buttons, so the screen holds only the result
    /// content.
    /// </summary>
    void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }
        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }
        if (confirmButton_.gameObject.activeSelf)
        {
            confirmButton_.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After 0.2 seconds it shows a wait message, waits its 1.5 seconds, restores the share and
    /// confirm buttons, hides the logo, and opens the share chooser.
    /// </summary>
    IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }
        if (!confirmButton_.gameObject.activeSelf)
        {
            confirmButton_.gameObject.SetActive(true);
        }

        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
