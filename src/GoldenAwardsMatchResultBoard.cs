/*
 * Shows the Golden Awards match result: the players' club and the NPC club with their scores,
 * goal-time markers on a timeline, a win, loss or draw banner, club and card experience bars,
 * reward items and a match-statistics panel. loadData starts loadDataByAniamtion, which reads the
 * GoldenAwardsSettlementWrapper delivered by GM and, after a loss or draw, picks a lineup card
 * that can be star-upgraded or promoted. The output panel and the analysis panel are each built
 * once, by loadOutputData and loadAnalysisData, and switchBoard toggles between them. The confirm
 * and promote buttons all end in confirmOK, which syncs the settlement to memory, clears the
 * delivery and loads the Community scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

using System.Linq;
using GFDataCenter;

public partial class GoldenAwardsMatchResultBoard : MonoBehaviour {
	#region [Property]
	[SerializeField]
	protected Transform clubBorderTransA_;

	[SerializeField]
	protected GameObject clubBorderA_;

	[SerializeField]
	protected Text clubNameOur_;

	[SerializeField]
	protected Image scoreOur_;

	[SerializeField]
	protected Image clubImageVS_;

	[SerializeField]
	protected Text  clubNameVS_;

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

	//辅助引导
	[SerializeField]
	protected GameObject GuideFX_;

	//一下是简报特有
	//pk双方的队名

	[SerializeField]
	protected Text teamNameOur_;

	[SerializeField]
	protected Text teamNameVS_;

	//球会为队名NPC队名
	[SerializeField]
	protected Text clubNameA_;

	[SerializeField]
	protected Text clubNameB_;

	[SerializeField]
	protected Text closerTime_;

	[SerializeField]
	protected Transform line;

	//简报特有结束

	[SerializeField]
	protected Button starUpBtn_;  //升星按钮
	[SerializeField]
	protected GameObject starUpFx_;  //升星按钮特效

	[SerializeField]
	protected Button tiShengBtn_;  //提升按钮
	[SerializeField]
	protected GameObject tiShengFx_;  //提升按钮特效

	[SerializeField]
	protected Button shengJieBtn_;  //进阶按钮
	[SerializeField]
	protected GameObject shengJieFx_;  //进阶按钮特效

	/// <summary>
	/// Both flags are set only on the loss or draw path of loadDataByAniamtion; the click handlers
	/// read them to choose between a message and leaving the board.
	/// </summary>
	private bool isStarStone_;  //有没有可以升星材料
	private bool isClothWear_;  //有没有可以穿戴的装备

	/// <summary>
	/// Kept from the settlement so that confirmOK can tell a win from a loss after the delivery has
	/// been cleared.
	/// </summary>
	private int ourGoal_;
	private int npcGoal_;

	/// <summary>
	/// -99 means no card was found. Otherwise it is an index into the sorted lineup array built in
	/// loadDataByAniamtion, not a card id.
	/// </summary>
	int StarPromoteCard=  -99;  //升星球员
	int clothWearCard_= -99; //原始进阶球员
	/// <summary>
	/// true means the output view is current. switchBoard flips it, so the first call, made at the
	/// end of loading, switches to the analysis view.
	/// </summary>
	bool isCardExpsContentShow = true;

	/// <summary>
	/// Each flag is set at the start of its coroutine, so a switchBoard call during a load does not
	/// build the same rows a second time.
	/// </summary>
	private bool isLoadOutputData_, isLoadAnalysisData_;

	/// <summary>
	/// While true, switchBoard returns at once, so a second toggle has no effect until the current
	/// one's waits have finished.
	/// </summary>
	bool isSwitchBoardBusy;
	#endregion

	#region [Method]

	/// <summary>
	/// The button effects start hidden. loadDataByAniamtion turns each one on only when it finds a
	/// card for that button.
	/// </summary>
	void Awake(){
        starUpFx_.gameObject.SetActive(false);
		tiShengFx_.gameObject.SetActive(false);
		shengJieFx_.gameObject.SetActive(false);
	}
	public void loadData(){

		StartCoroutine(loadDataByAniamtion());

    }
	/// <summary>
	/// Confirm and analysis stay disabled until the output data has loaded. The steps run in this
	/// order: header, goal markers, promotion checks, sound, NPC header, result banner, club
	/// experience and money animations, output list, then the first board switch.
	/// </summary>
	IEnumerator loadDataByAniamtion() {
		confirmButton_.gameObject.SetActive(false);
		analysisButton_.interactable = false;

		var itemUI = transform.CCFindInParents<GameResultItem>();

		var settlement = GM.current.getDelivery<GoldenAwardsSettlementWrapper>();


			// The border prefab is loaded by the club's borderId and put under clubBorderTransA_.
			// Because SetParent is passed false, the prefab keeps its local layout.
			var prefab = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.borderId);
			clubBorderA_ = Instantiate(prefab) as GameObject;
			clubBorderA_.transform.SetParent(clubBorderTransA_.transform ,false);
			var script = clubBorderA_.GetComponent<BorderAvter>();
			script.load(GM.current.playerClub.badgeId , MatchType.None,false,true,true);
			script.loadWorldRank(-99 , -99);
			clubNameOur_.text = GM.current.playerClub.name;
			teamNameOur_.text = GM.current.playerClub.name;
			clubNameA_.text = GM.current.playerClub.name;



		scoreOur_.sprite = CMM.current.ui.createSprite<GameResultScore>(settlement.ourGoal);

			closerTime_.text = "90'";
		// Maps a goal time to an x position on the timeline as v / showGameTime * 500 - 195. A
		// goal at time 0 sits at -195, one at half of showGameTime at 55, and one at the end at
		// 305.
		foreach (float v in CoreGameManager.current.matchScoreTimeTeamA) {
			var playerMatchAssist = CMM.current.ui.show<GameBall>(line);
			playerMatchAssist.transform.SetParent(line);

			var x = v / CoreGameManager.current.showGameTime * 500 + 110 - 305;

			Vector3 newPos = new Vector3(x , 12.5f , 0);
			playerMatchAssist.transform.localPosition = newPos;

		}
		// Goals of the second team use the same x formula, but at y -12.5 below the line instead
		// of 12.5 above it.
		foreach (float v in CoreGameManager.current.matchScoreTimeTeamB) {
			var playerMatchAssist = CMM.current.ui.show<GameBall>(line);
			playerMatchAssist.transform.SetParent(line);

			var x = v / CoreGameManager.current.showGameTime * 500 + 110 - 305;

			Vector3 newPos = new Vector3(x , -12.5f , 0);
			playerMatchAssist.transform.localPosition = newPos;
		}
		// Runs only on a loss or a draw. The lineup is sorted by footballerPosition1 descending,
		// then FIFAAbility descending, then abilityValue ascending, and the first match in that
		// order wins.
		if(settlement.ourGoal <= settlement.npcGoal){ 
			//查看是否可以升星	
			var cards = GM.current.playerClub.getTeamALineupCards()
				.OrderByDescending(a => a.footballerPosition1)
				.ThenByDescending(a => a.FIFAAbility)
				.ThenBy(a => a.abilityValue)
				.ToArray();

			for (int i = 0; i < cards.Length; i++) {
				if (cards[i].star < 5) {
					int showFIFAAbility = GM.current.playerClub.getCardFIFAAbility(cards[i]);

					// needCountItem is the number of CardSoulStone items whose id equals the card
					// id, or 0 if there are none. It is compared with the soulStoneCount in the
					// CardStarEvolution row for the card's FIFA ability level and current star.
					var item = GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.CardSoulStone && a.id == cards[i].id);
					int needCountItem = item == null ? 0 : item.number;
					var soulStoneConfig = CCEntityFactory.createBySource<CardStarEvolution>().Where(a => a.FIFAAbilityLevel == showFIFAAbility).FirstOrDefault(a => a.starLevel == cards[i].star);

					int countStar = soulStoneConfig.soulStoneCount;
					if (needCountItem >= countStar) {
						StarPromoteCard = i;
						isStarStone_ = true;	
						break;
					}
				}						
			}

			// With no candidate the button is tinted black but stays clickable.
			// clickStarPromoteCard then shows a message instead of leaving the board.
			if (!isStarStone_) {
				starUpBtn_.GetComponent<Image>().color = Color.black;
			}else { 			
				starUpFx_.gameObject.SetActive(true);
			}

			//查找是否可以进阶装备

			for (int i = 0; i < cards.Length; i++) {
				// calArmor runs before isHasArmorNoWear, as on the other result boards, so the check has the armor data.
				cards[i].calArmor();
				if (cards[i].isHasArmorNoWear()) {
					isClothWear_ = true;
					clothWearCard_ = i;
					break;
				}
			}
			if (!isClothWear_) {
				tiShengBtn_.GetComponent<Image>().color = Color.black;
				shengJieBtn_.GetComponent<Image>().color = Color.black;
			}else{
				tiShengFx_.gameObject.SetActive(true);
				shengJieFx_.gameObject.SetActive(true);
			}
		}
        // Stored here for confirmOK, which runs after the settlement delivery may have been
        // cleared.
        ourGoal_ = settlement.ourGoal;
        npcGoal_ = settlement.npcGoal;
		// A win clears the reward slots and adds no promotion listeners. Only a loss or draw wires
		// the three buttons.
		if(settlement.ourGoal > settlement.npcGoal) {
			UIExtend.CCRemoveAllChildren(outputs_); 
			CMM.current.playSoundEffectBackup1("Audio/winGame");
			CMM.current.soundEffect.volume = 1f;
		} else{
			starUpBtn_.onClick.AddListener(clickStarPromoteCard);
			tiShengBtn_.onClick.AddListener(clickPromoteCard);
			shengJieBtn_.onClick.AddListener(clickPromoteCard);
			CMM.current.playSoundEffectBackup1("Audio/failGame");
			CMM.current.soundEffect.volume = 1f;
		}
		#region [NPC]
		// The NPC config group is chosen by the club level in tens. For example, level 23 gives
		// "GoldenAwardsTeam2". If the id is not found there, the VS header keeps its prefab
		// contents.
		var npc = string.Format("GoldenAwardsTeam{0}", GM.current.playerClub.level / 10);
		var npcClub = CCEntityFactory.createByName<GoldenAwardsTeam>(settlement.goldenAwardsTeamId, npc);
		if (npcClub != null) {
			clubImageVS_.enabled = false;
			clubImageVS_.sprite = CMM.current.ui.createSprite<CardCountry>(npcClub.resId);
			clubImageVS_.enabled = true;
			clubNameVS_.text = npcClub.name;
			scoreVS_.sprite = CMM.current.ui.createSprite<GameResultScore>(settlement.npcGoal);
		
			clubNameB_.text = npcClub.name;
			teamNameVS_.text = npcClub.name;
		}

		#endregion
		resultImageWordFx_[0].gameObject.SetActive(false);
		resultImageWordFx_[1].gameObject.SetActive(false);
		resultImageWordFx_[2].gameObject.SetActive(false);
		// Goal difference picks the banner: a positive value shows index 0, zero shows index 2 and
		// a negative value shows index 1.
		int winTimes = settlement.ourGoal - settlement.npcGoal;
		foreach (var star in stars_) star.gameObject.SetActive(false);


		if (winTimes > 0) {
			resultImageWordFx_[0].gameObject.SetActive(true);
		} else if (winTimes == 0) {
			resultImageWordFx_[2].gameObject.SetActive(true);
		} else {
			resultImageWordFx_[1].gameObject.SetActive(true);
		}

		#region 升级球会 动画
		var currentClub = GM.current.playerClub;
		// The settlement's exp and level are passed as the current values and the club's in-memory
		// values as the old ones, so the bar animates from the club's stored state up to the
		// settlement's.
		StartCoroutine(startProgressAnimation<ClubLevel>(
			clubExps_, 
			clubLV_, 
			settlement.exp, 
			currentClub.exp, 
			settlement.level, 
			currentClub.level));
		#endregion

			// The counter runs from 0 to the difference between the settlement's and the club's
			// goldenAwardsNumber.
			money_.startProgressAnimation(0 ,settlement.goldenAwardsNumber - currentClub.goldenAwardsNumber, 10 , 0.04f);

		// This waits for the whole card and item list, with its 0.05-second stagger per row,
		// before the confirm button appears.
		if (!isLoadOutputData_)
			yield return StartCoroutine(loadOutputData());

		confirmButton_.gameObject.SetActive(true);
		confirmButton_.localScale = Vector3.zero;
		confirmButton_.runAction(new CCScaleTo(1, 0.1f));
		// This call is not awaited. Analysis is already loading when the analysis button becomes
		// interactable on the next line.
		StartCoroutine(switchBoard());
		analysisButton_.interactable = true;
	}
	/// <summary>
	/// Builds the experience cards first from settlement cards and then from nowCardIds, then the
	/// reward items. Both card lists share the same slot formula; the second continues after the
	/// settlement cards' slots.
	/// </summary>
	IEnumerator loadOutputData () {
		isLoadOutputData_ = true;

		var settlement = GM.current.getDelivery<GoldenAwardsSettlementWrapper>();
		var currentClub = GM.current.playerClub;


		var cards = GM.current.playerClub.getTeamALineupCards();

		if (settlement.cards != null) {
			// Cards are laid out two per row. Column spacing is 448 (800 - 352) and row spacing is
			// -28 from the origin (226.4, -22).
			Vector2 fd = new Vector2(226.4f, -22); Vector2 ld = new Vector2(800 - 352f, -28);
			int maxRowCardNumber = 2;
			var prefab = CMM.current.ui.createPrefab<GameResultCardItem>();

			for (int i = 0; i < settlement.cards.Length; i++) {
				Card wrapperItem = settlement.cards[i];
				// The goal count comes from a player still on the pitch if there is one. Otherwise
				// it is looked up through originalCardIds in the team's statistics dictionary, and
				// it stays 0 if neither has the id.
				var matchState = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == wrapperItem.id);
				int currentSeasonGoalCount = 0;
				if (matchState != null)
					currentSeasonGoalCount = matchState.statisticData.goalCount;
				else {
					for (int j = 0, n = GM.current.playerClub.originalCardIds.Count; j < n; j++) {
						int rvalue = GM.current.playerClub.originalCardIds[j];
						if(rvalue == wrapperItem.id && CoreGameManager.current.teamA.dicMatchStatisticsData_.ContainsKey(rvalue)){
							currentSeasonGoalCount = CoreGameManager.current.teamA.dicMatchStatisticsData_[rvalue].goalCount;
						}
					}
				}
				// Cards that are no longer in the club's card list get no row and no wait.
				var sourceWrapperItem = currentClub.cards.FirstOrDefault(a => a.id == wrapperItem.id);
				if (sourceWrapperItem != null) {
					var card = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefab);
					card.loadData(sourceWrapperItem , currentSeasonGoalCount);

					//经验进度条动画

					StartCoroutine(startProgressAnimation<CardLevel>(
						card, 
						card.expsLoadingBar,
						card.LV, 
						wrapperItem.exp,
						sourceWrapperItem.exp, 
						wrapperItem.level, 
						sourceWrapperItem.level));

					var rect = card.transform as RectTransform;
					// Worked example: i = 3 gives column 1 and row 1, which is (226.4 + 448, -22 -
					// 28) = (674.4, -50).
					rect.anchoredPosition = fd + new Vector2(i % maxRowCardNumber * ld.x, i / maxRowCardNumber * ld.y);

					rect.CCSetAllAlpha(0);
					rect.runAction(new CCFadeAllTo(1, 0.1f));
					yield return new WaitForSeconds(0.05f);
				}
			}
		}
		// These cards get the same row layout after the settlement cards.
		if (GM.current.playerClub.nowCardIds .Count > 0 ){
			Vector2 fd = new Vector2(226.4f, -22); Vector2 ld = new Vector2(800 - 352f, -28);
			int maxRowCardNumber = 2;
			var prefab = CMM.current.ui.createPrefab<GameResultCardItem>();
			for (int i = 0, n = GM.current.playerClub.nowCardIds .Count; i < n; i++) {
				int changeCardId = GM.current.playerClub.nowCardIds [i];
				var matchState = CoreGameManager.current.teamA.ballers.FirstOrDefault(a => a.data.id == changeCardId);
				int currentSeasonGoalCount = 0;
				if (matchState != null)
					currentSeasonGoalCount = matchState.statisticData.goalCount;
						
				var sourceWrapperItem = currentClub.cards.FirstOrDefault(a => a.id == changeCardId);
				if (sourceWrapperItem != null) {
					var card = CMM.current.ui.show<GameResultCardItem>(cardExpsRealContent_, prefab);
					card.loadData(sourceWrapperItem, currentSeasonGoalCount);

					// Old and new exp and level are the same value here, so the bar just shows the
					// card's current state without any level-up.
					StartCoroutine(startProgressAnimation<CardLevel>(
						card, 
						card.expsLoadingBar, 
						card.LV, 
						sourceWrapperItem.exp, 
						sourceWrapperItem.exp, 
						sourceWrapperItem.level, 
						sourceWrapperItem.level));

					var rect = card.transform as RectTransform;
					// The slot continues after the settlement cards. With 3 settlement cards, i =
					// 0 lands in slot 3, at (674.4, -50).
					int slot = i + (settlement.cards != null ? settlement.cards.Length : 0);
					rect.anchoredPosition = fd + new Vector2(slot % maxRowCardNumber * ld.x, slot / maxRowCardNumber * ld.y);

					rect.CCSetAllAlpha(0);
					rect.runAction(new CCFadeAllTo(1, 0.1f));
					yield return new WaitForSeconds(0.05f);
				}
			}
		}

		// Reward items replace whatever is in outputs_ and are added one at a time, 0.05 seconds
		// apart.
		if (settlement.items != null && settlement.items.Length > 0) {
			UIExtend.CCRemoveAllChildren(outputs_);
			for (int i = 0; i < settlement.items.Length; i++) {
				Item item = settlement.items[i];
				CMM.current.ui.show<GameResultItem>(outputs_).loadData(item);
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
	IEnumerator loadAnalysisData () {
		isLoadAnalysisData_ = true;

		var settlement = GM.current.getDelivery<GoldenAwardsSettlementWrapper>();
		if (settlement != null && settlement.our != null && settlement.their != null) {
			// One column. Row i sits at y = 111 - 37 * i, so row 2 is at y 37.
			Vector2 fd = new Vector2(0, 111),  ld = new Vector2(0, -37); int maxRowCardNumber = 1;
			var keys = MatchData.NameKeys.Keys.ToArray();

			var prefab = CMM.current.ui.createPrefab<GameResultAnalysisItem>();

			for (int i = 0; i < keys.Length; i++) {
				var key = keys[i];

				string ourValue, theirValue;
				// Float statistics are treated as fractions. They are scaled to percent, clamped
				// to 0 through 100 and shown with no decimals, so 0.456 becomes "46%" and 1.2
				// becomes "100%". Any other key is read as an int.
				if (settlement.our.isType<float>(key)) {
					float vf = settlement.our.getValue<float>(key) * 100;
					if (vf > 100) vf = 100; else if (vf < 0) vf = 0;

					float tvf = settlement.their.getValue<float>(key) * 100;
					if (tvf > 100) tvf = 100; else if (tvf < 0) tvf = 0;

					ourValue = string.Format("{0:f0}%", vf);
					theirValue = string.Format("{0:f0}%", tvf);
				} else {
					ourValue = string.Format("{0}", settlement.our.getValue<int>(key));
					theirValue = string.Format("{0}", settlement.their.getValue<int>(key));
				}
				var item = CMM.current.ui.show<GameResultAnalysisItem>(analysisRealContent_, prefab);
				item.loadData(MatchData.NameKeys[key], ourValue, theirValue);
				// Even rows have their background turned off, so backgrounds alternate down the
				// list.
				if (i % 2 == 0)
					item.bgEnable = false;

				var rect = item.transform as RectTransform;
				rect.anchoredPosition = fd + new Vector2(i % maxRowCardNumber * ld.x, i / maxRowCardNumber * ld.y);

				rect.CCSetAllAlpha(0);
				rect.runAction(new CCFadeAllTo(1, 0.1f));
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
	/// <summary>
	/// Steps one configured level at a time from oldLevel toward currentLevel. Each level below the
	/// target fills to its levelUpExp, and the target level fills to currentExp. For example, level
	/// 3 with 40 exp rising to level 5 with 10 exp animates level 3 from 40 to full, level 4 from 0
	/// to full, and level 5 from 0 to 10.
	/// </summary>
	IEnumerator startProgressAnimation <T>(GameResultCardItem cardItem, CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new() {
		lvText.text = "LV" + oldLevel;
		T[] clubLevels = CCEntityFactory.createBySource<T>();

		for (int i = 0; ; i++) {
			int newLevel = oldLevel + i;

			T currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
			// 当等级超过最大定义时，会跳出。
			if (currentEntiyLevel == null) {
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				break;
			}
			lvText.text = "LV" + currentEntiyLevel.id;

			// oldExp is compared with each stepped level's levelUpExp. When it is already at or
			// above that threshold, the bar is shown full and the animation stops.
			if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp) {
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				break;
			}

			// Before each step the bar jumps to oldExp on this level's scale. Only the first step
			// waits 0.25 seconds.
			loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
			if(i == 0){
				yield return new WaitForSeconds(0.25f);
			}

			float current = currentExp;
			float fromValue = oldExp;

			// Levels below the target animate up to full. Every level after the first animates
			// from 0 instead of oldExp.
			if (newLevel < currentLevel) {
				current = currentEntiyLevel.levelUpExp;
				if (newLevel != oldLevel) {
					fromValue = 0;
				}
			} else if (newLevel != oldLevel) {
				fromValue = 0;
			}
			yield return StartCoroutine(loadingBar.setAnimationValue(current, fromValue, currentEntiyLevel.levelUpExp));

			// The loop stops once the target level is reached. The level-up effect plays only if
			// at least one level was gained.
			if (currentLevel <= newLevel) {
				if (currentEntiyLevel.id > oldLevel) {
					//升级加载延时
					cardItem.loadFX();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Club version of the card animation above. It has no card item and so no level-up effect.
	/// </summary>
	IEnumerator startProgressAnimation <T>(CCLoadingBar loadingBar, Text lvText, float currentExp, float oldExp, int currentLevel, int oldLevel) where T : UpgradeLevel, new() {
		// A currentExp of -99 is treated as 0 before animating.
		if(currentExp == -99){
			currentExp = 0;
		}
		lvText.text = "LV" + oldLevel;
		T[] clubLevels = CCEntityFactory.createBySource<T>();

		for (int i = 0; ; i++) {
			int newLevel = oldLevel + i;

			T currentEntiyLevel = clubLevels.FirstOrDefault(a => a.id == newLevel);
			// 当等级超过最大定义时，会跳出。
			if (currentEntiyLevel == null) {
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				break;
			}
			lvText.text = "LV" + currentEntiyLevel.id;

			if (newLevel == currentEntiyLevel.id && oldExp >= currentEntiyLevel.levelUpExp) {
				loadingBar.setText(l.localize("已满级"));
				loadingBar.value = 1;
				break;
			}

			loadingBar.setValue(oldExp, currentEntiyLevel.levelUpExp);
			if(i == 0){
				yield return new WaitForSeconds(0.25f);
			}

			float current = currentExp;
			float fromValue = oldExp;

			if (newLevel < currentLevel) {
				current = currentEntiyLevel.levelUpExp;
				if (newLevel != oldLevel) {
					fromValue = 0;
				}
			} else if (newLevel != oldLevel) {
				fromValue = 0;
			}
			yield return StartCoroutine(loadingBar.setAnimationValue(current, fromValue, currentEntiyLevel.levelUpExp));

			if (currentLevel <= newLevel) {
				break;
			}
		}
	}

	/// <summary>
	/// The click sound plays even when the call is ignored because a toggle is already running.
	/// </summary>
	public IEnumerator switchBoard() {
		CMM.current.playSoundEffect("Audio/hitButton");
		if (isSwitchBoardBusy)
			yield break;
		isSwitchBoardBusy = true;

		// Shows the label of the other view. Each panel's data is loaded lazily the first time
		// that view is opened, and the 0.1 and 0.5 second waits make up the busy period.
		if (isCardExpsContentShow) {
			isCardExpsContentShow = false;
			analysisButtonText_.text = l.localize("战利品");
			yield return new WaitForSeconds(0.1f);
			if (!isLoadAnalysisData_)
				StartCoroutine(loadAnalysisData());
			yield return new WaitForSeconds(0.5f);
		} else {
			isCardExpsContentShow = true;
			analysisButtonText_.text = l.localize("数据统计");
			yield return new WaitForSeconds(0.1f);
			if (!isLoadOutputData_)
				StartCoroutine(loadOutputData());
			yield return new WaitForSeconds(0.5f);
		}


		isSwitchBoardBusy = false;
	}
	#endregion
	//点击进阶按钮
	public void clickPromoteCard(){
		if (!isClothWear_) {
			CMM.current.ui.showSingletonMessage(l.localize("没有可进阶球员!"), 1.5f);
			return;
		}
		GM.current.needPromoteCardIndex = clothWearCard_;
		GM.current.needPromoteCard=   true;
		StartCoroutine(confirmOK());
	}

	void clickStarPromoteCard(){
		if (!isStarStone_) {
			CMM.current.ui.showSingletonMessage(l.localize("没有可升星球员!"), 1.5f);
			return;
		}
		// Sets the star-upgrade flag and the card index on GM, then leaves the board through
		// confirmOK.
		GM.current.needStarPromoteCard = true;
		GM.current.starPromoteCardIndex = StarPromoteCard;
		StartCoroutine(confirmOK());
	}

	//点击确定
    public void confirmClick()
    {
		StartCoroutine(confirmOK());
        CMM.current.playSoundEffect("Audio/hitButton");
    }
	/// <summary>
	/// On a loss or draw the button effects are hidden first. In both cases one frame passes before
	/// the settlement is synced.
	/// </summary>
	public IEnumerator confirmOK () {
		if(ourGoal_ > npcGoal_)
			yield return new WaitForEndOfFrame();
		else{
			starUpFx_.gameObject.SetActive(false);
			tiShengFx_.gameObject.SetActive(false);
			shengJieFx_.gameObject.SetActive(false);
			yield return new WaitForEndOfFrame();
		}
		var settlement = GM.current.getDelivery<GoldenAwardsSettlementWrapper>();
		// Always true here, so every path shows the loading board, waits 0.7 seconds and loads the
		// Community scene.
		bool matchTypeMustComeBack = true;
		if (settlement != null) {
			// After the sync the delivery is cleared, so this board can no longer read the
			// settlement. ourGoal_ and npcGoal_ keep the score for the branch above.
			settlement.syncToMemory();
			GM.current.clearDelivery();
		}

		if (matchTypeMustComeBack) {
			CMM.current.ui.show<LoadingBoard>();
			yield return new WaitForSeconds(0.7f);
			CMM.current.LoadSceneLevel(CMSceneLevel.Community);
		} else {
			transform.CCClose();
		}
	}
}
