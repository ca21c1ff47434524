/*
 * Shows the friend-challenge match result screen. It reads the settlement delivery from GM, then
 * fills in both clubs' logos, names and scores and places goal markers on a timeline. It also
 * flags the first lineup card that can gain a star or be promoted, animates the club and card
 * experience bars, lists loot and match statistics, and on confirm syncs the delivery before
 * opening a level-up board or loading the Community scene. loadData starts the main coroutine,
 * which awaits loadOutputData and then starts switchBoard, and switchBoard loads the statistics
 * panel the first time it runs. The isLoad flags stop a panel from being filled twice, and the
 * delivery must already be set when loadData is called, because the main coroutine uses it without
 * a null check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class FriendChallengeMatchResultBoard : MonoBehaviour
{
    [SerializeField] protected Image clubImageOur_;
    [SerializeField] protected Text clubNameOur_;
    [SerializeField] protected Image scoreOur_;
    [SerializeField] protected Image clubImageVS_;
    [SerializeField] protected Text clubNameVS_;
    [SerializeField] protected Image scoreVS_;

    [SerializeField] protected Text clubLV_;
    [SerializeField] protected CCLoadingBar clubExps_;
    [SerializeField] protected Text cupNumbers_;

    [SerializeField] protected RectTransform cardExpsRealContent_;
    [SerializeField] protected RectTransform outputs_;
    [SerializeField] protected RectTransform analysisRealContent_;
    [SerializeField] protected Text analysisButtonText_; //数据统计文字
    [SerializeField] protected Button analysisButton_; //数据统计按钮

    [SerializeField] protected RectTransform confirmButton_;
    [SerializeField] protected Image[] stars_;
    [SerializeField] protected GameObject[] starsParticleSystem_;

    [SerializeField] protected GameObject[] resultImageWordFx_;
    [SerializeField] protected GameObject GuideFX_;

    [SerializeField] protected Text teamNameOur_; //我方球队名字
    [SerializeField] protected Text teamNameVS_; //客场球队名字
    [SerializeField] protected Text clubNameA_; //A球队名字 
    [SerializeField] protected Text clubNameB_; //B球队名字 
    [SerializeField] protected Text closerTime_; //结束时间
    [SerializeField] protected Transform line; //线的Transform

    #region[比赛中改变球员]

    [SerializeField] protected Button starUpBtn_;
    [SerializeField] protected GameObject starUpFx_;

    [SerializeField] protected Button tiShengBtn_;
    [SerializeField] protected GameObject tiShengFx_;

    [SerializeField] protected Button shengJieBtn_;
    [SerializeField] protected GameObject shengJieFx_;

    #endregion

    private bool isStarStone_; //判断是否有可升星 
    /// <summary>
    /// Index into the sorted lineup array built in loadDataByAniamtion, not into the club's card
    /// list. It stays -99 when no card qualifies.
    /// </summary>
    private int StarPromoteCard = -99; //记录可升星球员位置

    private bool isClothWear_; //判断是否有球员卡可进阶
    /// <summary>
    /// Same sentinel and indexing as StarPromoteCard: the index of the first sorted lineup card
    /// that isHasArmorNoWear reports.
    /// </summary>
    private int clothWearCard_ = -99; //记录穿着原状态这张可进阶的卡

    /// <summary>
    /// Copies of the delivery scores. confirmOK compares these copies to decide whether to hide the
    /// button effects.
    /// </summary>
    private int ourGoal_;
    private int npcGoal_;

    /// <summary>
    /// Set to true at the start of loadOutputData and loadAnalysisData, so switchBoard never starts
    /// a second fill of a panel that already has rows.
    /// </summary>
    private bool isLoadOutputData_;
    private bool isLoadAnalysisData_;

    /// <summary>
    /// Starts as true, so the automatic switchBoard call at the end of loadDataByAniamtion flips to
    /// the statistics side and loads it.
    /// </summary>
    private bool isCardExpsContentShow = true;
    /// <summary>
    /// Guards switchBoard against overlapping runs. A call made while this is set still plays the
    /// click sound, then returns.
    /// </summary>
    private bool isSwitchBoardBusy;

    /// <summary>
    /// The three button effects start hidden and are shown only when loadDataByAniamtion finds an
    /// eligible card.
    /// </summary>
    void Awake()
    {
        confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);
        starUpFx_.gameObject.SetActive(false);
        tiShengFx_.gameObject.SetActive(false);
        shengJieFx_.gameObject.SetActive(false);
    }

    public void loadData()
    {
        StartCoroutine(loadDataByAniamtion());
    }

    IEnumerator loadDataByAniamtion()
    {
        // The confirm button stays hidden and the statistics button disabled until the loot list
        // has finished populating. Both are restored at the end of this coroutine.
        confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;

        transform.CCFindInParents<GameResultItem>();
        var delivery = GM.current.getDelivery<FriendChallengeSettlementWrapper>();

        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 我方各项赋值

        var badge = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
        clubImageOur_.sprite = CMM.current.ui.createSprite<ClubAvatar>(badge.resId); //球队logo赋值
        clubNameOur_.text = GM.current.playerClub.name; //球队名字赋值
        teamNameOur_.text = GM.current.playerClub.name; //球队名字赋值(文字)
        clubNameA_.text = GM.current.playerClub.name; //球队名字赋值("库尔德斯坦" VS)
        scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(delivery.ourGoal); //比分
        closerTime_.text = "90'"; //动画时间固定90

        #endregion

        #region >>>>>>>>>>>>>>>>比赛时间轴>>>>>>>>>>>>>>>>

        var scroretimelistA = CoreGameManager.current.matchScoreTimeTeamA;
        var scroretimelistB = CoreGameManager.current.matchScoreTimeTeamB;

        foreach (var item in scroretimelistA)
        {
            GameBall archive = CMM.current.ui.show<GameBall>(line);
            archive.transform.SetParent(line);
            // Maps a goal time to an X position on the 500-unit timeline shifted by -195. A goal
            // at time 0 lands at -195, one at showGameTime lands at 305, and one at half of
            // showGameTime lands at 55.
            float positionX = (item / CoreGameManager.current.showGameTime * 500) + 110 - 305;
            // Team A markers sit 12.5 above the line and team B markers 12.5 below it.
            Vector3 center = new Vector3(positionX, 12.5f, 0);
            archive.transform.localPosition = center;
        }

        foreach (var item in scroretimelistB)
        {
            GameBall archive2 = CMM.current.ui.show<GameBall>(line);
            archive2.transform.SetParent(line);
            float positionX = (item / CoreGameManager.current.showGameTime * 500) + 110 - 305;
            Vector3 center = new Vector3(positionX, -12.5f, 0);
            archive2.transform.localPosition = center;
        }

        #endregion

        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 11个球员各项赋值

        // Sorts by position descending, then FIFA ability descending, then ability value
        // ascending. StarPromoteCard and clothWearCard_ index into this order.
        var cards = GM.current.playerClub.getTeamALineupCards().OrderByDescending(a => a.footballerPosition1).ThenByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();
        for (int i = 0; i < cards.Length; ++i)
        {
            // Only cards below 5 stars are checked. The soul stones held are matched by card id,
            // and the required count comes from the CardStarEvolution row for the card's FIFA
            // ability level and current star. For example, holding 30 stones against a need of 20
            // selects the card, and the loop stops at the first match.
            if (cards[i].star < 5)
            {
                var item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
                var has_item_number = item == null ? 0 : item.number;
                var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
                var need_item_number = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == cards[i].star).soulStoneCount;
                if (has_item_number >= need_item_number)
                {
                    StarPromoteCard = i;
                    isStarStone_ = true;
                    break;
                }
            }
        }

        //判断是否有调整穿着
        for (int a = 0; a < cards.Length; ++a)
        {
            //限制条件：球衣&&职业
            cards[a].calArmor();
            // calArmor runs just before this check on each card. The first card that reports armor
            // it is not wearing is recorded.
            if (cards[a].isHasArmorNoWear())
            {
                isClothWear_ = true;
                clothWearCard_ = a;
                break;
            }
        }

        //升星球员按钮激活
        if (!isStarStone_)
        {
            // With no eligible card the button image is tinted black. The button still gets its
            // listener on a non-win, and clicking it then shows a message.
            starUpBtn_.GetComponent<Image>().color = Color.black;
        }
        else
        {
            starUpFx_.gameObject.SetActive(true);
        }

        //提升&进阶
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

        ourGoal_ = delivery.ourGoal;
        npcGoal_ = delivery.npcGoal;

        // On a win the loot container is cleared before loadOutputData adds items. The star and
        // promote buttons get click listeners only in the non-win branch.
        if (delivery.ourGoal > delivery.npcGoal) //我获胜
        {
            outputs_.CCRemoveAllChildren();
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1.0f;
        }
        else
        {
            //添加升星点击事件
            starUpBtn_.GetComponent<Button>().onClick.AddListener(clickStarPromoteCard);
            tiShengBtn_.GetComponent<Button>().onClick.AddListener(clickPromoteCard);
            shengJieBtn_.GetComponent<Button>().onClick.AddListener(clickPromoteCard);

            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1.0f;
        }

        #endregion

        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 对方各项赋值

        if (delivery.ourGoal > delivery.npcGoal) //我获胜播放声音
        {
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1.0f;
        }
        else
        {
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1.0f;
        }

        var badgeVS = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.challengeFriendBadgeId);
        clubImageVS_.sprite = CMM.current.ui.createSprite((ClassType)badgeVS.resType, badgeVS.resId); //logo赋值
        clubNameVS_.text = GM.current.playerClub.challengeFriendName; //球队名字赋值
        scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(delivery.npcGoal); //比分

        clubNameB_.text = GM.current.playerClub.challengeFriendName; //球队名字赋值("VS 圣东尼高瞻远瞩")
        teamNameVS_.text = GM.current.playerClub.challengeFriendName; //球队名字赋值

        // All three result words are hidden, then exactly one is shown from the goal difference
        // held in exp. For example, a 2-2 score gives 0, which shows the draw word.
        resultImageWordFx_[0].gameObject.SetActive(false); //胜
        resultImageWordFx_[1].gameObject.SetActive(false); //负
        resultImageWordFx_[2].gameObject.SetActive(false); //平

        int exp = delivery.ourGoal - delivery.npcGoal;

        // Every star image is hidden, and this method does not turn any back on.
        foreach (var star in stars_)
        {
            star.gameObject.SetActive(false);
        }

        if (exp > 0) //胜利
        {
            resultImageWordFx_[0].gameObject.SetActive(true);
        }
        else if (exp == 0) //平
        {
            resultImageWordFx_[2].gameObject.SetActive(true);
        }
        else //失败
        {
            resultImageWordFx_[1].gameObject.SetActive(true);
        }

        #endregion

        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 球队基本信息

        var playerClub = GM.current.playerClub;

        // Not awaited, so the club bar animates alongside the loot list. The delivery values are
        // the targets and the club's current exp and level are the starting point, because the
        // delivery is not synced until confirmOK.
        StartCoroutine(startProgressAnimation<ClubLevel>(this.clubExps_, this.clubLV_,
                    delivery.exp, playerClub.exp, delivery.level, playerClub.level));

        #endregion

        #region >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> 战利品

        if (!isLoadOutputData_)
        {
            // Awaited, so the confirm button and statistics button come back only after every loot
            // row has been placed.
            yield return StartCoroutine(loadOutputData());
        }

        #endregion

        this.confirmButton_.gameObject.SetActive(true);
        // The confirm button starts at zero scale and grows through CCScaleTo.
        this.confirmButton_.localScale = Vector3.zero;
        this.confirmButton_.runAction(new CCScaleTo(1f, 0.1f));

        // Flips the board to the statistics side, which loads it lazily.
        StartCoroutine(switchBoard());

        analysisButton_.interactable = true;
    }

    /// <summary>
    /// Fills the loot panel with one row per card, staggered by 0.05 s. Lineup cards from the
    /// delivery animate from the club's values to the delivery values, cards in nowCardIds are
    /// shown unchanged, and the item rewards follow.
    /// </summary>
    IEnumerator loadOutputData()
    {
        isLoadOutputData_ = true;
        var delivery = GM.current.getDelivery<FriendChallengeSettlementWrapper>();
        var playerClub = GM.current.playerClub;

        #region 球员卡信息


        // Cards from the lineup animate from the club's current exp/level up to the delivery's
        // values; cards in nowCardIds below are shown at their current values with no change.
        var wrapperItems = delivery.cards;
        if (wrapperItems != null)
        {
            // Two-column grid: slot i is placed at position plus ((i % 2) * 448, (i / 2) * -28).
            // For slot 3 that gives (674.4, -50).
            Vector2 position = new Vector2(226.4f, -22);
            Vector2 offset = new Vector2(448, -28);
            int columnCount = 2;

            // The prefab is created once and passed as the template for every row in this list.
            GameObject archive = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < wrapperItems.Length; ++i)
            {
                int changeCardId = wrapperItems[i].id;

                // The goal count comes from the matching baller still in team A. Failing that, it
                // falls back to the per-id match statistics, but only for ids listed in
                // originalCardIds. Otherwise it stays 0.
                Baller find = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int goalCount = 0;
                if (find != null)
                {
                    goalCount = find.statisticData.goalCount;
                }
                else
                {
                    for (int j = 0, jz = GM.current.playerClub.originalCardIds.Count; j < jz; j++)
                    {
                        var id = GM.current.playerClub.originalCardIds[j];
                        if (id == changeCardId && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(id))
                        {
                            goalCount = CoreGameManager.current.teamA.dicMatchStatisticsData_[id].goalCount;
                        }
                    }
                }

                var cardItem = playerClub.cards.FirstOrDefault(a => a.id == changeCardId);
                // A card missing from the club is skipped, but i still advances, so its grid slot
                // stays empty.
                if (cardItem == null) continue;
                GameResultCardItem valueCard = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, archive);
                valueCard.loadData(cardItem, goalCount);
                // The delivery exp and level are the targets, and the card's stored values are the
                // start.
                StartCoroutine(startProgressAnimation<CardLevel>(valueCard, valueCard.expsLoadingBar, valueCard.LV,
                    wrapperItems[i].exp, cardItem.exp, wrapperItems[i].level, cardItem.level));

                var view = valueCard.transform as RectTransform;
                view.anchoredPosition = position + new Vector2((i % columnCount) * offset.x, (i / columnCount) * offset.y);
                view.CCSetAllAlpha(0f);
                view.runAction(new CCFadeAllTo(1f, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }
        }

        // Both the start and target values equal the card's stored exp and level, so the bar just
        // settles at its current fill. The goal count here comes only from active ballers.
        if (GM.current.playerClub.nowCardIds.Count > 0)
        {
            // This list uses the same start position as the list above and continues its slot
            // indices after the lineup cards.
            int startIndex2 = wrapperItems != null ? wrapperItems.Length : 0;
            Vector2 position2 = new Vector2(226.4f, -22);
            Vector2 offset2 = new Vector2(448, -28);
            int columnCount2 = 2;

            GameObject archive = CMM.current.ui.createPrefab<GameResultCardItem>();
            for (int i = 0; i < GM.current.playerClub.nowCardIds.Count; ++i)
            {
                int changeCardId = GM.current.playerClub.nowCardIds[i];

                Baller find = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
                int goalCount = 0;
                if (find != null)
                {
                    goalCount = find.statisticData.goalCount;
                }

                var cardItem = playerClub.cards.FirstOrDefault(a => a.id == changeCardId);
                if (cardItem == null) continue;
                GameResultCardItem valueCard = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, archive);
                valueCard.loadData(cardItem, goalCount);
                StartCoroutine(startProgressAnimation<CardLevel>(valueCard, valueCard.expsLoadingBar, valueCard.LV,
                    cardItem.exp, cardItem.exp, cardItem.level, cardItem.level));

                var view = valueCard.transform as RectTransform;
                view.anchoredPosition = position2 + new Vector2(((startIndex2 + i) % columnCount2) * offset2.x, ((startIndex2 + i) / columnCount2) * offset2.y);
                view.CCSetAllAlpha(0f);
                view.runAction(new CCFadeAllTo(1f, 0.1f));

                yield return new WaitForSeconds(0.05f);
            }
        }

        #endregion

        #region 球员卡获得的道具

        // Each delivered item becomes a row under outputs_. No explicit position is set here.
        if (delivery.items != null)
        {
            for (int i = 0; i < delivery.items.Length; ++i)
            {
                var item = delivery.items[i];
                CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);

                yield return new WaitForSeconds(0.05f);
            }
        }

        #endregion
    }

    /// <summary>
    /// Fills the statistics panel with one row per MatchData.NameKeys entry. Our value is on the
    /// left and theirs on the right. Nothing is added unless the delivery and both stat sets exist.
    /// </summary>
    IEnumerator loadAnalysisData()
    {
        isLoadAnalysisData_ = true;

        var delivery = GM.current.getDelivery<FriendChallengeSettlementWrapper>();
        if (delivery != null &&
            delivery.our != null &&
            delivery.their != null)
        {
			var position = new Vector2(0, 111);
			var offset = new Vector2(0, -37);
			int columnCount = 1;

			var keys = MatchData.NameKeys.Keys.ToArray();
			GameObject archive = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
			for (int i = 0; i < keys.Length; ++i)
			{
				var key = keys[i];

				string left;
				string right;
				// Float stats are shown as whole percentages, so 0.537 becomes "54%". All other
				// stats are read as ints and printed as they are.
				if (delivery.our.isType<float>(key))
				{
					left = string.Format("{0:f0}%", delivery.our.getValue<float>(key) * 100f);
					right = string.Format("{0:f0}%", delivery.their.getValue<float>(key) * 100f);
				}
				else
				{
					left = string.Format("{0}", delivery.our.getValue<int>(key));
					right = string.Format("{0}", delivery.their.getValue<int>(key));
				}

				var item_value = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, archive);
				item_value.loadData(MatchData.NameKeys[key], left, right);
				// Every even row has its background turned off, which gives alternating row
				// shading.
				if (i % 2 == 0)
				{
					item_value.bgEnable = false;
				}

				var view = item_value.transform as RectTransform;
				// Single column: rows step down by 37 from y 111, so row 3 sits at y 0.
				view.anchoredPosition = position + new Vector2((i % columnCount) * offset.x, (i / columnCount) * offset.y);
				view.CCSetAllAlpha(0f);
				view.runAction(new CCFadeAllTo(1f, 0.1f));

				yield return new WaitForSeconds(0.05f);
			}
		}
    }

    /// <summary>
    /// Animates a card's bar level by level from (oldLevel, oldExp) to (currentLevel, currentExp),
    /// using the UpgradeLevel table T to find each level's levelUpExp. A currentExp of -99 is
    /// treated as 0. For example, starting at level 3 with 40 exp and ending at level 4 with 10
    /// exp, where level 3 needs 100: the first pass fills from 40 to 100, the second fills from 0
    /// to 10, and the loop then stops.
    /// </summary>
    IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        if (currentExp == -99)
        {
            currentExp = 0;
        }

        lvText.text = "LV" + oldLevel;

        var clubLevels = CCEntityFactory.createBySource<T>();

        T currentEntiyLevel = null;
        for (int i = 0; ; ++i)
        {
            int newLevel = oldLevel + i;

            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
            // If there is no table row for this level, the bar shows the maximum-level text at
            // full fill and the coroutine ends without the card effect.
            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;
            // The row was looked up by this id, so the first half of the test always holds. In
            // effect, the bar is treated as maxed when oldExp already reaches the level's
            // requirement.
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                yield break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);

            if (i == 0)
            {
                // The pause happens only before the first level's fill.
                yield return new WaitForSeconds(0.25f);
            }

            float currentExpPlus = currentExp;
            float oldExpPlus = oldExp;
            // Levels below the target fill to the full requirement. Every level after the starting
            // one begins from 0.
            if (newLevel < currentLevel)
            {
                currentExpPlus = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    oldExpPlus = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                oldExpPlus = 0;
            }

            yield return StartCoroutine(loadingBar.setAnimationValue(currentExpPlus, oldExpPlus, currentEntiyLevel.levelUpExp));

            if (currentLevel <= newLevel)
            {
                break;
            }
        }

        // currentEntiyLevel is non-null here because the null case ends the coroutine earlier. The
        // card effect plays only when at least one level was gained.
        if (currentEntiyLevel.id > oldLevel)
        {
            cardItem.loadFX();
        }
    }

    /// <summary>
    /// Club-bar variant of the card animation with the same level-walking rules. It has no card
    /// item and plays no level-up effect, and it uses break instead of yield break on the
    /// maximum-level paths.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
    {
        if (currentExp == -99)
        {
            currentExp = 0;
        }

        lvText.text = "LV" + oldLevel;

        var clubLevels = CCEntityFactory.createBySource<T>();

        for (int i = 0; ; ++i)
        {
            int newLevel = oldLevel + i;

            var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);

            if (currentEntiyLevel == null)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                break;
            }

            lvText.text = "LV" + currentEntiyLevel.id;
            if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp)
            {
                loadingBar.setText(l.localize("已满级"));
                loadingBar.value = 1f;
                break;
            }

            loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);

            if (i == 0)
            {
                yield return new WaitForSeconds(0.25f);
            }

            float currentExpPlus = currentExp;
            float oldExpPlus = oldExp;
            if (newLevel < currentLevel)
            {
                currentExpPlus = currentEntiyLevel.levelUpExp;
                if (newLevel != oldLevel)
                {
                    oldExpPlus = 0;
                }
            }
            else if (newLevel != oldLevel)
            {
                oldExpPlus = 0;
            }

            yield return StartCoroutine(loadingBar.setAnimationValue(currentExpPlus, oldExpPlus, currentEntiyLevel.levelUpExp));

            if (currentLevel <= newLevel)
            {
                break;
            }
        }
    }
    /// <summary>
    /// Toggles between the loot and statistics sides. It changes the button label to name the other
    /// side and lazily fills whichever panel has not been loaded yet. The busy flag stays set for
    /// about 0.6 s, so rapid clicks are ignored.
    /// </summary>
    public IEnumerator switchBoard()
    {
        CMM.current.playSoundEffect("Audio/hitButton");

        if (isSwitchBoardBusy) yield break;
        isSwitchBoardBusy = true;

        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            analysisButtonText_.text = l.localize("战利品"); //按钮文字:"Loot"

            yield return new WaitForSeconds(0.1f);

            if (!isLoadAnalysisData_)
            {
                // Started without waiting, so the rows keep fading in after the busy flag clears.
                StartCoroutine(loadAnalysisData());
            }

            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            isCardExpsContentShow = true;
            analysisButtonText_.text = l.localize("数据统计"); //按钮文字:"Analysis"

            yield return new WaitForSeconds(0.1f);

            if (!isLoadOutputData_)
            {
                StartCoroutine(loadOutputData());
            }

            yield return new WaitForSeconds(0.5f);
        }

        isSwitchBoardBusy = false;
    }

    #region//球员卡进阶
    /// <summary>
    /// Records the sorted lineup index of the promotable card in GM, raises the promote flag, and
    /// then leaves through confirmOK.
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

    //球员卡升星
    void clickStarPromoteCard()
    {
        // Mirrors clickPromoteCard for star promotion, using StarPromoteCard as the index passed
        // to GM.
        if (!isStarStone_)
        {
            CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
            return;
        }

        GM.current.needStarPromoteCard = true;
        GM.current.starPromoteCardIndex = StarPromoteCard;
        StartCoroutine(confirmOK());
    }
    #endregion

    /// <summary>
    /// The confirmOK coroutine is started before the click sound plays.
    /// </summary>
    public void confirmClick()
    {
        StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Waits until the end of the frame, then hides the button effects on a non-win. If the
    /// delivery level is above the club level, it opens the level-up board and closes this board
    /// instead of loading the Community scene.
    /// </summary>
    public IEnumerator confirmOK()
    {
        yield return new WaitForEndOfFrame();

        var delivery = GM.current.getDelivery<FriendChallengeSettlementWrapper>();
        if (ourGoal_ <= npcGoal_)
        {
            starUpFx_.gameObject.SetActive(false);
            tiShengFx_.gameObject.SetActive(false);
            shengJieFx_.gameObject.SetActive(false);
        }

        bool isLoadScene = true;

        // This comparison reads the club level before syncToMemory runs. Once the delivery is
        // cleared, a repeat call finds no delivery and goes straight to the scene load.
        if (delivery != null && delivery.level > GM.current.playerClub.level)
        {
            isLoadScene = false;
            var board = CMM.current.ui.show<ClubLevelUpBoard>();
            board.loadFlagOfNeedLoadScene(true);
            board.loadData(delivery.level, delivery.energy, true);
        }

        if (delivery != null)
        {
            delivery.syncToMemory();
            GM.current.clearDelivery();
        }

        if (isLoadScene)
        {
            CMM.current.ui.show<LoadingBoard>();
            // The loading board shows for 0.7 s before the Community scene load starts.
            yield return new WaitForSeconds(0.7f);
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        }
        else
        {
            transform.CCClose(true);
        }
    }
}
