/*
 * Fills an arena match result screen from the settlement stored in GM.current's delivery and the
 * finished match held by CoreGameManager. loadData keeps the opponent club and starts
 * loadDataByAniamtion. That coroutine builds both club panels, places goal markers on the timeline
 * and looks for lineup cards ready for an upgrade. It also shows the result and cup change,
 * animates club exp, then waits for loadOutputData before showing the confirm button and calling
 * switchBoard. switchBoard toggles between the reward list and the statistics list, and flags
 * ensure each list is built only once. confirmOK, reached from the confirm or upgrade buttons,
 * writes the settlement into memory, clears the delivery and loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every serialized reference is used without a null check in Awake or the loader, so all of them
/// must be assigned in the prefab.
/// </summary>
public class ArenaMatchResultBoard : MonoBehaviour {
	[SerializeField]protected Transform clubBorderTransA_;
	[SerializeField]protected GameObject clubBorderA_;
	[SerializeField]protected Text clubNameOur_;
	[SerializeField]protected Image scoreOur_;

	[SerializeField]protected Transform clubBorderTransB_;
	[SerializeField]protected GameObject clubBorderB_;
	[SerializeField]protected Text clubNameVS_;
	[SerializeField]protected Image scoreVS_;

	[SerializeField]protected Text clubLV_;
	[SerializeField]protected CCLoadingBar clubExps_;
	[SerializeField]protected Text cupNumbers_;

	[SerializeField]protected RectTransform cardExpsRealContent_;

	[SerializeField]protected RectTransform outputs_;
	[SerializeField]protected RectTransform analysisRealContent_;

	[SerializeField]protected Text analysisButtonText_;
	[SerializeField]protected Button analysisButton_;

	[SerializeField]protected RectTransform confirmButton_;
	[SerializeField]protected Image[] stars_;
	[SerializeField]protected GameObject[] starsParticleSystem_;

	/// <summary>
	/// Indexed by result: 0 is shown on a win, 1 on a loss and 2 on a draw, so the array needs at
	/// least three entries.
	/// </summary>
	[SerializeField]protected GameObject[] resultImageWordFx_;
	[SerializeField]protected GameObject GuideFX_;
	[SerializeField]protected Text teamNameOur_;
	[SerializeField]protected Text teamNameVS_;
	[SerializeField]protected Text clubNameA_;
	[SerializeField]protected Text clubNameB_;
	[SerializeField]protected Text closerTime_;
	[SerializeField]protected Transform line;

	[SerializeField]protected Button starUpBtn_;
	[SerializeField]protected GameObject starUpFx_;
	[SerializeField]protected Button tiShengBtn_;
	[SerializeField]protected GameObject tiShengFx_;
	[SerializeField]protected Button shengJieBtn_;
	[SerializeField]protected GameObject shengJieFx_;
    protected ArenaClub arenaClub_;

	/// <summary>
	/// Index into the sorted lineup array built in the loader, of the first card that has enough
	/// soul stones to gain a star; -99 while none is found.
	/// </summary>
	int StarPromoteCard = -99;
	/// <summary>
	/// Index into the same sorted lineup of the first card whose armor check passes; -99 while none
	/// is found.
	/// </summary>
	int clothWearCard_ = -99;
	bool isStarStone_;
	bool isClothWear_;

	[SerializeField]protected Image logoImage_;

	[SerializeField]protected Button shareButton_;

	/// <summary>
	/// Copies of the settlement goals, kept so confirmOK can tell a win from a draw or loss after
	/// the delivery is cleared.
	/// </summary>
	int ourGoal_ = 0;
	int npcGoal_ = 0;

	/// <summary>
	/// Hides the logo, the share button and the three upgrade effects until the loader decides
	/// which effects apply; listeners added here are registered once per instance.
	/// </summary>
	void Awake() {
		this.shareButton_.onClick.AddListener(this.shareButton_click);

		this.logoImage_.gameObject.SetActive(false);
		this.shareButton_.gameObject.SetActive(false);

		this.confirmButton_.GetComponent<Button>().onClick.AddListener(this.confirmClick);

		this.starUpFx_.gameObject.SetActive(false);
		this.tiShengFx_.gameObject.SetActive(false);
		this.shengJieFx_.gameObject.SetActive(false);
	}

	/// <summary>
	/// The delivery must already hold an ArenaSettlementWrapper, because the coroutine reads it
	/// without a null check.
	/// </summary>
	public void loadData(ArenaClub arenaClub, int tmpCupNumbers) {
		this.arenaClub_ = arenaClub;
		StartCoroutine(loadDataByAniamtion());
	}

	/// <summary>
	/// Set at the start of loadOutputData so that the loader and switchBoard never build the reward
	/// rows twice.
	/// </summary>
	bool isLoadOutputData_= false;
	IEnumerator loadDataByAniamtion() {
		// The confirm and analysis buttons stay unusable until the reward rows are built; both are
		// re-enabled at the end of this coroutine.
		this.confirmButton_.gameObject.SetActive(false);
		this.analysisButton_.interactable = false;

		var board = this.gameObject.transform.CCFindInParents<GameResultItem>();

		var accept = GM.current.getDelivery<ArenaSettlementWrapper>();
		// The player's border prefab is loaded by borderId and parented with worldPositionStays
		// false, so it takes the anchor's local layout.
		var go = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
		this.clubBorderA_ = GameObject.Instantiate(go) as GameObject;
		this.clubBorderA_ .transform.SetParent(this.clubBorderTransA_.transform, false);
		var borderAvter = this.clubBorderA_.GetComponent<BorderAvter>();
		borderAvter.load(GM.current.playerClub.badgeId);
		borderAvter.loadWorldRank();

		this.clubNameOur_.text = GM.current.playerClub.name;
		this.teamNameOur_.text = GM.current.playerClub.name;
		this.clubNameA_.text = GM.current.playerClub.name;
		this.scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(accept.ourGoal);

		this.closerTime_.text = "90'";

		foreach (var time in CoreGameManager.current.matchScoreTimeTeamA) {
			var ball1 = CMM.current.ui.show<GameBall>(this.line);
			ball1.transform.SetParent(this.line);
			// Maps the goal time, as a fraction of showGameTime, onto 500 units shifted by -195: a
			// goal at half time lands at x 55, and the full span runs from -195 to 305.
			var standardTime = (time / CoreGameManager.current.showGameTime * 500) + 110 - 305;
            var pos1 = new Vector3(standardTime, 12.5f, 0);
			ball1.transform.localPosition = pos1;
		}
		// Opponent goals use the same x mapping but sit below the line at y -12.5, while our goals
		// sit above it at 12.5.
		foreach (var time in CoreGameManager.current.matchScoreTimeTeamB) {
			var ball1 = CMM.current.ui.show<GameBall>(this.line);
			ball1.transform.SetParent(this.line);
			var standardTime = (time / CoreGameManager.current.showGameTime * 500) + 110 - 305;
            var pos1 = new Vector3(standardTime, -12.5f, 0);
			ball1.transform.localPosition = pos1;
		}
		// Ordered by footballerPosition1 descending, then FIFAAbility descending, then
		// abilityValue ascending; the indices stored for the upgrade screens refer to this order.
		var cards = GM.current.playerClub.getTeamALineupCards().OrderByDescending(a => a.footballerPosition1).ThenByDescending(a => a.FIFAAbility).ThenBy(a => a.abilityValue).ToArray();
		for (int i = 0; i < cards.Length; i++) {
			// Only cards under 5 stars are checked. Owned soul stones count as 0 when no matching
			// item exists, and they are compared with the CardStarEvolution row for the card's
			// FIFA ability level and current star. The first card that passes wins the search.
			if (cards[i].star < 5) {
				var item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
				int curNum = item == null ? 0 : item.number;
				var showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i], false);
				var count = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => (a.starLevel == cards[i].star)).soulStoneCount;
				if (curNum >= count) {
					this.StarPromoteCard = i;

					this.isStarStone_ = true;
					break;
				}
			}
		}

		// Without a candidate the star-up button is tinted black; with one, its highlight effect
		// is shown.
		if (!this.isStarStone_) {
			this.starUpBtn_.GetComponent<Image>().color = Color.black;
		}
		else {
			this.starUpFx_.gameObject.SetActive(true);
		}
			
		// calArmor runs before isHasArmorNoWear on each card, and the search stops at the first
		// card that passes.
		for (int i = 0; i < cards.Length; i++) {
			cards[i].calArmor();
			if (cards[i].isHasArmorNoWear()) {
				this.isClothWear_ = true;
				this.clothWearCard_ = i;

				break;
			}
		}
		if (!this.isClothWear_) {
			this.tiShengBtn_.GetComponent<Image>().color = Color.black;
			this.shengJieBtn_.GetComponent<Image>().color = Color.black;
		} else {
			this.tiShengFx_.gameObject.SetActive(true);
			this.shengJieFx_.gameObject.SetActive(true);
		}

		ourGoal_ = accept.ourGoal;
		npcGoal_ = accept.npcGoal;
        // A win clears outputs_ before loadOutputData fills it. The upgrade buttons only get
        // listeners on a draw or loss, so on a win clicking them does nothing.
        if (accept.ourGoal > accept.npcGoal) {
            this.outputs_.CCRemoveAllChildren();
            CMM.current.playSoundEffectBackup1("Audio/winGame");
			CMM.current.soundEffect.volume = 1f;
        } else {
			
			this.starUpBtn_.onClick.AddListener(this.clickStarPromoteCard);
			this.tiShengBtn_.onClick.AddListener(this.clickPromoteCard);
			this.shengJieBtn_.onClick.AddListener(this.clickPromoteCard);

			CMM.current.playSoundEffectBackup1("Audio/failGame");
			CMM.current.soundEffect.volume = 1f;
		}

		// Raises the opponent's borderId to at least 25 on the ArenaClub object passed to
		// loadData, before it is resolved through GetBorderId.
		if(this.arenaClub_.borderId < 25){
			this.arenaClub_.borderId = 25;
		}
		var goold = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(this.arenaClub_.borderId, this.arenaClub_.id, -99));
		this.clubBorderB_ = GameObject.Instantiate(goold) as GameObject;
		this.clubBorderB_.transform.SetParent(this.clubBorderTransB_.transform, false);
		var borderOldAvter = this.clubBorderB_.GetComponent<BorderAvter>();
		borderOldAvter.load(this.arenaClub_.badgeId);
		borderOldAvter.loadWorldRank(this.arenaClub_.id);

		this.clubNameVS_.text = this.arenaClub_.clubName;
		this.scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(accept.npcGoal);

		this.clubNameB_.text = this.arenaClub_.clubName;
		this.teamNameVS_.text = this.arenaClub_.clubName;

		this.resultImageWordFx_[0].gameObject.SetActive(false);
		this.resultImageWordFx_[1].gameObject.SetActive(false);
		this.resultImageWordFx_[2].gameObject.SetActive(false);

		// The sign of the goal difference picks the result effect; all stars are hidden whatever
		// the result.
		var score = accept.ourGoal - accept.npcGoal;
		foreach (var star in this.stars_) {
			star.gameObject.SetActive(false);
		}
		if (score > 0) {
			this.resultImageWordFx_[0].gameObject.SetActive(true);
		} else if (score == 0) {
			this.resultImageWordFx_[2].gameObject.SetActive(true);
		} else {
			this.resultImageWordFx_[1].gameObject.SetActive(true);
		}

		// Builds the cup label: 1200 cups with a change of -15 gives "1200 (-15)", and a change of
		// 0 gives "1200 (+0)".
		if (accept.changeNumber >= 0) {
			this.cupNumbers_.text = accept.cupNumbers + " (+" + accept.changeNumber + ")";
		} else {
			this.cupNumbers_.text = accept.cupNumbers + " (-" + (-accept.changeNumber) + ")";
		}

		var club = GM.current.playerClub;
		// Runs alongside the rest of the loader without being awaited. The club's in-memory exp
		// and level are the start values and the settlement values are the end values.
		StartCoroutine(startProgressAnimation<ClubLevel>(this.clubExps_, this.clubLV_, accept.exp, club.exp, accept.level, club.level));

		// Waits for all reward rows to appear before the confirm button shows, unless switchBoard
		// already started building them.
		if (!this.isLoadOutputData_) {
			yield return StartCoroutine(loadOutputData());
		}

        this.confirmButton_.gameObject.SetActive(true);
		// Starts at zero scale so the scale action grows the button into view.
		this.confirmButton_.transform.localScale = Vector3.zero;
		this.confirmButton_.runAction(new CCScaleTo(1, 0.1f));

		// Because isCardExpsContentShow starts true, this first call switches to the statistics
		// view and builds it.
		StartCoroutine(switchBoard());
		this.analysisButton_.interactable = true;
	}

	/// <summary>
	/// Adds rows in three passes. The first covers settlement cards with exp progress, the second
	/// covers the club's nowCardIds with no progress, and the third adds reward items to outputs_.
	/// Each shown row waits 0.05 s so the rows appear one at a time.
	/// </summary>
	IEnumerator loadOutputData() {
		this.isLoadOutputData_ = true;
		var accept = GM.current.getDelivery<ArenaSettlementWrapper>();
		var club = GM.current.playerClub;

		if (accept.cards != null) {
			// Two-column grid with columns 448 apart and rows 28 lower: slot 3 is column 1, row 1,
			// at (674.4, -50).
			Vector2 basicPos = new Vector2(226.4f, -22);
			Vector2 span = new Vector2(448, -28);
			var numRow = 2;
			var cardItemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();
			for (int i = 0; i < accept.cards.Length; i++) {
				var card = accept.cards[i];
				// The goal count comes from the on-pitch baller with this id. Failing that, it
				// comes from dicMatchStatisticsData_ when the id is in originalCardIds, and
				// otherwise it stays 0.
				var playerInArena = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == card.id);
				int goalCounts = 0;
				if (playerInArena != null) {
					goalCounts = playerInArena.statisticData.goalCount;
				} else {
					int oldId;
					for (int j = 0, oldsCount = GM.current.playerClub.originalCardIds.Count; j < oldsCount; j++) {
						oldId = GM.current.playerClub.originalCardIds[j];
						if (oldId == card.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(oldId)) {
							goalCounts = CoreGameManager.current.teamA.dicMatchStatisticsData_[oldId].goalCount;
						}
					}
				}

				var wrapperItem = GM.current.playerClub.cards.FirstOrDefault(a => a.id == card.id);
				// Cards missing from the club's card list get no row and no delay, but i still
				// advances, so their grid slot stays empty.
				if (wrapperItem != null) {
					var cardInfo = CMM.current.ui.show<GameResultCardItem>(this.cardExpsRealContent_, cardItemPrefab.gameObject);
					cardInfo.loadData(wrapperItem, goalCounts);

					// The settlement card holds the new exp and level, and the club's copy of the
					// card holds the old ones.
					StartCoroutine(this.startProgressAnimation<CardLevel>(cardInfo, cardInfo.expsLoadingBar, cardInfo.LV, card.exp, wrapperItem.exp, card.level, wrapperItem.level));

					var rect = cardInfo.transform as RectTransform;
					rect.anchoredPosition = basicPos + new Vector2((i % numRow) * span.x, (i / numRow) * span.y);
					rect.CCSetAllAlpha(0);
					rect.runAction(new CCFadeAllTo(1, 0.1f));
					yield return new WaitForSeconds(0.05f);
				}
			}
		}

		if (GM.current.playerClub.nowCardIds.Count > 0) {
			Vector2 basicPos = new Vector2(226.4f, -22);
			Vector2 span = new Vector2(448, -28);
			var numRow = 2;
			var cardItemPrefab = CMM.current.ui.createPrefab<GameResultCardItem>();

			var lineupCards = accept.cards;
			// Continues the grid after the settlement cards: with 5 of them, the first card here
			// takes slot 5, at column 1, row 2.
			var rowOffset = lineupCards != null ? lineupCards.Length : 0;

			for (int i = 0, count = GM.current.playerClub.nowCardIds.Count; i < count; i++) {
				var changeCardId = GM.current.playerClub.nowCardIds[i];
				var playerInArena = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
				int goalCounts = 0;
				if (playerInArena != null) {
					goalCounts = playerInArena.statisticData.goalCount;
				}


				var wrapperItem = GM.current.playerClub.cards.FirstOrDefault(a => a.id == changeCardId);
				if (wrapperItem != null) {
					var cardInfo = CMM.current.ui.show<GameResultCardItem>(this.cardExpsRealContent_, cardItemPrefab.gameObject);
					cardInfo.loadData(wrapperItem, goalCounts);

					// Old and new values are the same, so the bar only shows current progress and
					// never levels up.
					StartCoroutine(this.startProgressAnimation<CardLevel>(cardInfo, cardInfo.expsLoadingBar, cardInfo.LV, wrapperItem.exp, wrapperItem.exp, wrapperItem.level, wrapperItem.level));

					var rect = cardInfo.transform as RectTransform;
					rect.anchoredPosition = basicPos + new Vector2(((i + rowOffset) % numRow) * span.x, ((i + rowOffset) / numRow) * span.y);
					rect.CCSetAllAlpha(0);
					rect.runAction(new CCFadeAllTo(1, 0.1f));
					yield return new WaitForSeconds(0.05f);
				}
			}
		}

		// Reward items take the layout of outputs_ itself, with no manual positioning.
		if (accept.items != null) {
			for (int i = 0; i < accept.items.Length; i++) {
				var item = accept.items[i];
				var itemInfo = CMM.current.ui.show<GameResultItem>(this.outputs_);
				itemInfo.loadData(item);
				yield return new WaitForSeconds(0.05f);
			}
		}
	}

	/// <summary>
	/// Steps level by level from oldLevel to currentLevel, reading each level's levelUpExp from the
	/// T table. The first level animates from oldExp, later levels start from 0, and levels below
	/// currentLevel fill to levelUpExp. For example, old level 3 at 40 exp and new level 5 at 30
	/// exp fill level 3 from 40, fill level 4 from 0 and then take level 5 from 0 to 30. A missing
	/// level row, or oldExp at or above the visited level's threshold, ends with the max-level
	/// label and a full bar.
	/// </summary>
	IEnumerator startProgressAnimation<T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new() {

		// An exp of -99 is treated as 0.
		if (currentExp == -99) {
			currentExp = 0;
		}
		lvText.text = "LV" + oldLevel;

		var clubLevels = CCEntityFactory.createBySource<T>();
		int i = 0;
		int newLevel;
        T currentEntiyLevel = null;
		do {
			newLevel = oldLevel + i;
			currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
			if (currentEntiyLevel == null) {
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			} else {
				lvText.text = "LV" + currentEntiyLevel.id;
                if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp) {
                    loadingBar.setText(l.localize("已满级"));
                    loadingBar.value = 1;
                    yield break;
                } else {
                    loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
                    if (i == 0) {
                        // Only the first level pauses 0.25 s, so the bar's starting value is
                        // visible before it moves.
                        yield return new WaitForSeconds(0.25f);
                    }

                    var curExp = currentExp;
                    var fromExps = oldExp;
                    if (newLevel < currentLevel) {
                        curExp = currentEntiyLevel.levelUpExp;
                        if (newLevel != oldLevel) {
                            fromExps = 0;
                        }
                    } else if (newLevel != oldLevel) {
                        fromExps = 0;
                    }
                    yield return StartCoroutine(loadingBar.setAnimationValue(curExp, fromExps, currentEntiyLevel.levelUpExp));
                }
			}
			i += 1;
		} while (currentLevel > newLevel);

        // The card effect plays only when the loop finished above the starting level; the early
        // exits for max level skip it.
        if(currentEntiyLevel.id > oldLevel) {
            cardItem.loadFX();
        }
    }

    /// <summary>
    /// Same level walk as the card overload but without the finishing effect; the loader uses it
    /// for club exp.
    /// </summary>
    IEnumerator startProgressAnimation<T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new() {

		if (currentExp == -99) {
			currentExp = 0;
		}
		lvText.text = "LV" + oldLevel;

		var clubLevels = CCEntityFactory.createBySource<T>();
		int i = 0;
		int newLevel;
		do {
			newLevel = oldLevel + i;
			var currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
			if (currentEntiyLevel == null) {
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				yield break;
			} else {
				lvText.text = "LV" + currentEntiyLevel.id;
                if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp) {
                    loadingBar.setText(l.localize("已满级"));
                    loadingBar.value = 1;
                    yield break;
                } else {
                    loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
                    if (i == 0) {
                        yield return new WaitForSeconds(0.25f);
                    }

                    var curExp = currentExp;
                    var fromExps = oldExp;
                    if (newLevel < currentLevel) {
                        curExp = currentEntiyLevel.levelUpExp;
                        if (newLevel != oldLevel) {
                            fromExps = 0;
                        }
                    } else if (newLevel != oldLevel) {
                        fromExps = 0;
                    }
                    yield return StartCoroutine(loadingBar.setAnimationValue(curExp, fromExps, currentEntiyLevel.levelUpExp));
                }
			}
			i += 1;
		} while (currentLevel > newLevel);
    }

	/// <summary>
	/// Shared by both armor buttons. It stores the armor card index and a request flag on
	/// GM.current, then leaves through confirmOK so the next scene can act on them.
	/// </summary>
	public void clickPromoteCard() {

		if (!this.isClothWear_) {
			CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5f);
			return;
		}

		GM.current.needPromoteCardIndex = clothWearCard_;
		GM.current.needPromoteCard = true;
		StartCoroutine(this.confirmOK());
	}

	/// <summary>
	/// Stores the star-up card index and request flag on GM.current, then leaves the screen through
	/// confirmOK.
	/// </summary>
	void clickStarPromoteCard() {
		if (!this.isStarStone_) {
			CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
			return;
		}

		GM.current.needStarPromoteCard = true;
		GM.current.starPromoteCardIndex = this.StarPromoteCard;
		StartCoroutine(this.confirmOK());
	}

	/// <summary>
	/// Plays the click sound even while busy. The busy flag drops calls during the roughly 0.6 s
	/// switch, and each branch builds its list only if it has not been built yet.
	/// </summary>
	public IEnumerator switchBoard() {
		CMM.current.playSoundEffect("Audio/hitButton");

		if (this.isSwitchBoardBusy) yield break;
		this.isSwitchBoardBusy = true;

		if (this.isCardExpsContentShow) {
			this.isCardExpsContentShow = false;
			this.analysisButtonText_.text = l.localize("战利品");

			yield return new WaitForSeconds(0.1f);

			if(!this.isLoadAnalysisData_){
				StartCoroutine(this.loadAnalysisData());
			}
			yield return new WaitForSeconds(0.5f);
		} else {
			this.isCardExpsContentShow = true;
			this.analysisButtonText_.text = l.localize("数据统计");

			yield return new WaitForSeconds(0.1f);

			if (!this.isLoadOutputData_) {
				StartCoroutine(this.loadOutputData());
			}
			yield return new WaitForSeconds(0.5f);
		}
		this.isSwitchBoardBusy = false;
	}

	/// <summary>
	/// Shows the logo and hides the share and confirm buttons, so a capture of the board includes
	/// the logo but not the controls.
	/// </summary>
	void shareButton_click() {
		this.logoImage_.gameObject.SetActive(true);
		this.shareButton_.gameObject.SetActive(false);
		this.confirmButton_.gameObject.SetActive(false);
	}

	/// <summary>
	/// After a short delay and a preparing message, restores the buttons, hides the logo and opens
	/// the share choice board.
	/// </summary>
	IEnumerator waitForScreenShot() {
		
		yield return new WaitForSeconds(0.2f);

		CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);

		yield return new WaitForSeconds(1.5f);

		if (!this.shareButton_.gameObject.activeSelf) {
			this.shareButton_.gameObject.SetActive(true);
		}

		if (this.logoImage_.gameObject.activeSelf) {
			this.logoImage_.gameObject.SetActive(false);
		}

		if (!this.confirmButton_.gameObject.activeSelf) {
			this.confirmButton_.gameObject.SetActive(true);
		}

		CMM.current.ui.show<ShareChooseSceneBoard>();
	}

	public void confirmClick() {
		StartCoroutine(this.confirmOK());

		CMM.current.playSoundEffect("Audio/hitButton");
	}

	/// <summary>
	/// Set at the start of loadAnalysisData so the statistics rows are built only once.
	/// </summary>
	bool isLoadAnalysisData_ = false;
	/// <summary>
	/// Adds one row per MatchData.NameKeys key in a single column, starting at y 111 and going 37
	/// lower each row. Float stats are ratios shown as percentages clamped to 0 to 100, so 0.634
	/// becomes "63%"; other stats are shown as ints. Nothing is built when the delivery or either
	/// side's data is null.
	/// </summary>
	IEnumerator loadAnalysisData() {
		this.isLoadAnalysisData_ = true;
		var accept = GM.current.getDelivery<ArenaSettlementWrapper>();

		if (accept != null) {
			if (accept.our != null && accept.their != null) {
				Vector2 basicPos = new Vector2(0, 111);
				Vector2 span = new Vector2(0, -37);
				var numRow = 1;
				var analysisItemPrefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();
				var keys = MatchData.NameKeys.Keys.ToArray();
				for (int i = 0; i < keys.Length; i++) {
					var key = keys[i];
					string score1, score2;
					if (accept.our.isType<float>(key)) {
						float showData1 = accept.our.getValue<float>(key) * 100f;
						if (showData1 > 100)
							showData1 = 100;
						else if (showData1 < 0)
							showData1 = 0;
						
						float showData2 = accept.their.getValue<float>(key) * 100f;
						if (showData2 > 100)
							showData2 = 100;
						else if (showData2 < 0)
							showData2 = 0;
						score1 = string.Format("{0:f0}%", showData1);
						score2 = string.Format("{0:f0}%", showData2);
					} else {
						score1 = string.Format("{0}", accept.our.getValue<int>(key));
						score2 = string.Format("{0}", accept.their.getValue<int>(key));
					}

					var row = CMM.current.ui.show<GameResultAnalysisItem>(this.analysisRealContent_, analysisItemPrefab.gameObject);
					row.loadData(MatchData.NameKeys[key], score1, score2);
					// Even rows lose their background, which alternates the row shading.
					if (i % 2 == 0) {
						row.bgEnable = false;
					}

					var rect = row.transform as RectTransform;
					rect.anchoredPosition = basicPos + new Vector2((i % numRow) * span.x, (i / numRow) * span.y);
					rect.CCSetAllAlpha(0);
					rect.runAction(new CCFadeAllTo(1, 0.1f));
					yield return new WaitForSeconds(0.05f);
				}
			}
		}
	}

	/// <summary>
	/// On a draw or loss, turns off the upgrade effects before leaving. The settlement is applied
	/// to memory and the delivery is cleared, so it is read no further. With syncData true, a
	/// loading board shows and the Community scene loads 0.7 s later.
	/// </summary>
	public IEnumerator confirmOK() {
		if (this.ourGoal_ <= this.npcGoal_) {
			this.starUpFx_.gameObject.SetActive(false);
			this.tiShengFx_.gameObject.SetActive(false);
			this.shengJieFx_.gameObject.SetActive(false);
		}

		// Waits one frame so the hidden effects are drawn before the scene work starts.
		yield return new WaitForEndOfFrame();

		var syncData = true;
		var accept = GM.current.getDelivery<ArenaSettlementWrapper>();
		if (accept != null) {
			accept.syncToMemory();
			GM.current.clearDelivery();
		}
		if (syncData) {
			CMM.current.ui.show<LoadingBoard>();

			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		} else {
			this.transform.CCClose(true);
		}
	}

	bool isSwitchBoardBusy = false;
	/// <summary>
	/// Starts true, meaning the reward view counts as shown, so the first switchBoard call moves to
	/// statistics.
	/// </summary>
	bool isCardExpsContentShow = true;
}
