/*
 * Builds and animates the result screen shown after an elite career match. `loadDataByAniamtion`
 * fills in both clubs, the goal timeline, the stars and the club experience bar, then awaits
 * `loadOutputData` (card experience rows and item rewards) and starts `switchBoard`. `switchBoard`
 * flips between the card/reward panel and the statistics panel, which `loadAnalysisData` fills on
 * first view. Every loader reads the same match output delivery from `GM.current`, comparing it
 * with the club's current fields. `confirmOK` is the only exit: it calls `syncToMemory` on that
 * output, clears the delivery and loads the Community scene, optionally after flagging a card for
 * promotion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UniLinq;
using UnityEngine.SceneManagement;

public class EliteMatchResultBoard : MonoBehaviour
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
    /// <summary>
    /// Star images; the code addresses indices 0 to 2, so at least three entries are needed.
    /// </summary>
    [SerializeField]
    protected Image[] stars_;
    [SerializeField]
    protected GameObject[] starsParticleSystem_;
    /// <summary>
    /// Result word effects, indexed as 0 for a win, 1 for a loss and 2 for a draw.
    /// </summary>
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

    /// <summary>
    /// Set by the soul-stone scan in `loadDataByAniamtion` and checked again by
    /// `clickStarPromoteCard` before anything is handed to `GM.current`.
    /// </summary>
    private bool isStarStone_ = false;
    /// <summary>
    /// Index into the sorted lineup array built in `loadDataByAniamtion`, not a card id; -99 means
    /// no card qualified.
    /// </summary>
    private int StarPromoteCard = -99;
    private bool isClothWear_ = false;
    /// <summary>
    /// Index of the first sorted lineup card with armor not worn, or -99 when none was found.
    /// </summary>
    private int clothWearCard_ = -99;
    /// <summary>
    /// Goals cached from the output so `confirmOK` can tell a win from a draw or loss after the
    /// delivery has been cleared.
    /// </summary>
    private int ourGoal_ = 0;
    private int npcGoal_ = 0;

    /// <summary>
    /// Starts true, so the `switchBoard` call at the end of loading moves the view to the
    /// statistics panel first.
    /// </summary>
    private bool isCardExpsContentShow = true;
    private ClubLevelUpBoard clubLevelUpBoard_;
    /// <summary>
    /// Set as soon as each loader starts, so a second request from `switchBoard` or the load
    /// sequence does not add the rows twice.
    /// </summary>
    private bool isLoadOutputData_;
    private bool isLoadAnalysisData_;
    /// <summary>
    /// Blocks `switchBoard` from overlapping itself during its 0.6 second wait.
    /// </summary>
    private bool isSwitchBoardBusy;
    /// <summary>
    /// Hides the three promotion effects until `loadDataByAniamtion` finds a candidate card, and
    /// wires the confirm button to `confirmClick`.
    /// </summary>
    private void Awake()
    {
        confirmButton_.GetComponent<Button>().onClick.AddListener(() => confirmClick());
        starUpFx_.gameObject.SetActive(false);
        tiShengFx_.gameObject.SetActive(false);
        shengJieFx_.gameObject.SetActive(false);
    }

    /// <summary>
    /// Public entry point; everything else on the board starts from this coroutine.
    /// </summary>
    public void loadData()
    {
       StartCoroutine(loadDataByAniamtion());
    }

    /// <summary>
    /// Order matters here: confirm and statistics buttons stay disabled until the rewards list has
    /// loaded, and the stars appear one by one with waits between them.
    /// </summary>
    private IEnumerator loadDataByAniamtion()
    {
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;
        var board = UIExtend.CCFindInParents<GameResultItem>(transform);

        // The match output; its level, exp and money fields are the post-match values, while
        // `GM.current.playerClub` still holds the pre-match ones.
        var output = GM.current.getDelivery<EliteCareerMatchOutputWrapper>();

        //加载球队数据
        var clubBorderRes = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorderA_ = GameObject.Instantiate(clubBorderRes);
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);
        var clubBorderAvter = clubBorderA_.GetComponent<BorderAvter>();
        clubBorderAvter.load(GM.current.playerClub.badgeId, MatchType.None);
        clubBorderAvter.loadWorldRank();
        clubNameOur_.text = GM.current.playerClub.name;
        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;
        // Our score is drawn as a sprite built from the goal count, not as text.
        scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(output.ourGoal);
        closerTime_.text = "90'";

        //显示进球
        foreach (var goalTime in CoreGameManager.current.matchScoreTimeTeamA)
        {
            var ball = CMM.current.ui.show<GameBall>(line);
            ball.transform.SetParent(line);
            float x = goalTime / CoreGameManager.current.showGameTime * 500f + 110f - 305f;
            Vector3 pos = new Vector3(x, 12.5f, 0);
            ball.transform.localPosition = pos;
        }
        foreach (var goalTime in CoreGameManager.current.matchScoreTimeTeamB)
        {
            var ball = CMM.current.ui.show<GameBall>(line);
            ball.transform.SetParent(line);
            float x = goalTime / CoreGameManager.current.showGameTime * 500f + 110f - 305f;
            Vector3 pos = new Vector3(x, -12.5f, 0);
            ball.transform.localPosition = pos;
        }

        //显示卡升级。升级前者排在前面。
        var cards = GM.current.playerClub.getTeamALineupCards()
            .OrderByDescending(x => x.footballerPosition1)
            .ThenByDescending(x => x.FIFAAbility)
            .ThenBy(x => x.abilityValue)
            .ToArray();
        // Picks the first card below 5 stars whose soul stones cover the cost in
        // `CardStarEvolution` for its FIFA ability level and current star. Having no stones counts
        // as 0. For example, 30 stones against a cost of 20 qualifies.
        for (var i = 0; i < cards.Length; i++)
        {
            if (cards[i].star < 5)
            {
                var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i]);
                int consumeSoulStoneCount = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility)
                    .FirstOrDefault(a => a.starLevel == cards[i].star).soulStoneCount;
                //碎片数量足够时，使用星级碎片
                var soulStone = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
                int consumeSOulStoneNow = soulStone == null ? 0 : soulStone.number;
                if (consumeSOulStoneNow >= consumeSoulStoneCount)
                {
                    StarPromoteCard = i;
                    isStarStone_ = true;
                    break;
                }
            }
        }
        // With no candidate the star-up button is tinted black; with one, its effect is shown.
        if (!isStarStone_)
        {
            starUpBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
           starUpFx_.gameObject.SetActive(true);
        }
        // `calArmor` runs before each `isHasArmorNoWear` check. The scan stops at the first card
        // that reports unworn armor.
        for (var i = 0; i < cards.Length; i++)
        {
            cards[i].calArmor();
            if (cards[i].isHasArmorNoWear())
            {
                isClothWear_ = true;
                clothWearCard_ = i;
                break;
            }
        }
        if (!isClothWear_)
        {
            tiShengBtn_.GetComponent<Image>().color = Color.black;
            shengJieBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            tiShengFx_.gameObject.SetActive(true);
            shengJieFx_.gameObject.SetActive(true);
        }

        ourGoal_ = output.ourGoal;
        npcGoal_ = output.npcGoal;
        // On a win the rewards container is emptied before `loadOutputData` fills it. On a draw or
        // loss the star-up and promote buttons get their click handlers, so they only respond when
        // the match was not won.
        if (output.ourGoal > output.npcGoal)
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
        //加载NPC数据
        var vsTeam = CCEntityFactory.create<EliteCareerSmall>(output.careerSmallId);
        var vsClubBadge = CCEntityFactory.create<ClubTeamLogo>(vsTeam.badgeId);
        var clubBorderBRes = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/0");
        clubBorderB_ = GameObject.Instantiate(clubBorderBRes);
        clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);
        var clubBorderBAvter = clubBorderB_.GetComponent<BorderAvter>();
        clubBorderBAvter.load(vsClubBadge.resId, MatchType.None, true);
        clubBorderBAvter.loadWorldRank(-1);
        clubNameVS_.text = vsTeam.name;
        scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(output.npcGoal);
        clubNameB_.text = vsTeam.name;
        teamNameVS_.text = vsTeam.name;
        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);

        // A positive difference is a win, zero is a draw, and a negative one is a loss. The result
        // decides which word effect is shown and whether stars animate.
        var starsCount = output.matchStar;
        var winValue = output.ourGoal - output.npcGoal;

        foreach (Image star in stars_)
        {
            star.gameObject.SetActive(false);
        }

        if (winValue > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
            // At most three stars are shown even if `matchStar` is higher. Each particle effect
            // plays for 0.15 seconds before its star image appears.
            for (var i = 0; i < starsCount; i++)
            {
                if (i == 3)
                    break;
                starsParticleSystem_[i].gameObject.SetActive(true);
                yield return new WaitForSeconds(0.15f);

                if (i == 0)
                    stars_[0].gameObject.SetActive(true);
                if (i == 1)
                    stars_[1].gameObject.SetActive(true);
                if (i == 2)
                    stars_[2].gameObject.SetActive(true);
            }
        }
        else
        {
            if (winValue == 0)
            {
                resultImageWordFx_[2].gameObject.SetActive(true);
            }
            else
            {
                resultImageWordFx_[1].gameObject.SetActive(true);
            }
        }


        var myClub = GM.current.playerClub;
        // The club bar runs as a separate coroutine and is not awaited. The money label counts up
        // from 0 to the money gained, which is the output money minus the club's money.
        StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, clubLV_, output.exp, myClub.exp, output.level, myClub.level));
        CCAnimationExtend.startProgressAnimation(money_, 0, output.money - myClub.money);
        //加载列表，区分当前和以前的状态。
        if (!isLoadOutputData_)
        {
            yield return StartCoroutine(loadOutputData());
        }

        //显示卡经验，完成后卡片有边框动画。
        {
            // The confirm button pops in from scale 0 to 1 over 0.1 seconds.
            confirmButton_.gameObject.SetActive(true);
            confirmButton_.transform.localScale = Vector3.zero;
            confirmButton_.runAction(new CCScaleTo(1, 0.1f));
        }

        // This runs after the rewards have loaded, which switches the view to statistics and
        // starts loading them. The statistics button is enabled only from here on.
        StartCoroutine(switchBoard());

        analysisButton_.interactable = true;
    }

    /// <summary>
    /// Card version of the level bar animation; it also calls `cardItem.loadFX` when the final
    /// level reached is above the starting one. Levels are stepped from `oldLevel` to
    /// `currentLevel`. Each intermediate level fills to its `levelUpExp`, and the last level
    /// animates to `currentExp`. For example, going from level 3 with exp 40 to level 5 with exp 20
    /// fills L3 from 40 to full, L4 from 0 to full, then L5 from 0 to 20.
    /// </summary>
    private IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        lvText.text = "LV" + oldLevel;
        var clubLevels = CCEntityFactory.createBySource<T>();
        var i = 0;
        int newLevel;
        T currentEntiyLevel;
        do
        {
            newLevel = oldLevel + i;
            // When the level table has no entry for this level, the bar is treated as maxed and
            // the coroutine ends without the card effect.
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id;
            // When `oldExp` already reaches this level's threshold, the bar shows the full-level
            // text and stops.
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            //设置原始数据。
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }
            var current = currentExp;
            var old = oldExp;
            // Each intermediate level fills to its full threshold. Levels after the first start
            // from 0. The final level animates to currentExp, from oldExp only when it is also the
            // first.
            if (newLevel < currentLevel)
            {
                current = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    old = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                old = 0;
            }
            yield return StartCoroutine(loadingBar.setAnimationValue(current, old, currentEntiyLevel.levelUpExp));
            i++;

        } while (currentLevel > newLevel);

        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }
    }

    /// <summary>
    /// Same stepping as the card version above, without the level-up effect; it is used for the
    /// club bar.
    /// </summary>
    private IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        lvText.text = "LV" + oldLevel;
        var clubLevels = CCEntityFactory.createBySource<T>();
        var i = 0;
        int newLevel;
        T currentEntiyLevel;
        do
        {
            newLevel = oldLevel + i;
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id;
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            //设置原始数据。
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }
            var current = currentExp;
            var old = oldExp;
            if (newLevel < currentLevel)
            {
                current = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    old = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                old = 0;
            }
            yield return StartCoroutine(loadingBar.setAnimationValue(current, old, currentEntiyLevel.levelUpExp));
            i++;

        } while (currentLevel > newLevel);
    }

    /// <summary>
    /// The click sound plays even when a switch is already running. Each panel's data is loaded
    /// only on its first display, and that load is started, not awaited. The label is set to the
    /// caption of the other panel.
    /// </summary>
    public IEnumerator switchBoard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy) yield break;
        isSwitchBoardBusy = true;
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

    /// <summary>
    /// Lays rows out in two columns 448 units apart with rows 28 units lower. For example, i = 3
    /// lands at (226.4 + 448, -22 - 28) = (674.4, -50). Rows fade in 0.05 seconds apart.
    /// </summary>
    private IEnumerator loadOutputData()
    {
        isLoadOutputData_ = true;
        var output = GM.current.getDelivery<EliteCareerMatchOutputWrapper>();
        var myClub = GM.current.playerClub;

        //显示卡片列表
        if (output.cards != null)
        {
            var showPosition = new Vector2(226.4f, -22f);
            var distance = new Vector2(448f, -28f);
            var distanceCount = 2;
            var itemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < output.cards.Length; i++)
            {
                var wrapperItem = output.cards[i];
                // Goals come from the match baller with this id. Otherwise, when the id is in
                // `originalCardIds`, they come from team A's per-card statistics dictionary. Cards
                // found in neither keep 0.
                var teamAPlayer = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                var goalCount = 0;
                if (teamAPlayer != null)
                {
                    goalCount = teamAPlayer.statisticData.goalCount;
                }
                else
                {
                    var oriCardIds = GM.current.playerClub.originalCardIds;
                    for (int j = 0, jMax = oriCardIds.Count; j < jMax; j++)
                    {
                        var cardId = oriCardIds[j];
                        if (cardId == wrapperItem.id)
                        {
                            if (CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(cardId))
                            {
                                goalCount = CoreGameManager.current.teamA.dicMatchStatisticsData_[cardId].goalCount;
                            }
                        }
                    }
                }
                //暂不支持分身。因分身跟据三围排序导致。
                var myCards = myClub.cards.FirstOrDefault(a => a.id == wrapperItem.id);
                if (myCards != null)
                {
                    var cardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, itemPrefab);
                    cardItem.loadData(myCards, goalCount);
                    // Animates from the club's stored exp and level to the output's values.
                    StartCoroutine(startProgressAnimation<CardLevel>(cardItem, cardItem.expsLoadingBar, cardItem.LV, wrapperItem.exp, myCards.exp, wrapperItem.level, myCards.level));

                    var rect = cardItem.transform as RectTransform;
                    rect.anchoredPosition = showPosition + new Vector2((i % distanceCount) * distance.x, (i / distanceCount) * distance.y);
                    rect.CCSetAllAlpha(0);
                    rect.runAction(new CCFadeAllTo(1, 0.1f));
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        // Cards in `nowCardIds` get rows with equal old and new exp and level, so their bars show
        // the current state without growth.
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            var showPosition = new Vector2(226.4f, -22f);
            var distance = new Vector2(448f, -28f);
            var distanceCount = 2;
            var itemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < GM.current.playerClub.nowCardIds.Count; i++)
            {
                var changeCardId = GM.current.playerClub.nowCardIds[i];
                var teamAPlayer = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                var goalCount = 0;
                if (teamAPlayer != null)
                {
                    goalCount = teamAPlayer.statisticData.goalCount;
                }
                var myCards = myClub.cards.FirstOrDefault(a => a.id == changeCardId);
                if (myCards != null)
                {
                    var cardItem = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, itemPrefab);
                    cardItem.loadData(myCards, goalCount);
                    StartCoroutine(startProgressAnimation<CardLevel>(cardItem, cardItem.expsLoadingBar, cardItem.LV, myCards.exp, myCards.exp, myCards.level, myCards.level));

                    var rect = cardItem.transform as RectTransform;
                    // Positions continue after the slots used by the output.cards grid above.
                    var index = i + (output.cards != null ? output.cards.Length : 0);
                    rect.anchoredPosition = showPosition + new Vector2((index % distanceCount) * distance.x, (index / distanceCount) * distance.y);
                    rect.CCSetAllAlpha(0);
                    rect.runAction(new CCFadeAllTo(1, 0.1f));
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }


        //显示道具统计
        if (output.items != null)
        {
            List<Item> firstPerspecitveItem = new List<Item>();
            EliteCareerSmall eliteCareerSmall = CCEntityFactory.create<EliteCareerSmall>(output.careerSmallId);
            //获取关卡星级
            int stars = eliteCareerSmall.getStars();

            //是否首次通关精英关卡，是首次通关精英关卡
            if (eliteCareerSmall.firstItemGroup != null && stars == 0)
            {
                for (int i = 0; i < output.items.Length; i++)
                {
                    bool isFirst = false;//是否为首次通关奖励
                    Item item = output.items[i];
                    for (int j = 0, jMax = eliteCareerSmall.firstItemGroup.groupItems.Length; j < jMax; j++)
                    {
                        ItemGroupItem itemGroupItem = eliteCareerSmall.firstItemGroup.groupItems[j];
                        if (itemGroupItem.type == item.type && itemGroupItem.id == item.id)
                        {
                            isFirst = true;
                            break;
                        }
                    }

                    if (!isFirst)
                        firstPerspecitveItem.Add(item);

                }

                for (int i = 0; i < firstPerspecitveItem.Count; i++)
                {
                    var item = firstPerspecitveItem[i];
                    CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                    yield return new WaitForSeconds(0.05f);
                }
            }
            else
            {
                for (int i = 0; i < output.items.Length; i++)
                {
                    var item = output.items[i];
                    CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                    yield return new WaitForSeconds(0.05f);
                }

            }
        }
    }

    /// <summary>
    /// 加载数据统计信息
    /// </summary>
    /// <returns></returns>
    private IEnumerator loadAnalysisData()
    {
        isLoadAnalysisData_ = true;
        var output = GM.current.getDelivery<EliteCareerMatchOutputWrapper>();
        if (output != null && output.our != null && output.their != null)
        {
            var showPosition = new Vector2(0, 111);
            var distance = new Vector2(0f, -37f);
            var distanceCount = 1;
            var itemPrefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
            var keys = MatchData.NameKeys.Keys.ToArray();
            for (int i = 0; i < keys.Length; i++)
            {
                var key = keys[i];
                string ourValue;
                string theirValue;
                // Float statistics are treated as fractions: they are multiplied by 100, clamped
                // to 0 to 100 and shown with no decimals, so 0.634 becomes "63%". Other values are
                // read as integers.
                if (output.our.isType<float>(key))
                {
                    var value1 = output.our.getValue<float>(key) * 100;
                    if (value1 > 100)
                    {
                        value1 = 100;
                    }
                    else if (value1 < 0)
                    {
                        value1 = 0;
                    }
                    var value2 = output.their.getValue<float>(key) * 100;
                    if (value2 > 100)
                    {
                        value2 = 100;
                    }
                    else if (value2 < 0)
                    {
                        value2 = 0;
                    }
                    ourValue = string.Format("{0:f0}%", value1);
                    theirValue = string.Format("{0:f0}%", value2);
                }
                else
                {
                    ourValue = string.Format("{0}", output.our.getValue<int>(key));
                    theirValue = string.Format("{0}", output.their.getValue<int>(key));
                }



                var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, itemPrefab);
                item.loadData(MatchData.NameKeys[key], ourValue, theirValue);
                // Even rows have their background turned off, giving alternating row shading.
                if (i % 2 == 0)
                    item.bgEnable = false;

                var rect = item.transform as RectTransform;
                rect.anchoredPosition = showPosition + new Vector2((i % distanceCount) * distance.x, (i / distanceCount) * distance.y);
                rect.CCSetAllAlpha(0);
                rect.runAction(new CCFadeAllTo(1, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    //进阶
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

    //升星
    private void clickStarPromoteCard()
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
    /// Hides the promotion effects on a draw or loss and waits one frame. It then writes the output
    /// to memory and clears the delivery, so later readers get null. A loading board is shown for
    /// 0.7 seconds before the Community scene loads.
    /// </summary>
    public IEnumerator confirmOK()
    {

        if (ourGoal_ <= npcGoal_)
        {
            starUpFx_.gameObject.SetActive(false);
            tiShengFx_.gameObject.SetActive(false);
            shengJieFx_.gameObject.SetActive(false);
        }
        yield return new WaitForEndOfFrame();
        var output = GM.current.getDelivery<EliteCareerMatchOutputWrapper>();
        var isNeedSyncOutputResult = true;
        if (output != null)
        {
            output.syncToMemory();
            GM.current.clearDelivery();
        }
        if (isNeedSyncOutputResult)
        {
            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            //为了确保相应界面能够拿到刷新数据，这里必须将该队列数据reset掉
            GM.current.playerClub.resetCardLineup();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            UIExtend.CCClose(transform, true);
        }
    }

}
