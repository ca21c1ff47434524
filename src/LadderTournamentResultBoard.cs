/*
 * Builds the post-match result screen for a ladder match or a tactician match, then leaves it for
 * the Community scene. A loadData overload takes the settlement wrapper from GM's delivery, copies
 * its goals, experience, level, match stats and items into shared fields, and starts
 * loadDataByAniamtion. That coroutine fills the header and goal timeline. For non-tactician
 * results it also checks the lineup for cards that can be promoted. It then picks the outcome
 * effect, animates club and card experience, waits for the reward list, reveals the confirm button
 * and switches to the stats view. resultType_ decides which wrapper and club every later step
 * reads. Confirming syncs the wrapper back and loads the next scene.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 升级赛战斗结果界面
/// </summary>
public class LadderTournamentResultBoard : MonoBehaviour
{
    /// <summary>
    /// Serialized view references. The A/Our fields show the player's club and the B/VS fields show
    /// the opponent. Each of the star, TiSheng and ShengJie buttons pairs with an effect object
    /// that Awake hides and loadDataByAniamtion turns on when a matching candidate card is found.
    /// </summary>
    [SerializeField] protected Transform clubBorderTransA_;
    [SerializeField] protected GameObject clubBorderA_;
    [SerializeField] protected Text clubNameOur_;
    [SerializeField] protected Image scoreOur_;
    [SerializeField] protected Transform clubBorderTransB_;
    [SerializeField] protected GameObject clubBorderB_;
    [SerializeField] protected Text clubNameVS_;
    [SerializeField] protected Image scoreVS_;
    [SerializeField] protected Text clubLV_;
    [SerializeField] protected CCLoadingBar clubExps_;
    [SerializeField] protected RectTransform cardExpsRealContent_;
    [SerializeField] protected RectTransform outputs_;
    [SerializeField] protected RectTransform analysisRealContent_;
    [SerializeField] protected Text analysisButtonText_;
    [SerializeField] protected Button analysisButton_;
    [SerializeField] protected RectTransform confirmButton_;
    /// <summary>
    /// All of these star images are hidden when results load.
    /// </summary>
    [SerializeField] protected Image[] stars_;
    [SerializeField] protected GameObject[] starsParticleSystem_;
    /// <summary>
    /// Indexed by outcome: entry 0 is shown on a win, 1 on a loss and 2 on a draw, so the array
    /// needs at least three entries.
    /// </summary>
    [SerializeField] protected GameObject[] resultImageWordFx_;
    [SerializeField] protected GameObject GuideFX_;
    [SerializeField] protected Text teamNameOur_;
    [SerializeField] protected Text teamNameVS_;
    [SerializeField] protected Text clubNameA_;
    [SerializeField] protected Text clubNameB_;
    [SerializeField] protected Text closerTime_;
    [SerializeField] protected Transform line;
    [SerializeField] protected Button starUpBtn_;
    [SerializeField] protected GameObject starUpFx_;
    [SerializeField] protected Button tiShengBtn_;
    [SerializeField] protected GameObject tiShengFx_;
    [SerializeField] protected Button shengJieBtn_;
    [SerializeField] protected GameObject shengJieFx_;
    [SerializeField] protected Image logoImage_;
    [SerializeField] protected Button shareButton_;
    [SerializeField] protected GameObject ladderTournamentReward_;
    [SerializeField] protected Text gradeText_;
    [SerializeField] protected GameObject tacticianReward_;
    [SerializeField] protected Text tacticianGradeText_;
    [SerializeField] protected Text tacticianCurrencyText_;
    [SerializeField] protected GameObject output_;
    /// <summary>
    /// Club和TacticianClub的结算类
    /// </summary>
    protected SuperArenaClub superArenaClub_;
    /// <summary>
    /// Only the club and wrapper that match resultType_ are set by loadData; the other pair stays
    /// null, and every switch on resultType_ reads only its own pair.
    /// </summary>
    protected TacticianClub tacticianClub_;
    private SuperArenaSettlementWrapper superArenaSettlementWrapper_;
    private TacticianSettlementWrapper tacticianSettlementWrapper_;
    /// <summary>
    /// isStarStone_ and StarPromoteCard are set together. -99 stays in StarPromoteCard until a card
    /// is found, and after that it holds an index into the sorted lineup array built in
    /// loadDataByAniamtion, not a card id.
    /// </summary>
    private bool isStarStone_;
    private int StarPromoteCard = -99;
    /// <summary>
    /// Same pattern for armor: clothWearCard_ keeps -99 unless a lineup card reports unworn armor,
    /// then holds that card's index in the sorted array.
    /// </summary>
    private bool isClothWear_;
    private int clothWearCard_ = -99;
    /// <summary>
    /// Copied from whichever wrapper loadData received, so the rest of the class can read results
    /// without checking resultType_.
    /// </summary>
    private int ourGoal_;
    private int npcGoal_;
    private int newExp_;
    private int newLevel_;
    private MatchData our_;
    private MatchData their_;
    private Item[] items_;
    /// <summary>
    /// True while the card-experience and reward view is current; switchBoard flips it each time it
    /// runs.
    /// </summary>
    private bool isCardExpsContentShow = true;
    private BattleResultShowType resultType_;
    /// <summary>
    /// These flags are set at the start of each loader, so switchBoard never starts a second copy
    /// of a list that is already being built.
    /// </summary>
    private bool isLoadOutputData_;
    private bool isLoadAnalysisData_;
    /// <summary>
    /// Held for the 0.6 seconds that switchBoard waits, so repeated calls during that time are
    /// ignored.
    /// </summary>
    private bool isSwitchBoardBusy;
    /// <summary>
    /// Hides the share logo, the share button and all three promotion effects, and wires the
    /// confirm button. loadDataByAniamtion later turns effects back on depending on the lineup.
    /// </summary>
    private void Awake()
    {
        // 截图分享
        shareButton_.onClick.AddListener(shareButton_click);
        logoImage_.gameObject.SetActive(false);
        shareButton_.gameObject.SetActive(false);
        // 继续按钮
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
        // 特殊结算
        starUpFx_.gameObject.SetActive(false);
        tiShengFx_.gameObject.SetActive(false);
        shengJieFx_.gameObject.SetActive(false);

        
    }

    /// <summary>
    /// 加载梯队赛界面数据
    /// </summary>
    public void loadData(SuperArenaClub superArenaClub, BattleResultShowType type)
    {
        // resultType_ must be stored first, because LoadTeamB, ShowSpecial, loadOutputData and
        // SaveSyncToMemory all switch on it.
        resultType_ = type;
        // 存储对方数据
        superArenaClub_ = superArenaClub;
        // 对局结算数据
        superArenaSettlementWrapper_ = GM.current.getDelivery<SuperArenaSettlementWrapper>();
        // 获取比赛结算数据
        ourGoal_ = superArenaSettlementWrapper_.ourGoal;
        npcGoal_ = superArenaSettlementWrapper_.npcGoal;
        newExp_ = superArenaSettlementWrapper_.exp;
        newLevel_ = superArenaSettlementWrapper_.level;
        our_ = superArenaSettlementWrapper_.our;
        their_ = superArenaSettlementWrapper_.their;
        items_ = superArenaSettlementWrapper_.items;

        // The panel fills over several frames, so loadData returns before anything is shown.
        base.StartCoroutine(loadDataByAniamtion());
    }

    /// <summary>
    /// 加载打术士界面数据
    /// </summary>
    public void loadData(TacticianClub tacticianClub, BattleResultShowType type)
    {
        resultType_ = type;
        tacticianClub_ = tacticianClub;
        tacticianSettlementWrapper_ = GM.current.getDelivery<TacticianSettlementWrapper>();
        // The player club's current cup match is written into the wrapper before its values are
        // read, so the later syncToMemory call carries it.
        tacticianSettlementWrapper_.cupMatch = GM.current.playerClub.tacticianCupMatch;
        // 获取比赛结算数据
        ourGoal_ = tacticianSettlementWrapper_.ourGoal;
        npcGoal_ = tacticianSettlementWrapper_.npcGoal;
        newExp_ = tacticianSettlementWrapper_.exp;
        newLevel_ = tacticianSettlementWrapper_.level;
        our_ = tacticianSettlementWrapper_.our;
        their_ = tacticianSettlementWrapper_.their;
        items_ = tacticianSettlementWrapper_.items;

        base.StartCoroutine(loadDataByAniamtion());
    }
    /// <summary>
    /// 加载对方战队信息
    /// </summary>
    private void LoadTeamB()
    {
        // Any other result type shows nothing on the B side.
        switch (resultType_)
        {
            case BattleResultShowType.LadderTournamentResult:
                showTeamB(superArenaClub_.borderId, superArenaClub_.id, superArenaClub_.badgeId, superArenaClub_.clubName);
                break;
            case BattleResultShowType.TacticianResult:
                showTeamB(tacticianClub_.borderId, tacticianClub_.id, tacticianClub_.badgeId, tacticianClub_.clubName);
                break;
        }
    }
    /// <summary>
    /// 展示特别的结果
    /// </summary>
    private void ShowSpecial()
    {
        switch (resultType_)
        {
            case BattleResultShowType.LadderTournamentResult:
                ladderTournamentReward_.SetActive(true);
                // A non-negative change gets an explicit plus sign. For example, changeGrade 3
                // gives "(+3)", 0 gives "(+0)", and -2 gives "(-2)" from the else branch.
                if (superArenaSettlementWrapper_.changeGrade >= 0)
                {
                    gradeText_.text = "(+" + superArenaSettlementWrapper_.changeGrade + ")";
                }
                else
                {
                    gradeText_.text = "(" + superArenaSettlementWrapper_.changeGrade + ")";
                }
                break;
            case BattleResultShowType.TacticianResult:
                tacticianReward_.SetActive(true);
                if (tacticianSettlementWrapper_.changeGrade >= 0)
                {
                    // The total is prefixed to the change. For example, totalGrade 120 and
                    // changeGrade 5 give "120(+5)", while changeGrade -5 gives "120(-5)".
                    tacticianGradeText_.text = tacticianSettlementWrapper_.totalGrade + "(+" + tacticianSettlementWrapper_.changeGrade + ")";
                }
                else
                {
                    tacticianGradeText_.text = tacticianSettlementWrapper_.totalGrade + "(" + tacticianSettlementWrapper_.changeGrade + ")";
                }
                // The currency change is always written after a literal "(+" prefix.
                tacticianCurrencyText_.text = "(+" + tacticianSettlementWrapper_.changeTacticianCurrency + ")";
                break;
        }
    }
    /// <summary>
    /// 把结算储存回去
    /// </summary>
    private void SaveSyncToMemory()
    {
        // Runs only from confirmOK. It syncs the wrapper that loadData fetched and then clears
        // GM's delivery; other result types leave both untouched.
        switch (resultType_)
        {
            case BattleResultShowType.LadderTournamentResult:
                if (superArenaSettlementWrapper_ != null)
                {
                    superArenaSettlementWrapper_.syncToMemory();
                    GM.current.clearDelivery();
                }
                break;
            case BattleResultShowType.TacticianResult:
                if (tacticianSettlementWrapper_ != null)
                {
                    tacticianSettlementWrapper_.syncToMemory();
                    GM.current.clearDelivery();
                }
                break;
        }
    }
    /// <summary>
    ///  动画加载数据
    /// </summary>
    private IEnumerator loadDataByAniamtion()
    {
        // The confirm button stays hidden and analysis stays disabled until the reward list has
        // finished loading further down.
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;
        UIExtend.CCFindInParents<GameResultItem>(this.transform);
        // The player's border prefab is chosen by the club's borderId. SetParent with false keeps
        // the prefab's local layout under the A slot.
        GameObject prefab = ZalsaRexManager
            .loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
        clubBorderA_ = Instantiate(prefab);
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);
        var border = clubBorderA_.GetComponent<BorderAvter>();
        border.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        // -99 is passed for both rank arguments of the player's own border; the opponent's border
        // passes its club id instead.
        border.loadWorldRank(-99, -99);
        // 比分
        scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(ourGoal_);
        clubNameOur_.text = GM.current.playerClub.name;
        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;
        // 加载战队B信息
        LoadTeamB();
        scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(npcGoal_);
        // The closing time label is always the fixed text 90'.
        closerTime_.text = "90'";
        // Goal times are mapped onto the line as x = time / showGameTime * 500 - 195. A goal at
        // half of showGameTime lands at 55, at time 0 at -195 and at the end at 305. Team A
        // markers sit at y 12.5 and team B markers at -12.5.
        foreach (float Balltime in CoreGameManager.current.matchScoreTimeTeamA)
        {
            GameBall gameBallA = CMM.current.ui.show<GameBall>(line);
            gameBallA.transform.SetParent(line);
            float xPos = (Balltime / CoreGameManager.current.showGameTime) * 500 + 110 - 305;
            Vector3 localPos = new Vector3(xPos, 12.5f, 0);
            gameBallA.transform.localPosition = localPos;
        }
        foreach (float Balltime in CoreGameManager.current.matchScoreTimeTeamB)
        {
            GameBall gameBallB = CMM.current.ui.show<GameBall>(line);
            gameBallB.transform.SetParent(line);
            float xPos = (Balltime / CoreGameManager.current.showGameTime) * 500 + 110 - 305;
            Vector3 localPos = new Vector3(xPos, -12.5f, 0);
            gameBallB.transform.localPosition = localPos;
        }
        
        // Tactician results skip the promotion checks and the win/loss sounds, and hide the output
        // area.
        if (resultType_ != BattleResultShowType.TacticianResult)
        {
            // The order is position descending, then FIFA ability descending, then ability value
            // ascending. The indexes stored in StarPromoteCard and clothWearCard_ refer to this
            // order.
            var cards = GM.current.playerClub.getTeamALineupCards()
                .OrderByDescending(a => a.footballerPosition1)
                .ThenByDescending(a => a.FIFAAbility)
                .ThenBy(a => a.abilityValue)
                .ToArray();
            for (int i = 0; i < cards.Length; i++)
            {
                // Only cards below five stars are checked. The stone count is the number on the
                // player's CardSoulStone item whose id equals the card id, or 0 if there is none.
                if (cards[i].star < 5)
                {
                    int showFIFAAbility;
                    var cardSoulStone = GM.current.playerClub.items
                        .FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
                    int haveStoneCount = cardSoulStone == null ? 0 : cardSoulStone.number;
                    showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
                    // The required stone count is the CardStarEvolution row whose FIFA ability
                    // level and star level both match the card.
                    int upgradeStoneCount =
                        CCEntityFactory.createBySource<CardStarEvolution>()
                        .Where(a => a.FIFAAbilityLevel == showFIFAAbility)
                        .FirstOrDefault(a => a.starLevel == cards[i].star).soulStoneCount;
                    // The first card in sorted order with enough stones is chosen, and the loop
                    // stops there.
                    if (haveStoneCount >= upgradeStoneCount)
                    {
                        StarPromoteCard = i;
                        isStarStone_ = true;
                        break;
                    }
                }
            }
            // With no candidate the star button is tinted black; with one its effect is turned on.
            if (!isStarStone_)
            {
                starUpBtn_.GetComponent<Image>().color = Color.black;
            }
            else
            {
                starUpFx_.gameObject.SetActive(true);
            }
            // calArmor is called on each card before isHasArmorNoWear is asked, and the first card
            // that reports true is chosen.
            for (int i = 0; i < cards.Length; i++)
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
            // On a win the output container is cleared before loadOutputData refills it, and the
            // promotion buttons get no listeners. Only a draw or a loss wires them to the
            // promotion handlers.
            if (ourGoal_ > npcGoal_)
            {
                UIExtend.CCRemoveAllChildren(outputs_);
                CMM.current.playSoundEffectBackup1("Audio/winGame");
                CMM.current.soundEffect.volume = 1;
            }
            else
            {
                starUpBtn_.onClick.AddListener(clickStarPromoteCard);
                tiShengBtn_.onClick.AddListener(clickPromoteCard);
                shengJieBtn_.onClick.AddListener(clickPromoteCard);
                CMM.current.playSoundEffectBackup1("Audio/failGame");
                CMM.current.soundEffect.volume = 1;
            }
        }
        else
        {
            //战术师竞技场奖励不显示战利品
            output_.SetActive(false);
        }

        // All three outcome effects are hidden first, so exactly one stays on after the
        // goal-difference check.
        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);
        int GoalDiff = ourGoal_ - npcGoal_;
        foreach (var star in stars_)
        {
            star.gameObject.SetActive(false);
        }
        if (GoalDiff > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (GoalDiff == 0)
        {
            resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else
        {
            resultImageWordFx_[1].gameObject.SetActive(true);
        }
        // playerClub still supplies the starting exp and level here, and the wrapper supplies the
        // target. The wrapper is synced only later, in confirmOK.
        PlayerClubData oldClubData = GM.current.playerClub;
        // The club bar animation runs without being awaited, so it plays alongside the reward
        // list.
        StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, clubLV_, (float)newExp_, (float)oldClubData.exp, newLevel_, oldClubData.level));

        // Waits for the whole card and item list, including its 0.05-second stagger, before the
        // confirm button appears.
        if (!isLoadOutputData_)
        {
            yield return StartCoroutine(loadOutputData());
        }
        // The button starts at zero scale and is scaled by a CCScaleTo action so it pops in.
        confirmButton_.gameObject.SetActive(true);
        confirmButton_.localScale = Vector3.zero;
        confirmButton_.runAction(new CCScaleTo(1, 0.1f));
        // isCardExpsContentShow starts true, so this first call switches to the stats view and
        // starts loadAnalysisData.
        StartCoroutine(switchBoard());

        // ShowSpecial runs only after the list has loaded; it turns on the grade panel for the
        // current result type.
        ShowSpecial();

        analysisButton_.interactable = true;
        
    }

    /// <summary>
    /// 显示对方战队
    /// </summary>
    private void showTeamB(int borderId, int id, int badgeId, string clubName)
    {
        // Border ids below 25 are raised to 25 before the prefab is looked up.
        if (borderId < 25)
        {
            borderId = 25;
        }
        GameObject prefab = ZalsaRexManager
            .loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(borderId, id, -99));
        clubBorderB_ = Instantiate(prefab);
        clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);
        var border = clubBorderB_.GetComponent<BorderAvter>();
        border.load(badgeId, MatchType.None, false, true, true);
        border.loadWorldRank(id, -99);
        clubNameVS_.text = clubName;
        clubNameB_.text = clubName;
        teamNameVS_.text = clubName;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    private IEnumerator loadOutputData()
    {
        // The flag is set before the first yield, so switchBoard will not start a second run while
        // this one is still going.
        isLoadOutputData_ = true;
        PlayerClubData oldClubData = GM.current.playerClub;
        Card[] oldCards;
        // For tactician results, the old cards come from the player's tactician lineup; for ladder
        // results, they come from the settlement wrapper.
        if(resultType_ == BattleResultShowType.TacticianResult)
        {
            oldCards = GM.current.playerClub.getLineupCards(GM.current.playerClub.tacticianMyLineup, GM.current.playerClub.tacticianMyCards);
        }
        else
        {
            oldCards = superArenaSettlementWrapper_.cards;
        }
        if (oldCards != null)
        {
            // Items go in two columns. Slot i sits at x = 226.4 + (i % 2) * 448 and y = -22 - (i /
            // 2) * 28, so slot 3 lands at (674.4, -50).
            Vector2 firstPosition = new Vector2(226.4f, -22);
            Vector2 spaceVector2 = new Vector2(448, -28f);
            int maxCount = 2;
            GameObject gameResultCardItemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < oldCards.Length; i++)
            {
                Card wrapperItem = oldCards[i];
                // Goals come from the matching team A baller's statistics when one exists.
                var playerCorrespondingBaller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);//获取玩家对应的球员
                int goalNum = 0;
                if (playerCorrespondingBaller != null)
                {
                    goalNum = playerCorrespondingBaller.statisticData.goalCount;
                }
                else
                {
                    // Otherwise the card is matched through originalCardIds against the team's
                    // per-id statistics dictionary; if neither source matches, goals stay 0.
                    for (int j = 0, c = GM.current.playerClub.originalCardIds.Count; j < c; j++)
                    {
                        var cardId = GM.current.playerClub.originalCardIds[j];
                        //通过Id查找
                        if (cardId == wrapperItem.id
                            && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(cardId))
                        {
                            goalNum = CoreGameManager.current.teamA.dicMatchStatisticsData_[cardId].goalCount;
                        }
                    }
                }


                Card existCard;

                // The card shown is the club's stored copy with the same id; an old card with no
                // stored match is skipped and leaves its slot empty.
                if (resultType_ == BattleResultShowType.TacticianResult)
                {
                    existCard = oldClubData.tacticianMyCards.FirstOrDefault(a => a.id == wrapperItem.id);
                }
                else
                {
                    existCard = oldClubData.cards.FirstOrDefault(a => a.id == wrapperItem.id);
                }
                if (existCard != null)
                {
                    // 显示卡片
                    var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, gameResultCardItemPrefab);
                    item.loadData(existCard, goalNum);
                    // 显示进度条
                    StartCoroutine(startProgressAnimation<CardLevel>(item, item.expsLoadingBar, item.LV, wrapperItem.exp, existCard.exp, wrapperItem.level, existCard.level));

                    var itemTransform = item.transform as RectTransform;
                    // The slot is the index in oldCards, so skipped cards leave gaps rather than
                    // shifting later cards up.
                    itemTransform.anchoredPosition = firstPosition
                        + new Vector2(i % maxCount * spaceVector2.x, i / maxCount * spaceVector2.y);
                    UIExtend.CCSetAllAlpha(itemTransform, 0.0f);
                    itemTransform.runAction(new CCFadeAllTo(1f, 0.1f));
                    // The 0.05-second wait staggers the fade-in of each card.
                    yield return new WaitForSeconds(0.05f);
                }
            }
            firstPosition = Vector2.zero;
            spaceVector2 = Vector2.zero;
            gameResultCardItemPrefab = null;
        }
        //显示选中的
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            // These cards fill the slots after the lineup. Goals come only from team A ballers,
            // with no fallback.
            Vector2 firstPosition = new Vector2(226.4f, -22);
            Vector2 spaceVector2 = new Vector2(448, -28f);
            int maxCount = 2;
            GameObject gameResultCardItemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            int i = 0;
            int count = GM.current.playerClub.nowCardIds.Count;
            while (i < count)
            {
                var changeCardId = GM.current.playerClub.nowCardIds[i];
                var player = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);//获取玩家对应的球员
                int goalNum = 0;
                if (player != null)
                {
                    goalNum = player.statisticData.goalCount;
                }
                var existCard = oldClubData.cards.FirstOrDefault(a => a.id == changeCardId);
                if (existCard != null)
                {
                    // 显示卡片
                    var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, gameResultCardItemPrefab);
                    // Passing the same exp and level as both start and target keeps the bar still,
                    // unless the stored exp already reaches the threshold, in which case it shows
                    // the full-level text.
                    item.loadData(existCard, goalNum);
                    // 显示进度条
                    StartCoroutine(startProgressAnimation<CardLevel>(item, item.expsLoadingBar, item.LV, existCard.exp, existCard.exp, existCard.level, existCard.level));

                    var itemTransform = item.transform as RectTransform;
                    // Slots continue after the lineup cards' slots above.
                    int slot = i + (oldCards != null ? oldCards.Length : 0);
                    // Slots continue from oldCards.Length. For example, with 11 lineup cards,
                    // nowCardIds entry 0 uses slot 11, which is (674.4, -162).
                    itemTransform.anchoredPosition = firstPosition
                        + new Vector2(slot % maxCount * spaceVector2.x, slot / maxCount * spaceVector2.y);
                    UIExtend.CCSetAllAlpha(itemTransform, 0.0f);
                    itemTransform.runAction(new CCFadeAllTo(1f, 0.1f));
                    yield return new WaitForSeconds(0.05f);
                }
                // i advances even for skipped ids, so their slots stay empty.
                i++;
            }
            firstPosition = Vector2.zero;
            spaceVector2 = Vector2.zero;
            gameResultCardItemPrefab = null;
        }

        // Each reward item is added to the output container with the same 0.05-second stagger.
        if (items_ != null)
        {
            for (int i = 0; i < items_.Length; i++)
            {
                Item item = items_[i];
                CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                yield return new WaitForSeconds(0.05f);
            }
        }
    }

    /// <summary>
    /// 加载比赛分析数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator loadAnalysisData()
    {
        isLoadAnalysisData_ = true;
        // Both sides' stats are needed; if either is null, the view stays empty, but the loaded
        // flag is still set.
        if (our_ != null && their_ != null)
        {
            Vector2 firstPosition = new Vector2(0f, 111f);
            Vector2 spaceVector2 = new Vector2(0, -37);
            int maxCount = 1;

            // Rows follow the key order of MatchData.NameKeys, and each row's label is that key's
            // value.
            string[] nameKeys = MatchData.NameKeys.Keys.ToArray();
            GameObject gameResultAnalysisItemPrefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
            for (int i = 0; i < nameKeys.Length; i++)
            {
                var nameKey = nameKeys[i];
                string ourValue, theirValue;
                // A float stat is read as a fraction, scaled to percent, clamped to 0–100 and
                // rounded. For example, 0.634 shows as "63%" and 1.2 shows as "100%".
                if (our_.isType<float>(nameKey))
                {
                    float value1 = our_.getValue<float>(nameKey) * 100;
                    if (value1 > 100)
                    {
                        value1 = 100;
                    }
                    else if (value1 < 0)
                    {
                        value1 = 0;
                    }
                    float value2 = their_.getValue<float>(nameKey) * 100;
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
                    // Any stat that is not a float is read as an int and printed as is.
                    ourValue = string.Format("{0}", our_.getValue<int>(nameKey));
                    theirValue = string.Format("{0}", their_.getValue<int>(nameKey));
                }
                var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, gameResultAnalysisItemPrefab);
                item.loadData(MatchData.NameKeys[nameKey], ourValue, theirValue);
                // The background is turned off on even rows (0, 2, 4…), giving alternating
                // stripes.
                if (i % 2 == 0)
                {
                    item.bgEnable = false;
                }
                var itemTransform = item.transform as RectTransform;
                // One column: row i sits at y = 111 - 37 * i, so row 2 is at 37.
                itemTransform.anchoredPosition = firstPosition
                    + new Vector2(i % maxCount * spaceVector2.x, i / maxCount * spaceVector2.y);
                UIExtend.CCSetAllAlpha(itemTransform, 0.0f);
                itemTransform.runAction(new CCFadeAllTo(1f, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }
        }
    }
    /// <summary>
    /// Animates a card's bar from its old level and exp up to the new ones, one level per loop
    /// pass, then plays the card's level-up effect if the level rose. T picks the level table, and
    /// each entry's levelUpExp is that level's full bar.
    /// </summary>
    private IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem,CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel)
        where T : UpgradeLevel, new()
    {
        // An incoming exp of -99 is treated as 0 before any drawing.
        if(currentExp == -99)//升级赛很多球员没有变化的情况下,所以这么做一下
        {
            currentExp = 0;
        }
        lvText.text = "LV" + oldLevel.ToString();
        // The loop looks up each level by id; a missing id means the table has no entry for that
        // level, and the bar is shown full with the full-level text.
        T[] clubLevels = CCEntityFactory.createBySource<T>();
        int i = 0;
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
            else
            {
                lvText.text = "LV" + currentEntiyLevel.id;
                // If the starting exp already reaches the level's threshold, the bar is shown full
                // and the animation stops.
                if (newLevel ==  currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
                {
                    // 设置文字满级
                    loadingBar.setText(l.localize("已满级"));
                    loadingBar.value = 1;
                    yield break;
                }
            }
            // 直接设置起始值
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            // The bar is first set to oldExp over the level's threshold, and only the first level
            // waits 0.25 seconds before animating.
            if (i == 0)
            {
                // 延迟
                yield return new WaitForSeconds(0.25f);
            }

            // 播放动画
            float newExp = currentExp;
            float currentOldExp = oldExp;
            // Trace from level 3 with 40 exp to level 5 with 20 exp, where every threshold is 100.
            // Level 3 animates 40 to 100, level 4 animates 0 to 100, and level 5 animates 0 to 20.
            // The loop then ends because currentLevel is no longer greater than newLevel.
            if (newLevel < currentLevel)
            {
                newExp = currentEntiyLevel.levelUpExp;
                if(newLevel != oldLevel)
                {
                    currentOldExp = 0;
                }
            } 
            else if(newLevel != oldLevel)
            {
                currentOldExp = 0;
            }

            // Each level's animation is awaited, so the levels play one after another.
            yield return StartCoroutine(loadingBar.setAnimationValue(newExp, currentOldExp, currentEntiyLevel.levelUpExp));
            ++i;
        } while (currentLevel > newLevel);
        // The level-up effect plays only when the last level entry reached is above oldLevel; both
        // early exits return before this point.
        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }
    }
    /// <summary>
    /// Same level-by-level animation for the club bar, without the card effect at the end.
    /// </summary>
    private IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel)
     where T : UpgradeLevel, new()
    {
        if (currentExp == -99)//升级赛很多球员没有变化的情况下,所以这么做一下
        {
            currentExp = 0;
        }
        lvText.text = "LV" + oldLevel.ToString();
        T[] clubLevels = CCEntityFactory.createBySource<T>();
        int i = 0;
        int newLevel;
        do
        {
            newLevel = oldLevel + i;
            T currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1;
                yield break;
            }
            else
            {
                lvText.text = "LV" + currentEntiyLevel.id;
                if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
                {
                    // 设置文字满级
                    loadingBar.setText(l.localize("已满级"));
                    loadingBar.value = 1;
                    yield break;
                }
            }
            // 直接设置起始值
            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0)
            {
                // 延迟
                yield return new WaitForSeconds(0.25f);
            }

            // 播放动画
            float newExp = currentExp;
            float currentOldExp = oldExp;
            if (newLevel < currentLevel)
            {
                newExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    currentOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                currentOldExp = 0;
            }

            yield return StartCoroutine(loadingBar.setAnimationValue(newExp, currentOldExp, currentEntiyLevel.levelUpExp));
            ++i;
        } while (currentLevel > newLevel);       
    }
    /// <summary>
    /// 切换面板
    /// </summary>
    /// <returns></returns>
    public IEnumerator switchBoard()
    {
        // The click sound plays even when the call is ignored because a switch is already running.
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isSwitchBoardBusy)
        {
            yield break;
        }
        isSwitchBoardBusy = true;
        // Going to the stats view sets the button label and builds the stats list on first use;
        // going back rebuilds the reward list only if it was never loaded.
        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            analysisButtonText_.text = l.localize("战利品");
            yield return new WaitForSeconds(0.1f);
            // The stats list is started but not awaited; the fixed 0.5-second wait alone holds the
            // busy flag.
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
                // Normally already loaded by loadDataByAniamtion, so this branch only rebuilds
                // when that never ran.
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        // Cleared only after the full 0.6 seconds of waits.
        isSwitchBoardBusy = false;
    }

    /// <summary>
    /// 专业骑士培养按钮被点击
    /// </summary>
    public void clickPromoteCard()
    {
        // With no unworn-armor card, a message is shown and nothing is stored.
        if (!isClothWear_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5f);
            return;
        }
        // The stored value is the index in the sorted lineup array, not a card id; GM's flag is
        // set and the normal exit follows.
        GM.current.needPromoteCardIndex = clothWearCard_;
        GM.current.needPromoteCard = true;
        StartCoroutine(confirmOK());
    }
    /// <summary>
    /// 点击升星按钮
    /// </summary>
    private void clickStarPromoteCard()
    {
        // Mirrors clickPromoteCard for stars: no candidate shows a message, otherwise the
        // sorted-array index goes to GM and the normal exit runs.
        if (!isStarStone_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
            return;
        }
        GM.current.needStarPromoteCard = true;
        GM.current.starPromoteCardIndex = StarPromoteCard;
        StartCoroutine(confirmOK());
    }
    /// <summary>
    /// 继续 按钮被点击
    /// </summary>
    public void confirmClick()
    {
        // The exit coroutine is started before the sound plays; the coroutine's first frame runs
        // right away.
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    /// <summary>
    /// 确定返回游戏
    /// </summary>
    /// <returns></returns>
    public IEnumerator confirmOK()
    {
        //显示结算黑色部分
        if (ourGoal_ <= npcGoal_)
        {
            // On a draw or a loss, the promotion effects are hidden before the screen is left; a
            // win leaves them as they are.
            starUpFx_.gameObject.SetActive(false);
            tiShengFx_.gameObject.SetActive(false);
            shengJieFx_.gameObject.SetActive(false);
        }
        // Waits for the end of the frame before saving and loading.
        yield return new WaitForEndOfFrame();

        // The settlement is synced and GM's delivery is cleared before the loading board appears,
        // so the next scene sees the updated data.
        SaveSyncToMemory();
        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        // After a fixed 0.7-second wait, the Community scene is loaded from every exit path.
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }
    private void shareButton_click()
    {
        // Prepares the screen for a capture: shows the logo and hides the share and confirm
        // buttons. Nothing here restores them.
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
    /// Restores the capture state after about 1.7 seconds, with a message shown in between, then
    /// opens the share board.
    /// </summary>
    private IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);

        // Each object is toggled only if it is not already in the target state, undoing
        // shareButton_click.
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
