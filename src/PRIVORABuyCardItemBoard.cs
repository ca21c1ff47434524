/*
 * Runs a Unity card-shop panel that lists buyable cards, lets the player pay match currency (or
 * use free refreshes) to reroll them, lock the shop against the next-round refresh, and open a
 * shop level-up board. loadData is the entry point: it stores the lineup boards, then either shows
 * the novice guide with locally built novice cards or shows the shop odds and fetches the card
 * list from the server. Each list rebuild clears cardRectTransform, creates one PRIVORABuyCardItem
 * per entry, counts bought cards and registers unbought ones for guide tips. The shared isClick
 * flag keeps refresh, level-up and close from overlapping while a request or popup is in progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class PRIVORABuyCardItemBoard : MonoBehaviour {

	[SerializeField]
	protected GameObject bgTrans;

	[SerializeField]
	protected RectTransform cardRectTransform;

	[SerializeField]
	protected Button updateBtn;

	[SerializeField]
	protected GameObject updateBtnFx;

	[SerializeField]
	protected Text buyNumberTxt;

	[SerializeField]
	protected Button closeBtn;

	[SerializeField]
	protected Text refreshTxt;

	[SerializeField]
	private Button lockBtn;

	[SerializeField]
	private Button levelUpBtn;

	[SerializeField]
	protected GameObject levelUpBtnFx;

	[SerializeField]
	private Text lockText;

	[SerializeField]
	private Sprite[] lockSprite;

	[SerializeField]
	protected Text starTxt;

	[SerializeField]
	protected Text diamondTxt;

	[SerializeField]
	protected Text godTxt;

	[SerializeField]
	protected GameObject godObj;

	[SerializeField]
	protected Text levelTxt;

	/// <summary>
	/// Set only in loadData, so RefreshByLeveUp, IEupdateCard, IElockClick and closeClick need
	/// loadData to have run first.
	/// </summary>
	PRIVORALineupBoardTop PRIVORALineupBoardTop_;

	public PRIVORALineupBoard privoRaLineupBoard;
	/// <summary>
	/// Always 0 or 1 and used as an index into lockSprite, so lockSprite needs at least two
	/// sprites.
	/// </summary>
	private int isLock = 0;
	public PRIVORAGuideBuyCard PRIVORAGuideBuyCard_;
	private QualifyRandomCard probab;
	/// <summary>
	/// Number of cards marked bought in the current list; for example, with five cards and two
	/// bought it reaches 2 and the refresh-button effect may show.
	/// </summary>
	private int buyCardCount = 0;
	/// <summary>
	/// Makes the guide-10206 popup in loadCardInfo appear at most once per board instance.
	/// </summary>
	private bool isShow10206;
	/// <summary>
	/// The first guide tip appears 1 second after a list is built, then repeats every 8 seconds.
	/// </summary>
	const float displayDuration3 = 1f;
	const string invokeDisplayGuideTip = "displayGuideTip";
	const float displayDuration8 = 8f;

	void Start() {
		closeBtn.onClick.AddListener (closeClick);
		updateBtn.onClick.AddListener (updateClck);
		lockBtn.onClick.AddListener (lockClick);
		levelUpBtn.onClick.AddListener (levelUpClick);
	}

	public void loadData(PRIVORALineupBoardTop PRIVORALineupBoardTop) {
		// privoRaLineupBoard must be set before setNumber, which reads the lineup area through
		// havePurpleCard.
		privoRaLineupBoard = PRIVORALineupBoardTop.privoRaLineupBoard;
		setNumber ();
		PRIVORALineupBoardTop_ = PRIVORALineupBoardTop;
		// Old tips are cleared before the new card items register theirs through
		// checkAndAddGuideTips.
		DFCGM.current.PRIVORAPlayerClub.clearGuideTips ();
		// 新手进入显示指引页面
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
			godObj.SetActive(false);
			PRIVORAGuideBuyCard_ = CMM.current.ui.show<PRIVORAGuideBuyCard>("Prefabs/UI/Guide/");
			StartCoroutine (IEloadNoviceTimeData ());
		}
		else {
			loadRandomCardData ();
			StartCoroutine(IEloadCardInfo());
		}
	}

	/// <summary>
	/// The odds table depends on the richMatch flag and the current shop level, and its three
	/// weights are shown as percentages. The level-up button is darkened once the shop is at max
	/// level.
	/// </summary>
	public void loadRandomCardData() {
		godObj.SetActive (true);
		if (DFCGM.current.PRIVORAPlayerClub.richMatch == 1) {
			probab = PRIVORAEntityFactory.create<QualifyRichMatchRandomCard>(DFCGM.current.PRIVORAPlayerClub.curCardShopLevel);
		} else {
			probab = PRIVORAEntityFactory.create<QualifyRandomCard>(DFCGM.current.PRIVORAPlayerClub.curCardShopLevel);
		}
		starTxt.text = string.Format("<color=#daba13>{0}%</color> ", probab.orangeWeight);
		diamondTxt.text = string.Format("<color=#d1d1dd>{0}%</color> ", probab.diamondWeight);
		godTxt.text = string.Format("<color=#a1b0f5>{0}%</color> ", probab.godWeight);
		levelTxt.text = "Lv." + DFCGM.current.PRIVORAPlayerClub.curCardShopLevel;
		levelUpBtn.image.color=(DFCGM.current.PRIVORAPlayerClub.IsMaxCardShopLevel()) ?Color.black:Color.white;
	}

	/// <summary>
	/// Cancelling first keeps repeated list rebuilds from stacking several tip timers.
	/// </summary>
	private void startGuideTip() {
		hideGuideTip ();
		Invoke (invokeDisplayGuideTip, displayDuration3);
	}

	/// <summary>
	/// Reschedules itself every 8 seconds, so the tips keep cycling until hideGuideTip cancels them
	/// or one of the early returns skips the next Invoke.
	/// </summary>
	void displayGuideTip() {
		// 热身赛不显示弱点提示
		if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice) return;
		if (!DFCGM.current.showWeakGuidance || !DFCGM.current.PRIVORAPlayerClub.isQualify()) {
			return;
		}
		if (DFCGM.current.PRIVORAPlayerClub != null) {
			DFCGM.current.PRIVORAPlayerClub.checkGuideTips ();
		}
		Invoke (invokeDisplayGuideTip, displayDuration8);
	}

	private void hideGuideTip() {
		if (IsInvoking (invokeDisplayGuideTip)) {
			CancelInvoke (invokeDisplayGuideTip);
		}
	}

	/// <summary>
	/// Rebuilds the list in one frame from a card list supplied by the caller, then resets the lock
	/// to unlocked on both this board and the top board.
	/// </summary>
	public void RefreshByLeveUp(DFCbuyCardInfo[] buyCardList) {
		loadRandomCardData ();
		buyCardCount = 0;
		UIDFCExtend.PRIVORARemoveAllChildren(cardRectTransform.transform);
		for (int i = 0; i < buyCardList.Length; i++) {
			PRIVORABuyCardItem item=CMM.current.ui.show<PRIVORABuyCardItem>("Prefabs/UI/Lineup/", cardRectTransform);
			item.loadData(buyCardList[i].card, buyCardList[i].isBuy==1, this);
			if (buyCardList [i].isBuy == 1) {
				buyCardCount++;
			} else {
				DFCGM.current.PRIVORAPlayerClub.checkAndAddGuideTips (item,privoRaLineupBoard.getCards());
			}
		}
		startGuideTip ();
		updateBtnFx.SetActive(buyCardCount>=2 && DFCGM.current.showFunctionWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify());
		setNumber ();
		isLock = 0;
		lockBtn.image.sprite = lockSprite [isLock];
		PRIVORALineupBoardTop_.setLockImage (isLock);
		// Closes only the first PRIVORASmallTipBoard found among this board's children.
		CloseSmallTipBoard();
	}

	private void CloseSmallTipBoard() {
		PRIVORASmallTipBoard buyBoard = transform.GetComponentInChildren<PRIVORASmallTipBoard>();
		if(buyBoard != null ) {
			UIDFCExtend.PRIVORAClose(buyBoard.transform, true);
		}
	}

	/// <summary>
	/// On a server error the coroutine stops and leaves the current list and refresh label
	/// unchanged.
	/// </summary>
	IEnumerator IEloadCardInfo() {
		PRIVORAGetBuyCardListWrapper http = new PRIVORAGetBuyCardListWrapper ();
		http.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine (http.sync ());
		if (http.hasServerError) {
			yield break;
		}
		http.syncToMemory();
		UIDFCExtend.PRIVORARemoveAllChildren(cardRectTransform.transform);
		for (int i = 0; i < http.buyCardList.Length; i++) {
			PRIVORABuyCardItem item=CMM.current.ui.show<PRIVORABuyCardItem>("Prefabs/UI/Lineup/", cardRectTransform);
			item.loadData(http.buyCardList[i].card, http.buyCardList[i].isBuy==1, this);
			if (http.buyCardList [i].isBuy == 1) {
				buyCardCount++;
			} else {
				DFCGM.current.PRIVORAPlayerClub.checkAndAddGuideTips (item,privoRaLineupBoard.getCards());
			}
			// Waiting one end-of-frame per card spreads item creation across frames.
			yield return new WaitForEndOfFrame();
		}
		startGuideTip ();
		updateBtnFx.SetActive(buyCardCount>=2 && DFCGM.current.showFunctionWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify());
		// When refreshes are free, refreshNumber_ is 0, so the cost check in updateClck always
		// passes. Otherwise the cost turns red when it exceeds the currency, for example cost 2
		// with currency 1.
		if (http.freeRefreshNumber > 0) {
			refreshNumber_ = 0;
			refreshTxt.text =string.Format(DFCI.MatchCodelocalize("免费X{0}"),http.freeRefreshNumber);
		} else {
			refreshNumber_ = http.refreshNumber;
			refreshTxt.text =http.refreshNumber.ToString();
			refreshTxt.color = http.refreshNumber <= DFCGM.current.PRIVORAPlayerClub.myMatchCurrency ? Color.white:Color.red;
		}
		isLock = http.isLockRefreshCard;
		lockBtn.image.sprite = lockSprite [isLock];
	}

	/// <summary>
	/// Busy flag shared by refresh, level-up, close and loadCardInfo; each path that sets it clears
	/// it on every exit.
	/// </summary>
	public bool isClick {
		get { return isClick_; }
		set { isClick_ = value; }
	}

	/// <summary>
	/// Updates the buy count, the lineup board and the fetter display of every shown item.
	/// </summary>
	public void loadCardInfo() {
		buyCardCount++;
		updateBtnFx.SetActive(buyCardCount>=2 && DFCGM.current.showFunctionWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify());
		privoRaLineupBoard.changeCards (DFCGM.current.PRIVORAPlayerClub.cards);
		setNumber();
		//刷新购买的卡片
		PRIVORABuyCardItem[] item = cardRectTransform.GetComponentsInChildren<PRIVORABuyCardItem> ();
		for(int i = 0;i<item.Length;i++) {
			item [i].UpdateFetter ();
			item [i].FreshUI ();
		}
		privoRaLineupBoard.UpdateFetter (DFCGM.current.PRIVORAPlayerClub.matchAttrs);
		// For guide 10206, isClick is cleared before closeClick, because closeClick returns early
		// while the flag is set.
		if(!isShow10206 && !DFCGM.current.PRIVORAPlayerClub.passGuide(10206) && !DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch()) {
			isShow10206 = true;
			CMM.current.ui.show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").loadData(new int[]{10206});
			isClick = false;
			closeClick();
		}
		 
		isClick = false;
	}

	/// <summary>
	/// Refresh works only in qualify mode. When the stored cost exceeds the currency, an error is
	/// shown and the busy flag is released without a request.
	/// </summary>
	void updateClck() {
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
			return;
		}
		if (isClick) {
			return;
		}
		isClick = true;
		if (refreshNumber_ > DFCGM.current.PRIVORAPlayerClub.myMatchCurrency) {
			CMM.current.playSoundEffect ("Audio/Qualify/error");
			CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("战术币不足"),1.5f);
			isClick = false;
			return;
		}
		DFCGM.current.PRIVORAPlayerClub.clearGuideTips ();
		StartCoroutine (IEupdateCard ());
	}

	/// <summary>
	/// Unlike the initial load, this builds all items in a single frame and resets buyCardCount
	/// before counting.
	/// </summary>
	IEnumerator IEupdateCard() {
		CMM.current.playSoundEffect ("Audio/Qualify/refresh");
		PRIVORARefreshCardListtWrapper http = new PRIVORARefreshCardListtWrapper ();
		http.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(http.sync());
		if(http.hasServerError) {
			isClick = false;
			yield break;
		}
		http.syncToMemory();
		buyCardCount= 0;
		UIDFCExtend.PRIVORARemoveAllChildren(cardRectTransform);
		for(int i = 0;i<http.buyCardList.Length;i++) {
			PRIVORABuyCardItem item=CMM.current.ui.show<PRIVORABuyCardItem>("Prefabs/UI/Lineup/", cardRectTransform);
			item.loadData(http.buyCardList[i].card, http.buyCardList[i].isBuy==1, this);
			if (http.buyCardList [i].isBuy == 1) {
				buyCardCount++;
			} else {
				DFCGM.current.PRIVORAPlayerClub.checkAndAddGuideTips (item,privoRaLineupBoard.getCards());
			}
		}
		startGuideTip ();
		updateBtnFx.SetActive(buyCardCount>=2 && DFCGM.current.showFunctionWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify());
		if (http.freeRefreshNumber > 0) {
			refreshNumber_ = 0;
			refreshTxt.text = string.Format("免费X{0}",http.freeRefreshNumber);
		} else {
			refreshNumber_ = http.refreshNumber;
			refreshTxt.text =http.refreshNumber.ToString();
			refreshTxt.color =http.refreshNumber <= DFCGM.current.PRIVORAPlayerClub.myMatchCurrency ? Color.white:Color.red;
		}
		setNumber ();
		isLock = 0;
		lockBtn.image.sprite = lockSprite [isLock];
		PRIVORALineupBoardTop_.setLockImage (isLock);
		// 防止挡住弱点
		CloseSmallTipBoard();
		isClick = false;
	}

	void Update() {
		// Polls the currency each frame and recomputes the labels only when it changes.
		// tacticsCurrency starts at 0, so the first nonzero currency triggers an update.
		if (tacticsCurrency != DFCGM.current.PRIVORAPlayerClub.myMatchCurrency) {
			tacticsCurrency = DFCGM.current.PRIVORAPlayerClub.myMatchCurrency;
			setNumber ();
		}
	}

	public void setNumber() {
		buyNumberTxt.text = DFCGM.current.PRIVORAPlayerClub.myMatchCurrency.ToString();
		// The level-up effect shows only when no lineup card has showFIFAAbility below 5 and
		// currency exceeds 30000. It also needs both guidance flags on and the shop below max
		// level.
		levelUpBtnFx.SetActive (!havePurpleCard () && DFCGM.current.PRIVORAPlayerClub.myMatchCurrency > 30000 && DFCGM.current.showFunctionWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify () && !DFCGM.current.PRIVORAPlayerClub.IsMaxCardShopLevel());
	}

	/// <summary>
	/// Returns true at the first lineup card whose showFIFAAbility is below 5, and false for an
	/// empty lineup.
	/// </summary>
	private bool havePurpleCard() {
		PRIVORACardItem[] cardItems = privoRaLineupBoard.lineupArea.GetComponentsInChildren<PRIVORACardItem> ();
		if (cardItems != null) {
			for (int i = 0, len = cardItems.Length; i < len; i++) {
				if (cardItems[i].showFIFAAbility < 5) {
					return true;
				}
			}
		}
		return false;
	}

	private int tacticsCurrency;

	/// <summary>
	/// Separate guard for lock requests, so a lock toggle can run while isClick is set.
	/// </summary>
	bool isLockClick = false;

	public void lockClick() {
		CMM.current.playSoundEffect ("Audio/hitButton");
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
			return;
		}
		StartCoroutine (IElockClick ());
	}

	IEnumerator IElockClick() {
		if (isLockClick) {
			yield break;
		}
		isLockClick = true;
		// The state is flipped before the request so the request carries the new lock value.
		isLock = isLock == 1 ? 0 : 1;
		DFCsetRefreshCardLockStatus http = new DFCsetRefreshCardLockStatus ();
		http.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		http.isLockRefreshCard = isLock;
		yield return StartCoroutine (http.sync ());
		if (http.hasServerError) {
			isLockClick = false;
			yield break;
		}
		http.syncToMemory ();
		setLockImage (isLock);
		PRIVORALineupBoardTop_.setLockImage (isLock);
		isLockClick = false;
		// The message reports the new state: locked means the shop will not reroll next round.
		if (isLock == 1) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("商店下回合不再刷新球员"), 1.5f);
		} else {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("商店下回合将刷新球员"), 1.5f);
		}
	}

	/// <summary>
	/// isLock must be 0 or 1 to index lockSprite.
	/// </summary>
	public void setLockImage(int isLock) {
		lockBtn.image.sprite = lockSprite [isLock];
	}

	/// <summary>
	/// Ignored while busy; otherwise it re-enables the top board's button and animates this board
	/// closing toward the buy button's position.
	/// </summary>
	public void closeClick() {
		if (isClick) {
			return;
		}
		PRIVORALineupBoardTop_.setBtnActive(true);
		bgTrans.SetActive (false);
		Vector3 finalPos = PRIVORALineupBoardTop_.getBuyButtonPos();
		(this.transform).PRIVORAMagicalClose(finalPos, true);
	}

	public void levelUpClick() {
		CMM.current.playSoundEffect ("Audio/hitButton");
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify()) {
			return;
		}
		if (isClick) {
			return;
		}
		isClick = true;
		if (DFCGM.current.PRIVORAPlayerClub.IsMaxCardShopLevel()) {
			CMM.current.ui.showSingletonMessage (DFCI.DFClocalize ("商店等级已升满"), 1.5f);
			isClick = false;
			return;
		}
		// The level-up board is created under this board and receives this board through loadData.
		CMM.current.ui.showPRIVORAScale<PRIVORACardShopLevelUpBoard> ("Prefabs/UI/Lineup/", this.transform).loadData (this);
		isClick = false ;
	}

	/// <summary>
	/// Cost of the next refresh, 0 while refreshes are free.
	/// </summary>
	private int refreshNumber_;
	private bool isClick_;
	public PRIVORANoviceData noviceData;
	/// <summary>
	/// Picks novice data set 1, 2 or 3 from the lineup checks and shows three free refreshes. Every
	/// card is registered for guide tips whatever its isBuy value, and buyCardCount is not changed.
	/// </summary>
	IEnumerator IEloadNoviceTimeData() {
		if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup1 ()) {
			noviceData =PRIVORAEntityFactory.create<PRIVORANoviceData>(1);
		} else if (DFCGM.current.PRIVORAPlayerClub.isQualifyLineup2 ()) {
			noviceData =PRIVORAEntityFactory.create<PRIVORANoviceData>(2);
		} else {
			noviceData =PRIVORAEntityFactory.create<PRIVORANoviceData>(3);
		}
		refreshNumber_ = 0;
		refreshTxt.text = DFCI.MatchCodelocalize("免费X3");
		for (int i = 0; i < noviceData.buyCards.Length; i++) {
			PRIVORABuyCardItem item = CMM.current.ui.show<PRIVORABuyCardItem>("Prefabs/UI/Lineup/", cardRectTransform);
			item.loadData (noviceData.buyCards [i].card, noviceData.buyCards [i].isBuy == 1, this);
			DFCGM.current.PRIVORAPlayerClub.checkAndAddGuideTips (item,privoRaLineupBoard.getCards());
			yield return new WaitForEndOfFrame ();
		}
		startGuideTip ();
	}
}
