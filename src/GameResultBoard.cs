/*
 * Builds the post-match result screen for a career match and hands the result back when the player
 * leaves. loadData starts loadDataByAniamtion, which reads the CareerMatchOutputWrapper delivery
 * from GM. It fills both club panels, places goal markers and animates stars, club experience and
 * money. It then awaits loadOutputData and starts switchBoard, which lazily loads the analysis
 * rows. The isLoadOutputData_ and isLoadAnalysisData_ flags and the isSwitchBoardBusy guard keep
 * each loader from running twice. confirmOK, reached from the promote buttons, writes the delivery
 * back, clears it and loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result board component; every serialized reference must be assigned in the prefab, because the
/// coroutines use them without null checks.
/// </summary>
public class GameResultBoard : MonoBehaviour {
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
    /// Declared but never assigned or read anywhere in this class.
    /// </summary>
    ClubLevelUpBoard clubLevelUpBoard_;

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
    /// Position of the first card that can gain a star, as an index into the sorted lineup array
    /// built in loadDataByAniamtion; it stays -99 when no card qualifies.
    /// </summary>
    int StarPromoteCard = -99;
    /// <summary>
    /// Position of the first card whose isHasArmorNoWear returns true, in the same sorted order; it
    /// stays -99 when none does.
    /// </summary>
    int clothWearCard_ = -99;
    bool isStarStone_;
    bool isClothWear_;
    /// <summary>
    /// Copies of the final score, kept so confirmOK can tell a loss from a win after the delivery
    /// has been cleared.
    /// </summary>
    int ourGoal_;
    int npcGoal_;
    /// <summary>
    /// Set at the start of the matching loader so that loadDataByAniamtion and switchBoard never
    /// fill the same content twice.
    /// </summary>
    bool isLoadOutputData_;
    bool isLoadAnalysisData_;
    /// <summary>
    /// Guards switchBoard: a call made while an earlier switch is still waiting returns at once.
    /// </summary>
    bool isSwitchBoardBusy;

    /// <summary>
    /// The three upgrade-hint effects start hidden; loadDataByAniamtion turns them on only when a
    /// card qualifies.
    /// </summary>
    void Awake()
    {
        starUpFx_.gameObject.SetActive(false);
        tiShengFx_.gameObject.SetActive(false);
        shengJieFx_.gameObject.SetActive(false);
    }
    /// <summary>
    /// Public entry point; the whole screen is filled by a coroutine, so results appear over
    /// several frames.
    /// </summary>
    public void loadData()
    {
        StartCoroutine(loadDataByAniamtion());
    }

    /// <summary>
    /// The confirm and analysis buttons stay disabled until all output rows are laid out, so the
    /// player cannot leave or switch mid-animation.
    /// </summary>
    IEnumerator loadDataByAniamtion()
    {
        Card[] cards;

        this.confirmButton_.gameObject.SetActive(false);
        this.analysisButton_.interactable = false;

        var myBoard = transform.CCFindInParents<GameResultItem>();
        var output = GM.current.getDelivery<CareerMatchOutputWrapper>();
        // A guide task id is sent only when the finished stage is the one right after
        // playerClub.career, and only on a win, or on a loss at stage 1.
        if (output.careerSmallId == (GM.current.playerClub.career + 1) && output.ourGoal > output.npcGoal)
        {
            if (output.careerSmallId == 1)
            {
                GM.current.SendGuideTaskId("世巡赛_" + output.careerSmallId);
            }
            else
            {
                GM.current.SendGuideTaskId("世巡赛_" + output.careerSmallId);
            }
        }
        else if (output.careerSmallId == GM.current.playerClub.career + 1 && output.ourGoal <= output.npcGoal && output.careerSmallId == 1)
        {
            GM.current.SendGuideTaskId("世巡赛_1");
        }

        // 自己球队
        var border = GM.current.playerClub.borderId;
        var asset = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + border);
        clubBorderA_ = Instantiate(asset);
        clubBorderA_.transform.SetParent(clubBorderTransA_.transform, false);
        var myBorderAvter = clubBorderA_.GetComponent<BorderAvter>();
        myBorderAvter.load(GM.current.playerClub.badgeId, MatchType.None, false, true, true);
        myBorderAvter.loadWorldRank(-99, -99);
        clubNameOur_.text = GM.current.playerClub.name;
        teamNameOur_.text = GM.current.playerClub.name;
        clubNameA_.text = GM.current.playerClub.name;
        scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(output.ourGoal);
        closerTime_.text = "90'";

        // Each goal time becomes a ball marker on the timeline, our goals at y = 12.5 and the
        // opponent's at y = -12.5. The time-to-length ratio is scaled by 500 and shifted by 110 -
        // 305: a ratio of 0.5 gives 0.5 × 500 + 110 - 305 = 55, and a ratio of 0 gives -195.
        foreach (var timeTeamA in CoreGameManager.current.matchScoreTimeTeamA)
        {
            GameBall testLivePrefab2 = CMM.current.ui.show<GameBall>(line);
            testLivePrefab2.transform.SetParent(line);
            float xPosA = timeTeamA / CoreGameManager.current.showGameTime * 500 + 110 - 305;
            Vector3 tempATestPositionA = new Vector3(xPosA, 12.5f, 0);
            testLivePrefab2.transform.localPosition = tempATestPositionA;
        }
        foreach (var timeTeamB in CoreGameManager.current.matchScoreTimeTeamB)
        {
            GameBall testLivePrefabB = CMM.current.ui.show<GameBall>(line);
            testLivePrefabB.transform.SetParent(line);
            float xPosB = timeTeamB / CoreGameManager.current.showGameTime * 500 + 110 - 305;
            Vector3 tempBTestPositionB = new Vector3(xPosB, -12.5f, 0);
            testLivePrefabB.transform.localPosition = tempBTestPositionB;
        }

        // Lineup sorted by footballerPosition1 descending, then FIFAAbility descending, then
        // abilityValue ascending. The indexes stored in StarPromoteCard and clothWearCard_ refer
        // to this order, not to the order getTeamALineupCards returns.
        var blaers = GM.current.playerClub.getTeamALineupCards().OrderByDescending(
    a => a.footballerPosition1
).ThenByDescending(
a => a.FIFAAbility
).ThenBy(
a => a.abilityValue
        )
.ToArray();
        cards = blaers;

        // Finds the first card below 5 stars whose soul-stone count covers the cost in
        // CardStarEvolution for its FIFA ability and current star. Cards already at 5 stars are
        // skipped, and a missing soul-stone item counts as 0.
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i].star < 5)
            {
                Item item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
                int have = (item == null ? 0 : item.number);
                int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
                int requestStar = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == cards[i].star).soulStoneCount;
                if (have >= requestStar)
                {
                    StarPromoteCard = i;
                    isStarStone_ = true;
                    break;
                }
            }
        }

        // calArmor runs on each card only up to the first one with armor it does not wear, because
        // the loop stops there.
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

        // A button with nothing to act on is tinted black; otherwise its glow effect is shown.
        // Both promote buttons share the single clothWear check.
        if(!isStarStone_)
        {
            starUpBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            starUpFx_.gameObject.SetActive(true);
        }
        
        if(!isClothWear_)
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
        // On a win the output list is cleared and no click listeners are attached. The upgrade
        // buttons react to clicks only after a loss, and only then can they lead to confirmOK.
        if (output.ourGoal > output.npcGoal)
        {
            outputs_.CCRemoveAllChildren();
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1.0f;
        }
        else
        {
            starUpBtn_.onClick.AddListener(new UnityEngine.Events.UnityAction(clickStarPromoteCard));
            //跳转到强化界面
            tiShengBtn_.onClick.AddListener(new UnityEngine.Events.UnityAction(clickPromoteCard));
            //跳转到进阶界面
            shengJieBtn_.onClick.AddListener(new UnityEngine.Events.UnityAction(clickPromoteCard));
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1.0f;
        }
        // 对手球队
        var careerSmall = CCEntityFactory.create<CareerSmall>(output.careerSmallId);
        var asset2 = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/0");
        clubBorderB_ = Instantiate(asset2);
        clubBorderB_.transform.SetParent(clubBorderTransB_.transform, false);
        var myBorderAvter2 = clubBorderB_.GetComponent<BorderAvter>();
        myBorderAvter2.load(CoreGameManager.current.teamB.data.badgeId, CoreGameManager.currentMatchType, true, false, true);
        myBorderAvter2.loadWorldRank(-1, -99);
        clubNameVS_.text = careerSmall.name;
        clubNameB_.text = careerSmall.name;
        teamNameVS_.text = careerSmall.name;
        scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(output.npcGoal);

        // Word effects by index: 0 is shown on a win, 1 on a loss and 2 on a draw; all are hidden
        // first.
        resultImageWordFx_[0].gameObject.SetActive(false);
        resultImageWordFx_[1].gameObject.SetActive(false);
        resultImageWordFx_[2].gameObject.SetActive(false);
       
        var matchStars = output.matchStar;
        
        var diffGoal = output.ourGoal - output.npcGoal;

        foreach(var star in stars_)
        {
            star.gameObject.SetActive(false);
        }

        if(diffGoal > 0)
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
            // Stars appear one by one: particle first, then the star after 0.15 s. The loop stops
            // at three, so a matchStar of 5 still shows only stars 0 to 2, and a win with
            // matchStar 0 shows none.
            for (int i = 0; i < matchStars; i++)
            {
                if (i == 3)
                {
                    break;
                }
                starsParticleSystem_[i].gameObject.SetActive(true);
                yield return new WaitForSeconds(0.15f);
                switch(i)
                {
                    case 0:
                        stars_[0].gameObject.SetActive(true);
                        break;
                    case 1:
                        stars_[1].gameObject.SetActive(true);
                        break;
                    case 2:
                        stars_[2].gameObject.SetActive(true);
                        break;
                }
            }
        }
        else
        {
            if(diffGoal == 0)
            {
                resultImageWordFx_[2].gameObject.SetActive(true);
            }
            else
            {
                resultImageWordFx_[1].gameObject.SetActive(true);
            }
        }

        
        var beforClub = GM.current.playerClub;
        // The club experience bar runs in parallel and is not awaited; the new values come from
        // the delivery, the old ones from playerClub as it stands now.
        StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, clubLV_, output.exp, beforClub.exp, output.level, beforClub.level));

        // Money counts up from 0 to the amount gained, output.money minus the club's current
        // money.
        money_.startProgressAnimation((int)0, (int)(output.money - beforClub.money), 10, 0.04f);
        // Output rows are awaited here, so the confirm button only scales in after every card and
        // item row has been placed.
        if (!isLoadOutputData_)
        {
            // 各种输出
            yield return StartCoroutine(loadOutputData());
        }
        confirmButton_.gameObject.SetActive(true);
        confirmButton_.localScale = Vector3.zero;
        confirmButton_.runAction(new CCScaleTo(1, 0.1f));

        // 调整左右
        StartCoroutine(switchBoard());
        analysisButton_.interactable = true;
    }

    /// <summary>
    /// Fills the card experience list and the item outputs from the delivery, one row every 0.05 s.
    /// Called either from loadDataByAniamtion or from switchBoard, whichever comes first.
    /// </summary>
    IEnumerator loadOutputData()
    {
        isLoadOutputData_ = true;

        var data = GM.current.getDelivery<CareerMatchOutputWrapper>();
        var club = GM.current.playerClub;

        // Cards go in a two-column grid. Slot i is at 226.4 + (i % 2) × 448 across and -22 + (i /
        // 2) × -28 down, so i = 3 lands at (674.4, -50). A card missing from club.cards is skipped
        // but still uses up its slot.
        if (data.cards != null)
        {
            var FirstPos = new Vector2(226.4f, -22);
            var Offset = new Vector2(448f, -28);
            var MaxCountPerCol = 2;
            var prefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            int i;
            for (i = 0; i < data.cards.Length; ++i)
            {
                Card wrapperItem = data.cards[i];
                Baller balleritem = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                int cardGoal = 0;
                // Goals for a card come from its Baller statistics if it is still on the pitch.
                // Otherwise they come from teamA's per-id statistics, if its id is in
                // originalCardIds; if neither matches, the count stays 0.
                if (balleritem != null)
                {//主力
                    cardGoal = balleritem.statisticData.goalCount;
                }
                else
                {//替补
                    for(int j=0,l = GM.current.playerClub.originalCardIds.Count;j< l;j++)
                    {
                        int iD = GM.current.playerClub.originalCardIds[j];
                        if ( iD == wrapperItem.id && 
                            CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(iD))
                        {
                            cardGoal = CoreGameManager.current.teamA.dicMatchStatisticsData_[iD].goalCount;
                        }
                    }
                }

                Card card = club.cards.FirstOrDefault(a=>a.id == wrapperItem.id);
                if (card != null)
                {
                    var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefab);
                    item.loadData(card, cardGoal);
                    // The delivery carries the new exp and level, while club.cards still holds the
                    // old ones, so the bar animates from old to new.
                    StartCoroutine(startProgressAnimation<CardLevel>(item,
                        item.expsLoadingBar, item.LV, (float)wrapperItem.exp, card.exp, wrapperItem.level, card.level));

                    var tr = item.transform as RectTransform;
                    tr.anchoredPosition = FirstPos + new Vector2((i % MaxCountPerCol) * Offset.x, (i / MaxCountPerCol) * Offset.y);
                    tr.CCSetAllAlpha(0);
                    tr.runAction(new CCFadeAllTo(1, 0.1f));

                    yield return new WaitForSeconds(0.05f);
                }
            }

            FirstPos = default(Vector2);
            Offset = default(Vector2);
            prefab = null;
        }

        //替补球员属性更新
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            var FirstPos = new Vector2(226.4f, -22);
            var Offset = new Vector2(448f, -28);
            var MaxCountPerCol = 2;
            var prefab = CMM.current.ui.createPrefab<GameResultCardItem>();
            int i;
            int count;
            for (i = 0, count = GM.current.playerClub.nowCardIds.Count; i < count; ++i)
            {
                int changeCardId = GM.current.playerClub.nowCardIds[i];
                Baller balleritem = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int cardGoal = 0;
                if (balleritem != null)
                {//主力
                    cardGoal = balleritem.statisticData.goalCount;
                }
                Card card = club.cards.FirstOrDefault(a => a.id == changeCardId);
                if (card != null)
                {
                    var item = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefab);
                    item.loadData(card, cardGoal);
                    // Old and new values here are the same exp and level, so the bar is drawn
                    // without gaining and the level-up effect never fires.
                    StartCoroutine(startProgressAnimation<CardLevel>(item,
                        item.expsLoadingBar, item.LV, (float)card.exp, card.exp, card.level, card.level));

                    var tr = item.transform as RectTransform;
                    int row = i + (data.cards != null ? data.cards.Length : 0);
                    tr.anchoredPosition = FirstPos + new Vector2((row % MaxCountPerCol) * Offset.x, (row / MaxCountPerCol) * Offset.y);
                    tr.CCSetAllAlpha(0);
                    tr.runAction(new CCFadeAllTo(1, 0.1f));

                    yield return new WaitForSeconds(0.05f);
                }
            }
            FirstPos = default(Vector2);
            Offset = default(Vector2);
            prefab = null;
        }
        // On a stage with no stars yet (getStars is 0) and a firstItemGroup, each delivered item
        // that matches a group entry by both type and id is left out of the list. In any other
        // case every delivered item is shown.
        if (data.items != null)
        {
            List<Item> itemList=new List<Item>();
            CareerSmall cs = CCEntityFactory.create<CareerSmall>(data.careerSmallId);
            int starCount = cs.getStars();
            if(cs.firstItemGroup != null && starCount == 0)
            {
                for(int i=0;i<data.items.Length;i++)
                {
                    bool isContain = false;
                    Item temp= data.items[i];
                    for(int j=0,n= cs.firstItemGroup.groupItems.Length;j<n;j++)
                    {
                        ItemGroupItem item = cs.firstItemGroup.groupItems[j];
                        if (item.type != temp.type || item.id != temp.id)
                        {
                            continue;
                        }
                        isContain = true;
                        break;

                    }
                    if (!isContain)
                    {
                        itemList.Add(temp);
                    }

                    
                }
                Item[] itemArray = itemList.ToArray();
                for(int i=0;i<itemArray.Length;i++)
                {
                    var item = itemArray[i];
                        CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                        yield return new WaitForSeconds(0.05f);
                }
            }
            else
            {
                for (int i = 0; i < data.items.Length; i++)
                {
                    var item = data.items[i];
                    CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }
    }

    /// <summary>
    /// Builds one analysis row per key in MatchData.NameKeys, skipping "ballRate"; it only runs
    /// when the delivery has both the our and their data.
    /// </summary>
    IEnumerator loadAnalysisData()
    {
        isLoadAnalysisData_ = true;
        var data = GM.current.getDelivery<CareerMatchOutputWrapper>();
        if (data != null && data.our != null && data.their != null) 
        {
            var FirstPos = new Vector2(0, 111);
            var Offset = new Vector2(0, -37);
            var MaxCountPerCol = 1;

            var analysisKeys = MatchData.NameKeys.Keys.ToArray();
            var prefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
            int i;
            int maxCount = analysisKeys.Length;
             string ourResult = "";
            string theirResult = "";
            for (i = 0; i < maxCount; ++i)
            {
                string analysisKey = analysisKeys[i];
                if (analysisKey == "ballRate")
                {//控球率不放
                    continue;
                }

                // Float stats are treated as fractions: the value is multiplied by 100, clamped to
                // 0..100 and printed with no decimals, so 0.456 shows as "46%" and 1.2 as "100%".
                // Other stats are printed as ints.
                if (data.our.isType<float>(analysisKey))
                {
                    float fValueOur = data.our.getValue<float>(analysisKey) * 100.0f;
                    if (fValueOur > 100.0f)
                        fValueOur = 100.0f;
                    else if (fValueOur < 0.0f)
                        fValueOur = 0.0f;
                    float fValueTheir = data.their.getValue<float>(analysisKey) * 100.0f;
                    if (fValueTheir > 100.0f)
                        fValueTheir = 100.0f;
                    else if (fValueTheir < 0.0f)
                        fValueTheir = 0.0f;
                    ourResult = string.Format("{0:f0}%", fValueOur);
                    theirResult = string.Format("{0:f0}%", fValueTheir);
                }
                else
                {
                    ourResult = string.Format("{0}", data.our.getValue<int>(analysisKey));
                    theirResult = string.Format("{0}", data.their.getValue<int>(analysisKey));
                }
                GameResultAnalysisItem item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, prefab);
                item.loadData(MatchData.NameKeys[analysisKey], ourResult, theirResult);
                // Even-indexed rows hide their background, giving alternating stripes.
                if (i % 2 == 0) item.bgEnable = false;
                var tr = item.transform as RectTransform;
                // With one column the x offset is always 0 and y is 111 - 37 × i. The skipped
                // "ballRate" key still advances i, so it leaves an empty row where it sits.
                tr.anchoredPosition = FirstPos + new Vector2((i % MaxCountPerCol) * Offset.x, (i / MaxCountPerCol) * Offset.y);
                tr.CCSetAllAlpha(0);
                tr.runAction(new CCFadeAllTo(1, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }

            FirstPos = default(Vector2);
            Offset = default(Vector2);
            analysisKeys = null;
            prefab = null;
        }
    }

    #region 等级进度
    /// <summary>
    /// Card version of the progress animation; it matches the overload below and then plays the
    /// card's level-up effect if a higher level was reached.
    /// </summary>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem,CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        lvText.text = "LV" + oldLevel;
        var clubLevels = CCEntityFactory.createBySource<T>();
        T currentEntiyLevel = null;
        for (int i = 0, newLevel; true; ++i)
        {
            newLevel = oldLevel + i;
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id;
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            loadingBar.setValueMask( oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0) yield return new WaitForSeconds(0.25f);

            var fromExp = currentExp;
            var fromOldExp = oldExp;
            if (newLevel < currentLevel)
            {
                fromExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    fromOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                fromOldExp = 0;
            }
            yield return StartCoroutine(loadingBar.setAnimationValueMask( fromExp, fromOldExp, currentEntiyLevel.levelUpExp));
            if (currentLevel <= newLevel)
            {
                break;
            }
        }

        // Reached only through the loop's break; the two early yield break exits for maximum level
        // never play the effect.
        if(currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }       
    }

    /// <summary>
    /// Walks the level table T upward from oldLevel, one entry per level. If no entry exists, or
    /// oldExp already meets levelUpExp, the bar is set full with the maximum-level text and the
    /// coroutine stops. Otherwise the bar is set to oldExp of levelUpExp and, on the first level
    /// only, held for 0.25 s before animating.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        lvText.text = "LV" + oldLevel;
        var clubLevels = CCEntityFactory.createBySource<T>();
        for (int i = 0, newLevel; true; ++i)
        {
            newLevel = oldLevel + i;
            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }
            lvText.text = "LV" + currentEntiyLevel.id;
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            loadingBar.setValueMask( oldExp, currentEntiyLevel.levelUpExp);
            if (i == 0) yield return new WaitForSeconds(0.25f);

            // Levels passed on the way up animate to full levelUpExp, and every level after the
            // first starts from 0. Example: from level 3 with 50 exp to level 4 with 20 exp, where
            // level 3 needs 100, the bar runs 50→100 on level 3, then 0→20 on level 4.
            var fromExp = currentExp;
            var fromOldExp = oldExp;
            if (newLevel < currentLevel)
            {
                fromExp = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    fromOldExp = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                fromOldExp = 0;
            }
            yield return StartCoroutine(loadingBar.setAnimationValueMask( fromExp, fromOldExp, currentEntiyLevel.levelUpExp));

            // The loop ends once it has animated currentLevel. If currentLevel is not above
            // oldLevel, that happens after the first pass.
            if (currentLevel <= newLevel)
            {
                break;
            }
        }
    }
    #endregion

    #region 点击按钮事件
    /// <summary>
    /// Wired to both the tiSheng and shengJie buttons. It records clothWearCard_ in GM as the card
    /// to promote and leaves through confirmOK.
    /// </summary>
    public void clickPromoteCard()
    {
        if(!isClothWear_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5F);
            return;
        }
        // 跳转到进阶界面
        GM.current.needPromoteCardIndex = clothWearCard_;
        GM.current.needPromoteCard = true;
        StartCoroutine(confirmOK());
    }

    /// <summary>
    /// Records StarPromoteCard in GM as the card to star up, then leaves the screen the same way.
    /// </summary>
    void clickStarPromoteCard()
    {
        if(!isStarStone_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5F);
            return;
        }
        GM.current.needStarPromoteCard = true;
        GM.current.starPromoteCardIndex = StarPromoteCard;
        StartCoroutine(confirmOK());
    }

    /// <summary>
    /// Public iterator, so nothing in it runs unless it is passed to StartCoroutine. The upgrade
    /// glows are turned off on a loss or draw.
    /// </summary>
    public IEnumerator confirmOK()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (ourGoal_ <= npcGoal_) // 赛敌失败
        {
            starUpFx_.gameObject.SetActive(false);
            tiShengFx_.gameObject.SetActive(false);
            shengJieFx_.gameObject.SetActive(false);
        }
        yield return new WaitForEndOfFrame();

        // The delivery is written back with syncToMemory before clearDelivery; once cleared, the
        // board can no longer read the result.
        var output = GM.current.getDelivery<CareerMatchOutputWrapper>();
        if (output != null)
        {
            output.syncToMemory();
            GM.current.clearDelivery();
        }

        CMM.current.ui.show<LoadingBoard>();
        yield return new WaitForSeconds(0.7f);
        // The lineup is reset only after the loading board has been up for 0.7 s, just before the
        // Community scene is loaded.
        GM.current.playerClub.resetCardLineup();
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
    }

    /// <summary>
    /// Toggles isCardExpsContentShow and starts the loader for the side now in view, if it has not
    /// run yet. The loader is started but not awaited, and the busy flag is held for 0.6 s. The
    /// sound plays even when a busy call returns early.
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
            yield return new WaitForSeconds(0.1f);

            if (!isLoadAnalysisData_)
            {//加载比赛数据
                StartCoroutine(loadAnalysisData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            isCardExpsContentShow = true;
            yield return new WaitForSeconds(0.1f);

            if (!isLoadOutputData_)
            {// 各种输出
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }
        isSwitchBoardBusy = false;
    }
    #endregion

    /// <summary>
    /// Starts true, so the first switchBoard call turns to the analysis side.
    /// </summary>
    bool isCardExpsContentShow = true;
}
