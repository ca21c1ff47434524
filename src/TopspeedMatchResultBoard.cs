/*
 * Shows the result screen after a match. loadData starts a coroutine that reads the delivered
 * output wrapper and the current match state, then fills in both clubs' badges, names, scores,
 * goal-time markers and the win/draw/loss art. The same coroutine scans the lineup for one card
 * that can gain a star and one with armor not yet worn. It then animates club and card experience
 * bars level by level and lays out result cards and items with short waits between them. Only
 * after that does it show the confirm button and flip the board to the statistics view; each
 * panel's content is built once, on first need. Confirming writes the wrapper into memory, clears
 * the delivery and loads the community scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;
using DG.Tweening;

/// <summary>
/// Most fields are inspector references; the rest hold the results of the lineup scan and the final
/// score, which the click handlers read later.
/// </summary>
public class TopspeedMatchResultBoard : MonoBehaviour {
	
	#region SerializeField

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
	protected Image[]stars_;
	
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

	/// <summary>
	/// Index into the sorted lineup array of the first card found able to gain a star; -99 stays
	/// when none qualifies, and isStarStone_ gates whether it is ever handed on.
	/// </summary>
	int StarPromoteCard = -99;
	/// <summary>
	/// 包含可以升星的卡
	/// </summary>
    bool isStarStone_ = false;

	/// <summary>
	/// 装备
	/// </summary>
	bool isClothWear_ = false;
	/// <summary>
	/// Same scheme for the first lineup card with armor not yet worn; clickPromoteCard passes it on
	/// as the promote index.
	/// </summary>
	int clothWearCard_ = -99;

	#endregion
	
	/// <summary>
	/// True while the card rewards panel is current; switchBoard flips it, so the first call after
	/// loading moves to the statistics side.
	/// </summary>
	bool isCardExpsContentShow = true;

	#region Awake
	void Awake () {

		// Wired once here, but the button stays hidden until loadDataByAniamtion finishes.
		confirmButton_.GetComponent<Button>().onClick.AddListener(confirmClick);

		// Effects start hidden; the lineup scan turns on only those whose condition holds.
		starUpFx_.gameObject.SetActive(false);
		tiShengFx_.gameObject.SetActive(false);
		shengJieFx_.gameObject.SetActive(false);
	}

	public void loadData()
	{
		// Runs as a coroutine because cards and items are added with short waits between them.
		StartCoroutine(loadDataByAniamtion());
	}

	IEnumerator loadDataByAniamtion()
	{
		// Both controls stay unusable until the rewards are laid out, so confirming or switching
		// can't run while this coroutine is midway.
		confirmButton_.gameObject.SetActive(false);
        analysisButton_.interactable = false;
        
		GameResultItem gameResultItem = this.transform.CCFindInParents<GameResultItem>();

	    TopspeedMatchOutputWrapper wrapper = GM.current.getDelivery<TopspeedMatchOutputWrapper>();
        
		// Replaces the serialized clubBorderA_ reference with a fresh instance of the prefab
		// chosen by the player's border id, parented without keeping world position so it takes
		// the slot's layout.
		GameObject borderGo = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
		this.clubBorderA_ = Instantiate(borderGo);
		this.clubBorderA_.transform.SetParent(this.clubBorderTransA_.transform, false);

		BorderAvter borderAvert = this.clubBorderA_.GetComponent<BorderAvter>();
		borderAvert.load(GM.current.playerClub.badgeId, MatchType.None, false);
        borderAvert.loadWorldRank(-99, -99);
		this.clubNameOur_.text = GM.current.playerClub.name;	
		this.teamNameOur_.text = GM.current.playerClub.name;
		this.clubNameA_.text = GM.current.playerClub.name;	
        this.scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(wrapper.ourGoal);

		// Seconds are floored, divided by 60 and truncated to a minute; any time from 5340 to 5399
		// seconds, e.g. 5370 → 89.5 → 89, is shown as 90' instead of mm:ss.
		if ((int)(Mathf.FloorToInt(CoreGameManager.current.showGameTime) / 60f) == 89) {
			this.closerTime_.text = "90\'"; 
		} else {
			this.closerTime_.text = CCMath.TimeSecondToMMSS(CoreGameManager.current.showGameTime) + "'"; 
		}

		// Each goal time becomes a ball marker on the timeline, ours above it at y 12.5 and theirs
		// below at -12.5.
		foreach (var time in CoreGameManager.current.matchScoreTimeTeamA) {
			GameBall gameball = CMM.current.ui.show<GameBall>(this.line); 
			gameball.transform.SetParent(this.line);
			// Maps the goal's share of the shown match time onto a 500-unit strip starting at x
			// -195: time 0 gives -195, half the time gives 250 + 110 - 305 = 55, the full time
			// gives 305.
			float offX = time / CoreGameManager.current.showGameTime * 500f + 110f - 305f;
			Vector3 localPos = new Vector3(offX, 12.5f, 0.0f);
			gameball.transform.localPosition = localPos;
		}

		foreach  (var time in CoreGameManager.current.matchScoreTimeTeamB) {
			GameBall gameball = CMM.current.ui.show<GameBall>(this.line);
			gameball.transform.SetParent(this.line);
			float offX = time / CoreGameManager.current.showGameTime * 500f + 110f - 305f;
			Vector3 localPos = new Vector3(offX, -12.5f, 0.0f);
			gameball.transform.localPosition = localPos;
		}

		// This order fixes which card each scan below finds first and what the stored indices
		// point to.
		var ourCards = GM.current.playerClub.getTeamALineupCards()
			.OrderByDescending(a => a.footballerPosition1)
			.ThenByDescending(a => a.FIFAAbility)
			.ThenBy(a => a.abilityValue)
			.ToArray();

		for (int i = 0; i < ourCards.Length; i++)
		{		
			// Only cards under five stars are checked; the first whose matching soul stones reach
			// the count needed for its FIFA ability level and current star is chosen, and the loop
			// stops there.
			if (ourCards [i].star < 5) {
                var starPromoteCard = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == ourCards[i].id);
				// No matching soul stone item counts as zero stones.
				int useSoulStone = starPromoteCard == null ? 0 : starPromoteCard.number;

                var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(ourCards [i], false);
				int StarEvolutionSetData = CCEntityFactory.createBySource<CardStarEvolution>()
                    .Where(a => a.FIFAAbilityLevel == showFIFAAbility)
					.FirstOrDefault(a => a.starLevel == ourCards [i].star).soulStoneCount;

				if (useSoulStone >= StarEvolutionSetData) {
					StarPromoteCard = i;
					isStarStone_ = true;
					break;
				}
			}
		}

		//装备
		for (int i = 0; i < ourCards.Length; i++)
		{		
			// calArmor runs before the check on each visited card, so the check reads freshly
			// computed armor; the loop ends at the first card with unworn armor.
			ourCards [i].calArmor();
			if (ourCards [i].isHasArmorNoWear () == true) {
				isClothWear_ = true;
				clothWearCard_ =  i;
				break;
			}
		}

		// Buttons with nothing to act on are tinted black; otherwise their highlight effects are
		// turned on.
		if (!isClothWear_) {
			this.tiShengBtn_.GetComponent<Image>().color = Color.black;
			this.shengJieBtn_.GetComponent<Image>().color = Color.black;
		} else {
			this.tiShengFx_.gameObject.SetActive(true);
			this.shengJieFx_.gameObject.SetActive(true);
		}

		if (!isStarStone_) {
			this.starUpBtn_.GetComponent<Image>().color = Color.black;
		} else {
			this.starUpFx_.gameObject.SetActive(true);
		}

		// Kept for confirmOK, which hides the highlight effects when the match was not won.
		this.ourGoal_ = wrapper.ourGoal;
		this.npcGoal_ = wrapper.npcGoal;
        // On a win the outputs panel is emptied before loadOutputData adds items, and the star and
        // promote buttons get no click listeners from this class; on a draw or loss they are wired
        // to the promote handlers.
        if (wrapper.ourGoal > wrapper.npcGoal)
        {
            UIExtend.CCRemoveAllChildren(this.outputs_);
            CMM.current.playSoundEffectBackup1("Audio/winGame");
            CMM.current.soundEffect.volume = 1;
        }
        else
        {
            this.starUpBtn_.onClick.AddListener(this.clickStarPromoteCard);
            this.tiShengBtn_.onClick.AddListener(clickPromoteCard);
            this.shengJieBtn_.onClick.AddListener(clickPromoteCard);
            CMM.current.playSoundEffectBackup1("Audio/failGame");
            CMM.current.soundEffect.volume = 1;
        }
		 
		TopspeedMatch topspeed = CCEntityFactory.create<TopspeedMatch>(wrapper.careerSmallId);
		// The opponent always uses the border prefab named 0, with its badge and name from the
		// match row looked up by careerSmallId.
		GameObject borderGo2 = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/0");
		this.clubBorderB_ = Instantiate(borderGo2);
		this.clubBorderB_.transform.SetParent(this.clubBorderTransB_.transform, false);
		BorderAvter borderAvert2 = this.clubBorderB_.GetComponent<BorderAvter>();
		borderAvert2.load(topspeed.badgeId, CoreGameManager.currentMatchType, true, false);
        borderAvert2.loadWorldRank(-1, -99);
		this.clubNameVS_.text = topspeed.name;	
		this.scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(wrapper.npcGoal);

		this.clubNameB_.text = topspeed.name;
		this.teamNameVS_.text = topspeed.name;
		// All three result graphics are hidden first so exactly one is shown below: index 0 for a
		// win, 2 for a draw, 1 for a loss.
		this.resultImageWordFx_[0].gameObject.SetActive (false);
		this.resultImageWordFx_[1].gameObject.SetActive (false);
		this.resultImageWordFx_[2].gameObject.SetActive (false);

		int gap = wrapper.ourGoal - wrapper.npcGoal;

		foreach (var star in this.stars_) {
			star.gameObject.SetActive(false);
		}

		if (gap > 0) {
			this.resultImageWordFx_[0].gameObject.SetActive (true);
		} else if (gap == 0) {
			this.resultImageWordFx_[2].gameObject.SetActive (true);
		} else {
			this.resultImageWordFx_[1].gameObject.SetActive (true);
		}

        PlayerClubData playerClub = GM.current.playerClub;

		// Wrapper values are passed as the new ones and playerClub values as the old ones, so the
		// bar climbs from the club's level and exp to the wrapper's.
		StartCoroutine(startProgressAnimation<ClubLevel>(clubExps_, this.clubLV_, wrapper.exp, playerClub.exp, wrapper.level, playerClub.level));
		
		// Counts the money label up from 0 to the wrapper's money minus the club's current money.
		this.money_.startProgressAnimation(0, wrapper.money - playerClub.money, 10, 0.04f);
       
		// Waits for every reward to be laid out before the confirm button appears.
		if (!isLoadOutputData_)
		{
            yield return StartCoroutine(loadOutputData());
		}
		
		confirmButton_.gameObject.SetActive(true);
        confirmButton_.localScale = Vector3.zero;
		// Scales the confirm button from zero to full size over 0.1 seconds.
		confirmButton_.runAction(new CCScaleTo(1 ,0.1f));

        // Not awaited, so the analysis button is enabled while the first switch to the statistics
        // side is still running.
        StartCoroutine(switchBoard());
		
        analysisButton_.interactable = true;
	}
	#endregion 
	#region LoadData

    bool isLoadOutputData_;
	/// <summary>
	/// Lays out the wrapper's cards in a two-column grid, then the nowCardIds cards in the slots
	/// after them, then the reward items. The flag is set first so switchBoard does not start a
	/// second run while this one waits between entries.
	/// </summary>
	IEnumerator loadOutputData()
	{
		isLoadOutputData_ = true;

        TopspeedMatchOutputWrapper wrapper = GM.current.getDelivery<TopspeedMatchOutputWrapper>();
        PlayerClubData playerClub = GM.current.playerClub;

		if (wrapper.cards != null)
		{
			// Cell i sits at column i % 2 and row i / 2: i = 3 gives (226.4 + 448, -22 - 28) =
			// (674.4, -50).
			Vector2 pos = new Vector2(226.4f, -22);       
			Vector2 offset = new Vector2(448, -28);
			int columns = 2;
			var referCardExps = CMM.current.ui.createPrefab<GameResultCardItem>();
			for (int i = 0; i < wrapper.cards.Length; i++)
			{
                Card wrapperItem = wrapper.cards[i];
                // Goals come from the match baller with the same card id; for a card not found
                // there, the per-card statistics dictionary is read if the id is in
                // originalCardIds.
                Baller ballerFound = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
                int goalNum = 0;
                if(ballerFound != null)
                {
                    goalNum = ballerFound.statisticData.goalCount;
                }
                else
                {
                    for (int j = 0, jCount = GM.current.playerClub.originalCardIds.Count; j < jCount; j++)
                    {
                        int cardId = GM.current.playerClub.originalCardIds[j];
                        if (cardId == wrapperItem.id &&
                            CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(cardId))
                        {
                            goalNum = CoreGameManager.current.teamA.dicMatchStatisticsData_[cardId].goalCount;
                        }
                    }
                }

				// Only cards the club still owns are shown; a skipped card still takes its grid
				// slot, since the position is computed from i.
				Card clubCard = playerClub.cards.FirstOrDefault(a => a.id == wrapperItem.id);
				if (clubCard == null)
				{
					continue;
				}

                GameResultCardItem gameResultCardItem = CMM.current.ui.show<GameResultCardItem>(this.cardExpsRealContent_, referCardExps.gameObject); 				
                gameResultCardItem.loadData(clubCard, goalNum);
				// Animates from the club card's exp and level to the wrapper's, and plays the
				// card's level-up effect if it ends above the old level.
				StartCoroutine(startProgressAnimation<CardLevel>(gameResultCardItem, gameResultCardItem.expsLoadingBar, gameResultCardItem.LV, wrapperItem.exp, clubCard.exp, wrapperItem.level, clubCard.level));
				RectTransform rect = gameResultCardItem.transform as RectTransform;
				rect.anchoredPosition = pos + new Vector2((i % columns) * offset.x, (i / columns) * offset.y);
				rect.CCSetAllAlpha(0);
				rect.runAction(new CCFadeAllTo(1, 0.1f));				
				yield return new WaitForSeconds(0.05f);
			}
			pos = Vector2.zero;
			offset = Vector2.zero;			
			referCardExps = null;
		}

		//How's play u, there also will be some change card output.
		if (GM.current.playerClub.nowCardIds.Count > 0)
		{
			Vector2 pos = new Vector2(226.4f, -22);       
			Vector2 offset = new Vector2(448, -28);
			int columns = 2;
			var referCardExps = CMM.current.ui.createPrefab<GameResultCardItem>();
			for (int i = 0, count = GM.current.playerClub.nowCardIds.Count; i < count; i++)
			{
				int changeCardId = GM.current.playerClub.nowCardIds[i];
				Baller letBeChangedBaller = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
				int goalNum = 0;
				if(letBeChangedBaller != null)
				{
					goalNum = letBeChangedBaller.statisticData.goalCount;
				}

				Card clubCard = playerClub.cards.FirstOrDefault(a => a.id == changeCardId);
				if (clubCard == null)
				{
					continue;
				}

                GameResultCardItem gameResultCardItem = CMM.current.ui.show<GameResultCardItem>(this.cardExpsRealContent_, referCardExps.gameObject); 				
				gameResultCardItem.loadData(clubCard, goalNum);
				// Old and new exp and level are the same here, so the bar just settles at the
				// card's current value with no level gain and no effect.
				StartCoroutine(startProgressAnimation<CardLevel>(gameResultCardItem, gameResultCardItem.expsLoadingBar, gameResultCardItem.LV, clubCard.exp, clubCard.exp, clubCard.level, clubCard.level));
				RectTransform rect = gameResultCardItem.transform as RectTransform;
				// Slots continue after the settlement cards' slots above.
				int slot = i + (wrapper.cards != null ? wrapper.cards.Length : 0);
				rect.anchoredPosition = pos + new Vector2((slot % columns) * offset.x, (slot / columns) * offset.y);
				rect.CCSetAllAlpha(0);
				rect.runAction(new CCFadeAllTo(1, 0.1f));				
				yield return new WaitForSeconds(0.05f);
			}
			pos = Vector2.zero;
			offset = Vector2.zero;			
			referCardExps = null;
		}

        // Reward items are added to outputs_ one by one and are not positioned here.
        if (wrapper.items != null)
        {
            for (int i = 0; i < (int)wrapper.items.Length; i++)
            {
                Item item = wrapper.items[i];
                GameResultItem resultItem = CMM.current.ui.show<GameResultItem>(this.outputs_);
                resultItem.loadData(item);
                yield return new WaitForSeconds(0.05f);
            }
        }

	}

	bool isLoadAnalysisData_;
	/// <summary>
	/// Builds the statistics panel once: one row per key of MatchData.NameKeys in the dictionary's
	/// key order, comparing our value with theirs. Nothing is built if the wrapper or either side's
	/// data is missing.
	/// </summary>
	IEnumerator loadAnalysisData()
	{
		isLoadAnalysisData_ = true;

        TopspeedMatchOutputWrapper wrapper = GM.current.getDelivery<TopspeedMatchOutputWrapper>();

        if (wrapper != null && wrapper.our != null && wrapper.their != null)
        {
            Vector2 pos = new Vector2(0, 111);
            Vector2 offset = new Vector2(0, -37);
            int columns = 1;

            var keys = MatchData.NameKeys.Keys.ToArray();
            var referGameResultItem = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
            for (int i = 0; i < keys.Length; i++)
            {
                var key = keys[i];

                GameResultAnalysisItem resultItem = CMM.current.ui.show<GameResultAnalysisItem>(this.analysisRealContent_, referGameResultItem.gameObject);

                string sourceValue;
                string targetValue;
                // Float stats are ratios shown as whole percentages clamped to 0–100: 0.537 → 53.7
                // → "54%", 1.2 → 120 → "100%".
                if (wrapper.our.isType<float>(key))
                {
                    float currentRatio = wrapper.our.getValue<float>(key) * 100;
                    if (currentRatio > 100f)
                    {
                        currentRatio = 100f;
                    }
                    else if (currentRatio < 0f)
                    {
                        currentRatio = 0f;
                    }
                    float oldRatio = wrapper.their.getValue<float>(key) * 100;
                    if (oldRatio > 100f)
                    {
                        oldRatio = 100f;
                    }
                    else if (oldRatio < 0f)
                    {
                        oldRatio = 0f;
                    }
                    sourceValue = string.Format("{0:f0}%", currentRatio);
                    targetValue = string.Format("{0:f0}%", oldRatio);
                }
                else
                {
                    sourceValue = string.Format("{0}", wrapper.our.getValue<int>(key));
                    targetValue = string.Format("{0}", wrapper.their.getValue<int>(key));
                }

                resultItem.loadData(MatchData.NameKeys[key], sourceValue, targetValue);
                // Even rows turn the background off, giving alternating stripes.
                if (i % 2 == 0)
                {
                    resultItem.bgEnable = false;
                }

                RectTransform rect = resultItem.transform as RectTransform;
                // One column stepping 37 down from y 111: row 2 sits at y 37.
                rect.anchoredPosition = pos + new Vector2((i % columns) * offset.x, (i / columns) * offset.y);           
                rect.CCSetAllAlpha(0);
                rect.runAction(new CCFadeAllTo(1, 0.1f));
                yield return new WaitForSeconds(0.05f);
            }

            pos = Vector2.zero;
            offset = Vector2.zero;
            keys = null;
            referGameResultItem = null;
        }

	}
    #endregion

	#region startProgressAnimation
	/// <summary>
	/// Walks a level bar from oldLevel up to currentLevel, then plays the card's level-up effect if
	/// the last level drawn is above oldLevel. Each level below the target fills to its levelUpExp,
	/// and the target level fills to currentExp; the first level starts at oldExp, later ones at 0.
	/// With 100 exp per level, old 3/40 and new 5/20, level 3 fills 40→100, level 4 fills 0→100 and
	/// level 5 fills 0→20.
	/// </summary>
	IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
	{
        lvText.text = "LV" + oldLevel.ToString();

        T[] clubLevels = CCEntityFactory.createBySource<T>();

		int i = 0;
        T currentEntiyLevel = null;
        while(true)
		{
            //当前到达等级 + 当前开始等级
            int newLevel = oldLevel + i;
            // A missing level row is read as being past the top level: the bar gets its full-level
            // text, is set full, and the coroutine ends with no effect.
            currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);

            //以达到最大等级
			if (currentEntiyLevel == null)
			{
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			}

			lvText.text = "LV" + currentEntiyLevel.id;
			// If the starting exp already meets this level's threshold, the bar is shown full with
			// that text and no fill runs.
			if (newLevel == currentEntiyLevel.id && 
				oldExp >= currentEntiyLevel.levelUpExp)
			{
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			}

			loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);

			// A short pause before the first fill lets the starting value be seen.
			if (i == 0)
			{
				yield return new WaitForSeconds(0.25f);
			}

			float currentAddExp = currentExp;
			float addOldExp = oldExp;

			if (newLevel < currentLevel)
			{
                currentAddExp = currentEntiyLevel.levelUpExp;
				if (newLevel != oldLevel)
				{
					addOldExp = 0;
				}
			}
			else if (newLevel != oldLevel)
			{
				addOldExp = 0;
			}
			
			// Each level's fill finishes before the next level starts.
			yield return StartCoroutine(loadingBar.setAnimationValue(currentAddExp, addOldExp, currentEntiyLevel.levelUpExp));

		    i++;
            // Stops once the level just drawn reaches the target; when currentLevel is not above
            // oldLevel, only the oldLevel pass is drawn.
            if(currentLevel <= newLevel)
            {
                break;   
            }
        }

        // currentEntiyLevel holds the last level drawn.
        if (currentEntiyLevel.id > oldLevel)
		{           
            cardItem.loadFX();
		}
    }

	//不包含卡特效
	IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new()
	{
        // Same walk as the overload above, used for the club bar, with no card effect at the end.
        lvText.text = "LV" + oldLevel.ToString();

        T[] clubLevels = CCEntityFactory.createBySource<T>();

		int i = 0;
        while(true)
		{
            //当前到达等级 + 当前开始等级
            int newLevel = oldLevel + i;
            T currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);

            //以达到最大等级
			if (currentEntiyLevel == null)
			{
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			}

			lvText.text = "LV" + currentEntiyLevel.id;
			if (newLevel == currentEntiyLevel.id && 
				oldExp >= currentEntiyLevel.levelUpExp)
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

			float currentAddExp = currentExp;
			float addOldExp = oldExp;

			if (newLevel < currentLevel)
			{
                currentAddExp = currentEntiyLevel.levelUpExp;
				if (newLevel != oldLevel)
				{
					addOldExp = 0;
				}
			}
			else if (newLevel != oldLevel)
			{
				addOldExp = 0;
			}
			
			yield return StartCoroutine(loadingBar.setAnimationValue(currentAddExp, addOldExp, currentEntiyLevel.levelUpExp));

		    i++;
            if(currentLevel <= newLevel)
            {
                break;   
            }
        }
    }
	#endregion

    #region switchBoard
    /// <summary>
    /// Set while a switch runs, so repeated calls within its 0.6 seconds are ignored.
    /// </summary>
    bool isSwitchBoardBusy;

    public IEnumerator switchBoard()
    {
        // The click sound plays even when the switch is ignored.
        CMM.current.playSoundEffect("Audio/hitButton");
        //防止多次点击导致动画部分错乱info recoder bug : 1916
        if (isSwitchBoardBusy)
        {
            yield break; 
        }
        isSwitchBoardBusy = true;

        // Each branch relabels the button for the other panel and builds that panel's content the
        // first time. Building the statistics panel is not awaited.
        if (isCardExpsContentShow)
        {
            isCardExpsContentShow = false;
            analysisButtonText_.text = l.localize("战利品");
            yield return new WaitForSeconds(0.1f);
            if (!this.isLoadAnalysisData_)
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
            if (!this.isLoadOutputData_)
            {
                StartCoroutine(loadOutputData());
            }
            yield return new WaitForSeconds(0.5f);
        }

        isSwitchBoardBusy = false;
    }
	#endregion

	/// <summary>
	/// Used by the promote buttons after a draw or loss. It records the unworn-armor card index and
	/// a flag on GM, then runs the same exit as confirm, or shows a message and stays when no card
	/// qualified.
	/// </summary>
	public void clickPromoteCard()
	{		
		if (!isClothWear_) {
			CMM.current.ui.showSingletonMessage ( l.localize ( "没有可进阶球员!" ), 1.5f );
			return;
		}

		GM.current.needPromoteCardIndex = clothWearCard_;
		GM.current.needPromoteCard = true;
		StartCoroutine(confirmOK());
	}
	/// <summary>
	/// Records the star-promote flag and index on GM, then exits like confirm, or shows a message
	/// and stays when no card qualified.
	/// </summary>
	void clickStarPromoteCard()
	{			
		if (!isStarStone_) {
			CMM.current.ui.showSingletonMessage ( l.localize ( "没有可升星球员!" ), 1.5f );
			return;
		}
			
		GM.current.needStarPromoteCard = true;
		GM.current.starPromoteCardIndex = StarPromoteCard;

		StartCoroutine(confirmOK());
	}

    #region btnClick
	public void confirmClick()
	{
		// The click sound is played after the exit coroutine has started, since confirmOK only
		// proceeds after its first frame wait.
		StartCoroutine(confirmOK());
		CMM.current.playSoundEffect("Audio/hitButton");
	}

	int ourGoal_;
	int npcGoal_;

	/// <summary>
	/// After a draw or loss it turns off the highlight effects. It then waits a frame, writes the
	/// delivered wrapper into memory and clears the delivery. Finally it shows the loading board
	/// and, 0.7 seconds later, loads the community scene.
	/// </summary>
	public IEnumerator confirmOK()
	{
		if (ourGoal_ <= npcGoal_) {
			starUpFx_.gameObject.SetActive (false);
			tiShengFx_.gameObject.SetActive (false);
			shengJieFx_.gameObject.SetActive (false);
		}       

		yield return new WaitForEndOfFrame();
		TopspeedMatchOutputWrapper result = GM.current.getDelivery<TopspeedMatchOutputWrapper>();
		bool shouldGetFromRemote = true;
		if (result != null)
		{
			result.syncToMemory();
			GM.current.clearDelivery();
		}

		if (shouldGetFromRemote)
		{
			CMM.current.ui.show<LoadingBoard>();
			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		}
		else
		{
			this.transform.CCClose(true);
		}
	}
    #endregion
}
