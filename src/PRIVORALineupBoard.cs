/*
 * Runs the lineup screen for a match. It shows the starting eleven in lineupArea, a recycled
 * scroll list of bench cards (all club cards minus the starters), red points for new cards per
 * position, and extra panels for practice, tower, custom and double-row matches. loadData is the
 * entry point: it copies the lineup's starting ids into two 11-slot arrays and then rebuilds the
 * bench through reload, getPrepCards and reloadAll. localCardStartingIds is the client copy that
 * the swap helpers edit; checkLineupHasLocalCardStartingIds compares it with the cards actually
 * placed, and on a mismatch the board is rebuilt from it or sends it to the server. Start
 * registers push listeners and button handlers, and OnRelease and OnDestroy remove them, so a
 * pooled board can be reused. Every server round trip awaits a wrapper's sync coroutine, checks
 * hasServerError, and only then calls syncToMemory.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The position tabs inherited from PRIVORATabs reach this board through OnTabClick, where the
/// selected tab becomes data_ and decides which bench cards reload shows.
/// </summary>
public class PRIVORALineupBoard : PRIVORATabs {

	[SerializeField]
  	protected internal PRIVORALineupArea lineupArea;
	public string sendCardId1AndCardId2 = string.Empty;

	[SerializeField]
	protected internal PRIVORATacticAndFormationArea tacticAndFormationArea;

    [SerializeField]
    protected internal PRIVORALineupTip lineupTip;

    [SerializeField]
    GameObject lineupBg ;

    [SerializeField]
    GameObject battleBg ;

    /// <summary>
    /// 阵型按钮
    /// </summary>
    [SerializeField]
    Button DFCradarPanel ;
	/// <summary>
	/// Seconds LateUpdate lets pass between two changes of the memo text.
	/// </summary>
	private float totalTime = 10f;
    /// <summary>
    /// Seconds LateUpdate waits in a double-row match before it sets allowLocking back to true
    /// after something else has cleared it.
    /// </summary>
    private float totalLockTime = 1f;

	public  RectTransform getRectTransform(){
		return rectTransform;
	}

    public void setMaskActive(bool isActive) {
        maskObject.SetActive(isActive);
    }

	/// <summary>
	/// The lineup shown by the board. Its cardStartingIds array is overwritten in place by
	/// backTapped, the save methods, IESaveLineupToServer and refreshLineupByLocalCardStartIds.
	/// </summary>
	private PRIVORALineup lineup_;
	public PRIVORALineup getLineupData(){
		return lineup_;
	}

	[SerializeField]
    protected GameObject leftPart_;
    
	[SerializeField]
    protected GameObject rightPart_;
    
	[SerializeField]
	protected Image AllRedPoint;
	[SerializeField]
	protected Image FWRedPoint;
	[SerializeField]
	protected Image GKRedPoint;
	[SerializeField]
	protected Image DFRedPoint;
	[SerializeField]
	protected Image MFRedPoint;

    [SerializeField]
    protected Text memoText_;
    
	[SerializeField]
    protected Button backButton_;
    
	[SerializeField]
    protected Button setButton_;
    
	[SerializeField]
	protected Button logButton_;
	    
	[SerializeField]
    protected PRIVORAPracticeBattle privoRaPracticeBattle_;
    
	[SerializeField]
    protected PRIVORATowerBattleBoard towerBattleBoard_;
    
	[SerializeField]
    protected RectTransform privoraLineupItemRansform_;
    
	//绑定DFCCard父类Transform
	[SerializeField]
    protected RectTransform privoraCradTransform_;

    [SerializeField]
    public PRIVORALineupItemsBoard PRIVORALineupItemsBoard_;

    [SerializeField]
    protected RectTransform rankRectTransform;

	[SerializeField]
	public PRIVORALineupBoardTop privoRaLineupBoardTop_;
    
	//绑定RectTransform
	[SerializeField]
    protected RectTransform rectTransform;

	[SerializeField]
	protected PRIVORALineupFetterBoard lineupFetterBoard_;

    [SerializeField]
    protected Text title_;
    
	[SerializeField]
    protected GameObject togglesBG_;
    
	[SerializeField]
    protected Button selectToggleBtn_;
    
	[SerializeField]
    protected Text selectToggleText_;

    public void RemovePrivoraLineupItemClone() {
        UIDFCExtend.PRIVORARemoveAllChildren(privoraLineupItemRansform_);
    }
    public RectTransform GetPRIVORALineupItemTransform() {
        return privoraLineupItemRansform_;
    }
    [SerializeField] public PRIVORALineUpHotspotTip privoraLineUpHotspotTip;

    public void RemovePrivoraCardClone() {
        UIDFCExtend.PRIVORARemoveAllChildren(privoraCradTransform_);
    }
    public RectTransform GetPRIVORACardTransform() {
        return privoraCradTransform_;
    }

	[SerializeField]
	public PRIVORADoubleRowLineupArea privoRaDoubleRowLineupArea;
    public bool HaveUpdateCard()
    {
        return haveUpdateCard;
    }
    [SerializeField]
    protected Button updaLineup_;
    
	[SerializeField]
    protected GameObject maskObject;
	
	/**
	 * buff
	 */
    [SerializeField]
    public PRIVORALineupBuffBoard privoRaLineupBuffBoard_;

	public void setDraggingCardItem(PRIVORACard tmpDraggingCardItem){
		DFCtmpDraggingCardItem_ = tmpDraggingCardItem;
	}

	private PRIVORACard DFCtmpDraggingCardItem_;
	
	public PRIVORACard getDraggingCardItem(){
		return DFCtmpDraggingCardItem_;
	}

	/// <summary>
	/// Set by reload from tacticAndFormationArea.showOneKeyFx on every call except the first after
	/// Awake, and read through HaveUpdateCard.
	/// </summary>
	bool haveUpdateCard = false;
	//From请求阵型ID
    public int tempFormationId;
	/// <summary>
	/// The selected bag tab. It stays null until the first tab click, and until then reload uses
	/// the sorted bench of all prep cards instead of the tab's own getBenchCards list.
	/// </summary>
	private DFCILineupCardBagData data_;
	
	private PRIVORALineupItem privoRaLineupItem_;
	
	public void setDraggingLineupItem(PRIVORALineupItem privoRaLineupItem){
		privoRaLineupItem_ = privoRaLineupItem;
	}

	public PRIVORALineupItem getDraggingLineupItem(){
		return privoRaLineupItem_;
	}
	
	/// <summary>
	/// Every card of the club that the board works from. loadData, changeCards, refreshAllCards and
	/// the server refresh replace it, and getPrepCards subtracts the starters from it to build the
	/// bench.
	/// </summary>
	private PRIVORACard[] DFCallCards_;
	
	public PRIVORACard[] getCards(){
		return DFCallCards_;
	}

	private PRIVORALineupMatchType matchType_;

	/// <summary>
	/// Holds the running tip loop so that CheckSayHello can stop it before starting a new one,
	/// which keeps only one loop alive.
	/// </summary>
	private IEnumerator SayHelloCountDown_;

    /// <summary>
    /// Adds up frame time in LateUpdate and goes back to zero each time the memo changes.
    /// </summary>
    float tempTime_ = 0f;

    private float detalMsg;

    private float tempLockTime_;

	private PRIVORAPracticeData privoRaPracticeData_;

	private PRIVORATowerData towerData_;

	private PRIVORATowerInfo towerInfo_;

	private int activityId_;

	private bool isClick_;

	[SerializeField]
	protected PRIVORACustomBattle privoRaCustomBattle;

	/// <summary>
	/// Set only by setCustom. When true, savePracticeLineup hands saving to the player club and
	/// writes no disk file.
	/// </summary>
	private bool isCustom;
    
	/// <summary>
	/// Recomputes practice fetters from localCardStartingIds rather than from the placed cards,
	/// then redraws the fetter board with the club's matchAttrs.
	/// </summary>
	public void refreshFetter(){
		DFCGM.current.getPracticeFetters(
			DFCGM.current.PRIVORAPlayerClub.matchAttrs, 
			localCardStartingIds, 
			getCards(), 
			DFCGM.current.PRIVORAPlayerClub.fetterOpen
		);
		UpdateFetter(DFCGM.current.PRIVORAPlayerClub.matchAttrs);
	}

	public PRIVORALineupMatchType getLineupMatchType() {
		return matchType_;
	}

    private void LateUpdate() {
        // The memo counter keeps growing even in novice matches, so the memo changes on the first
        // frame after the match type stops being novice.
        tempTime_ += Time.deltaTime;
        if (tempTime_ > totalTime && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Novice) {
            tempTime_ = 0f;
            changeText();
        }
        // Counts only while locking is disallowed in a double-row match. With the default of 1
        // second, allowLocking comes back on the first frame after more than 1 second has built
        // up.
        if (!DFCGM.current.PRIVORAPlayerClub.allowLocking && DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch()) {
            tempLockTime_ += Time.deltaTime;
            if (tempLockTime_ > totalLockTime) {
                tempLockTime_ = 0f;
                DFCGM.current.PRIVORAPlayerClub.allowLocking = true;
            }
        }
        // The flag is cleared before the refresh starts, so one request from elsewhere causes
        // exactly one server refetch.
        if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.isClinetLineupErrorTryGetServerData) {
            DFCGM.current.PRIVORAPlayerClub.isClinetLineupErrorTryGetServerData = false;
            refreshLineupByServer();
        }
	}
    
	/// <summary>
	/// Hides the memo in novice matches. Otherwise it picks one memo at random among those with id
	/// above 10000. The integer Random.Range excludes its upper bound, so the index falls in
	/// 0..Length-1, and at least one such memo must exist.
	/// </summary>
	private void changeText(){
        //新手赛取消tip
        if(DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice){
            memoText_.gameObject.SetActive(false);
            return;
        }
        PRIVORALoadingMemo[] relics = PRIVORAEntityFactory.createBySource<PRIVORALoadingMemo>()
            .Where(a => a.id > 10000)
            .ToArray();
        int index = UnityEngine.Random.Range(0, relics.Length);
        PRIVORALoadingMemo dFCONR = relics[index];
        memoText_.text = dFCONR.memo;
    }
    	
    public void loadItems(){
		PRIVORALineupItemsBoard_.loadData(this);
	}

	/// <summary>
	/// Fully rebuilds the board for a lineup. The buttons and backgrounds follow the lineup match
	/// type, the top bar and double-row area follow the club's match type, and then the id
	/// snapshots, the starters, the bench, the red points and the fetters are refreshed in that
	/// order.
	/// </summary>
	public void loadData(PRIVORALineup lineup, PRIVORACard[] allCards, PRIVORALineupMatchType lineupMatchType){
		// Kept public so other parts of the screen can read the formation this board was loaded
		// with.
		tempFormationId =lineup.formationId;

		DFCallCards_ = allCards;

        matchType_ = lineupMatchType;

        // The back button is shown for FetterGuide, Battle, Practice and Tower. The set button
        // below is hidden for Battle, Practice and Tower, so FetterGuide shows both buttons and
        // every other type shows only the set button.
        backButton_.gameObject.SetActive(
			lineupMatchType == PRIVORALineupMatchType.FetterGuide 
			|| lineupMatchType == PRIVORALineupMatchType.Battle 
			|| lineupMatchType == PRIVORALineupMatchType.Practice 
			|| lineupMatchType == PRIVORALineupMatchType.Tower
		);
		setButton_.gameObject.SetActive(
			lineupMatchType != PRIVORALineupMatchType.Battle 
			&& lineupMatchType != PRIVORALineupMatchType.Practice 
			&& lineupMatchType != PRIVORALineupMatchType.Tower
		);

		// In Battle the battle background and the radar button replace the normal lineup
		// background, and that radar button is wired to OnBackTapped in Start.
		lineupBg.gameObject.SetActive(lineupMatchType != PRIVORALineupMatchType.Battle);
		battleBg.gameObject.SetActive(lineupMatchType == PRIVORALineupMatchType.Battle);
        DFCradarPanel.gameObject.SetActive(lineupMatchType == PRIVORALineupMatchType.Battle);

        // The top bar is hidden for the guide, practice and tower game types, whatever
        // lineupMatchType was passed.
        privoRaLineupBoardTop_.gameObject.SetActive(
            DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.FetterGuide
            && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice
            && DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Tower
        );
        privoRaDoubleRowLineupArea.gameObject.SetActive(DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch());

		lineup_ = lineup;
		// Picks the first buff whose formationId matches the lineup, or null when there is no
		// match or no buff list yet. IEGetFormationBuffsWrapper sets it again once the server
		// answers.
		DFCGM.current.PRIVORAPlayerClub.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuffs != null ?
			DFCGM.current.PRIVORAPlayerClub.formationBuffs.FirstOrDefault(a => {return a.formationId == lineup_.formationId;}) : null;
		// Both snapshots copy lineup_.cardStartingIds before anything moves, so
		// isCardStartIdsChange and checkLineupHasLocalCardStartingIds start out equal to the
		// loaded lineup.
		initCardStartIds();
		saveLocalCardStartIds();

		// reload builds the bench from the card items placed under lineupArea through
		// generateCardStartingIds, so the starters are rebuilt first. Otherwise the old starters
		// would be left out of the bench.
		lineupArea.reload();
		reload(true);
        refreshRedPoint();
		// Practice fetters are computed before UpdateFetter so that the fetter board draws the new
		// attributes.
		if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice) {
			DFCGM.current.getPracticeFetters(
                DFCGM.current.PRIVORAPlayerClub.matchAttrs,
                localCardStartingIds,
                DFCallCards_,
                DFCGM.current.PRIVORAPlayerClub.fetterOpen
            );
		}
		UpdateFetter(DFCGM.current.PRIVORAPlayerClub.matchAttrs);
	}

	/// <summary>
	/// Shows the practice panel and adds two player rows under rankRectTransform. The first row is
	/// loaded with true and no data, the second with false and the practice data.
	/// </summary>
	public void setPracticeData(PRIVORAPracticeData privoRaPracticeData) {
        privoRaPracticeBattle_.loadData(this, privoRaPracticeData);
		privoRaPracticeData_ = privoRaPracticeData;
		privoRaPracticeBattle_.gameObject.SetActive(true);

		// Calling this again adds two more rows, because nothing here removes earlier rows.
		for (int i = 0; i < 2; i++) {
			var item = CMM.current.ui.show<PRIVORAPracticeRankPlayerInfo>("Prefabs/UI/Practice/", rankRectTransform);
			if (i == 0) {
				item.loadData(true, null);
			} else {
				item.loadData(false, privoRaPracticeData_);
			}
		}
	}

	/// <summary>
	/// Tower version of setPracticeData. It keeps the activity id and tower info that OnBackTapped
	/// later uses as the save key and step.
	/// </summary>
	public void setTowerData(PRIVORATowerInfo towerInfo, PRIVORATowerData towerData, int activityId) {
		towerBattleBoard_.loadData(this, towerData, towerInfo, activityId);
		towerData_ = towerData;
		activityId_ = activityId;
		towerInfo_ = towerInfo;
		towerBattleBoard_.gameObject.SetActive(true);

		for (int i = 0; i < 2; i++) {
			var item = CMM.current.ui.show<PRIVORAPracticeRankPlayerInfo>("Prefabs/UI/Practice/", rankRectTransform);
			if (i == 0) {
				item.loadTowerData(true, null);
			} else {
				item.loadTowerData(false, towerData);
			}
		}
	}

    /// <summary>
    /// Works only in qualify matches. It opens the match settings board and tells it whether this
    /// is a Battle lineup.
    /// </summary>
    void setMatchClick(){
		if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
			return;
		var privoRaMatchSetBoard = CMM.current.ui.showPRIVORAScale<PRIVORAMatchSetBoard>("Prefabs/UI/Lineup/", this.transform);
		privoRaMatchSetBoard.loadData(matchType_ == PRIVORALineupMatchType.Battle);
		privoRaMatchSetBoard.setLineupBoard(this);
    }

	void OnLogClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<PRIVORAGuildMatchLogBoard>("Prefabs/UI/Guild/").LoadData(DFCGM.current.PRIVORAPlayerClub.matchTeamId);
	}

    /// <summary>
    /// Leaves the board in one of three ways. Battle records a substitution and closes or pools the
    /// board. Practice and Tower save to disk and clear the club's match state. FetterGuide closes
    /// the guide and resets the fetter game. Other lineup types only clear isMatchOpenLineupBoard.
    /// </summary>
    public void OnBackTapped(){
        CMM.current.playSoundEffect("Audio/hitButton");
        if (matchType_ == PRIVORALineupMatchType.Battle){
            // A tower game opened as Battle takes its activity and step ids from the delivery
            // module, because setTowerData does not run on that path.
            if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Tower) {
                var module = DFCGM.current.getDelivery<PRIVORAStartChallengeTowerWrapper>();
                saveTowerLineup(module.activityId, module.stepId);
            }
            StartCoroutine(backTapped());        
            PRIVORACoreGameManager.current.switchCameras.openCameraNow();
            PRIVORACoreGameManager.current.openBackGround();
        }else if (matchType_ == PRIVORALineupMatchType.Practice || matchType_ == PRIVORALineupMatchType.Tower) {
			if (matchType_ == PRIVORALineupMatchType.Practice) {
				savePracticeLineup();
			}
			else if (matchType_ == PRIVORALineupMatchType.Tower) {
				saveTowerLineup(activityId_, towerInfo_.id);
                DFCGM.current.PRIVORAPlayerClub.clearTowerBuffs();
                DFCGM.current.PRIVORAPlayerClub.buffArray = null;
			}
            DFCGM.current.PRIVORAPlayerClub.lineup = null;
            DFCGM.current.PRIVORAPlayerClub.cards = null;
            DFCGM.current.PRIVORAPlayerClub.npcCards = null;
            DFCGM.current.PRIVORAPlayerClub.privoRaMyLineupItems = null;
            DFCGM.current.PRIVORAPlayerClub.privoRaEnemyLineupItems = null;
            DFCGM.current.PRIVORAPlayerClub.privoRaQualifyStart = null;
            DFCGM.current.PRIVORAPlayerClub.qualifyStartCards = null;
			UIDFCExtend.PRIVORAClose(transform);
        }else if(matchType_ == PRIVORALineupMatchType.FetterGuide){
            DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10417);
            PRIVORACoreGameManager.current.resetFetterGame();
            UIDFCExtend.PRIVORAClose(transform);
        }
		// Cleared after every branch, including lineup types that take none of the branches above.
		DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard = false;
	}

	/// <summary>
	/// Records whether the starters changed since loadData and then closes or pools the board.
	/// Nothing yields before the end, so StartCoroutine runs the whole body at once.
	/// </summary>
	public IEnumerator backTapped(){
		// The ids are read back from the placed card items in hierarchy order, so lineup_ now
		// shows what is on screen.
		lineup_.cardStartingIds = generateCardStartingIds();

		// isCardStartIdsChange returns true when every id still matches the snapshot, so a true
		// value here means nothing was changed.
		bool isCardStartIdsSame = isCardStartIdsChange();

		// Only sets isChangeBaller and never clears it, so a change flagged earlier still counts
		// even if this visit left the starters as they were.
		if ((!isCardStartIdsSame)&&(!DFCGM.current.PRIVORAPlayerClub.isChangeBaller))
		{
			DFCGM.current.PRIVORAPlayerClub.isChangeBaller = true;
		}

		// In Battle a pending change is turned into isExeChangeBaller, and the message tells the
		// player that it applies at the next dead ball.
		if (DFCGM.current.PRIVORAPlayerClub.isChangeBaller && (matchType_ == PRIVORALineupMatchType.Battle))
		{
			CMM.current.ui.showSingletonMessage(DFCI.Matchlocalize("所有调整将在Dead Ball后生效！"),2.5f);
			DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = true;
			DFCGM.current.PRIVORAPlayerClub.isChangeBaller = false;
		}
        
		// A board that is cached is released and pushed into the object pool instead of being
		// closed. OnInit later re-runs Start for it.
		if (DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard){
			OnRelease();
			DFCGM.current.DFCobjectPool.push<PRIVORALineupBoard>(this);
		}else{
			UIDFCExtend.PRIVORAClose(transform);
		}

		yield break;
	}

	/// <summary>
	/// Turns on the custom battle panel. With isCopy, the given arena club's data is also loaded
	/// into it.
	/// </summary>
	public void setCustom(bool isCopy = false, PRIVORAArenaClub privoRaArenaClub = null) {
		isCustom = true;
		privoRaCustomBattle.gameObject.SetActive(true);
		privoRaCustomBattle.loadData(this, isCopy);
		if (isCopy) {
			privoRaCustomBattle.loadCopyData(privoRaArenaClub);
		}
	}

	public void SetSelfBg(bool isSelf) {
		lineupBg.gameObject.SetActive(isSelf);
		battleBg.gameObject.SetActive(!isSelf);
	}

	/// <summary>
	/// Saves the practice lineup under a key built from channel, area, account and practice id. For
	/// example, channel 3, area 12, account 456 and practice 7 give "3_12_456_7". The file read is
	/// that key plus a type suffix, and a new record is created when none exists.
	/// </summary>
	public void savePracticeLineup() {
		if (isCustom) {
			DFCGM.current.PRIVORAPlayerClub.SaveLineupData();
			return;
		}
		string key = string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, privoRaPracticeData_.id);
		var diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskPracticeData>(key + "_PRIVORASysDiskPracticeData");
		// Starters are taken from the placed items at save time, not from the snapshots.
		lineup_.cardStartingIds = generateCardStartingIds();
		if (diskData == null) {
			diskData = new PRIVORASysDiskPracticeData();
		}
		diskData.privoRaLineup = lineup_;
		diskData.privoRaLineupItem = DFCGM.current.PRIVORAPlayerClub.coreGameArmors;
		diskData.saveResponse(key);
	}

	/// <summary>
	/// Same keying as the practice save, but the last part is the tower step id, and the record
	/// also stores the activity id.
	/// </summary>
	public void saveTowerLineup(int activityId, int stepId) {
		string key = string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, stepId);
		var diskData = PRIVORADiskDataFactory.createFromDisk<PRIVORASysDiskTowerData>(key + "_PRIVORASysDiskTowerData");
		lineup_.cardStartingIds = generateCardStartingIds();
		// The stored items are the armors followed by the skill books, in one array.
		List<PRIVORALineupItem> items = DFCGM.current.PRIVORAPlayerClub.coreGameArmors.ToList();
		items.AddRange(DFCGM.current.PRIVORAPlayerClub.coreGameSkillBooks.ToList());
		if (diskData == null) {
			diskData = new PRIVORASysDiskTowerData();
		}
		diskData.activityId = activityId;
		diskData.privoRaLineup = lineup_;
		diskData.privoRaLineupItem = items.ToArray();
		diskData.saveResponse(key);
	}

	/// <summary>
	/// Resets first, so the first reload after creation sets the server-back state instead of
	/// calling OnCardPositionChanged.
	/// </summary>
	protected override void Awake () {
		first = true;
		base.Awake();
    }

	bool first = true;

	/// <summary>
	/// Registers listeners and buttons, handles one guide step, waits about 0.2 s, and then loads
	/// the item board, the formation buffs, the memo and the tip loop. It runs as a coroutine and
	/// is started again through OnInit when a pooled board is reused.
	/// </summary>
	IEnumerator Start() {
        //订阅推送消息
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateLineupChatInfo", onUpdateChatInfoChanged);
        // The double-row listeners are added only when the match is double-row at this moment.
        // OnDestroy checks the same condition before removing them.
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch()) {
            DFCGM.current.PRIVORAPlayerClub.addPushEventListener("updateMatchChatSellCardInfo", onUpdateChatInfoSellCardChanged);
            DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyDoubleRowGetRankListInfo", loadRankData);
        }
        // The update lineup button is always hidden, and its handler UpdateLineup has an empty
        // body.
        updaLineup_.gameObject.SetActive(false);

		backButton_.onClick.AddListener(OnBackTapped);
		setButton_.onClick.AddListener(setMatchClick);
		logButton_.onClick.AddListener(OnLogClick);
		updaLineup_.onClick.AddListener(UpdateLineup);
		DFCradarPanel.onClick.AddListener(OnBackTapped);
		//点击阵型 更换终了
		selectToggleBtn_.onClick.AddListener(selectToggleClick);

        //首次进入客户端 引导时（33.1场景）清除指引
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide && DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10405) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10406)) {
            var item = CMM.current.ui.show<PRIVORAGuideFetter10407>("Prefabs/Common/");
            DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10406);
            lineupFetterBoard_.unLock();
        }

        // Waits frame by frame on unscaled time, so the delay still ends when Time.timeScale is 0.
        float timer = 0f;
        while (timer <= 0.2f) {
            timer += Time.unscaledDeltaTime;
            yield return new WaitForEndOfFrame();
        }

		// The log button only appears for Society lineups, and the battle music is skipped for
		// Practice and Tower.
		logButton_.gameObject.SetActive(matchType_ == PRIVORALineupMatchType.Society);
		if (matchType_ != PRIVORALineupMatchType.Practice && matchType_ != PRIVORALineupMatchType.Tower)
		{
			CMM.current.playBackgroudMusic("Audio/Qualify/battle");
		}
        PRIVORALineupItemsBoard_.loadData(this);
        StartCoroutine(IEGetFormationBuffsWrapper());
		changeText();
		
		// Cleared before the first tip check, together with subscribing to the push that restarts
		// the tip loop.
		DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
		CheckSayHello();
		DFCGM.current.PRIVORAPlayerClub.addPushEventListener("checkSayHello", CheckSayHello);
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("checkFunctionWeakGuidance", CheckFunctionWeakGuidance);
    }

	/// <summary>
	/// Push handler for weak guidance. It enables the confirm button on the top bar and starts the
	/// one-key and strategy effects on the tactic area.
	/// </summary>
	void CheckFunctionWeakGuidance() {
        //开启确认按钮
        privoRaLineupBoardTop_.setBtnActive(true);
		//策略按钮一键替换发光
		tacticAndFormationArea.showOneKeyFx();
		tacticAndFormationArea.showBtnStrategyFx();
    }

	/// <summary>
	/// Snapshot that backTapped compares against. It has 11 slots, so a lineup with more starting
	/// ids would overflow it, and a shorter one leaves the old values in the remaining slots.
	/// </summary>
	int[] initCardStartIds_ = new int[11];
	
	void initCardStartIds () {
		for (int i = 0; i < lineup_.cardStartingIds.Length; i++) {
            initCardStartIds_[i] = lineup_.cardStartingIds[i];
		}
	}

    /// <summary>
    /// Returns true when all current starting ids equal the snapshot, and false at the first
    /// difference. For example, a snapshot of 5,8,… against current ids of 5,9,… returns false.
    /// </summary>
    bool isCardStartIdsChange() {
        bool isNotHas = true;
        for (int i = 0; i < lineup_.cardStartingIds.Length; i++) {
            if(initCardStartIds_[i] != lineup_.cardStartingIds[i]) {
                isNotHas = false;
                break;
            }
        }
        return isNotHas;
    }

	/// <summary>
	/// One id per PRIVORACardItem under lineupArea, in hierarchy order, so the array has as many
	/// ids as there are placed items.
	/// </summary>
	public int[] generateCardStartingIds(){
		return (lineupArea.GetComponentsInChildren<PRIVORACardItem>())
			.Select(a => {return a.getBagCard().id;}).ToArray();
	}
   
    /// <summary>
    /// Returns an array of zeros as long as the input, or null for null. For example, 12,40,7 gives
    /// 0,0,0.
    /// </summary>
    public int[] generateCardStartingNormalIds(int[] cardIDs) {
        if (cardIDs != null) {
            List<int> normalCardIDs = new List<int>();
            for (int i = 0, count = cardIDs.Length; i < count; i++) {
                normalCardIDs.Add(0);
            }
            return normalCardIDs.ToArray();
        } else {
            return null;
        }
	}

	/// <summary>
	/// Same walk as generateCardStartingIds, but it returns the card objects.
	/// </summary>
	public PRIVORACard[] generateStartingCards(){
		return (lineupArea.GetComponentsInChildren<PRIVORACardItem>())
			.Select(a => {return a.getBagCard();}).ToArray();
	}

	/// <summary>
	/// Showing the exchange area means hiding the tactic and formation area, and hideExchangeArea
	/// shows it again.
	/// </summary>
	public  void showExchangeArea(){

        tacticAndFormationArea.hide();
    }

	public void hideExchangeArea(){

        tacticAndFormationArea.show();
	}

	public void upDateCard(){
		reload(true);
	}

	/// <summary>
	/// Takes a new card set after a sync. If the placed starters differ from localCardStartingIds,
	/// the board is rebuilt from the local ids and the two pending-save flags are cleared.
	/// Otherwise only the bench and red points are reloaded.
	/// </summary>
	public void changeCards(PRIVORACard[] privoRaCards){

		DFCallCards_ = privoRaCards;

        // Any card item held with its drag back showing is reset first, so that none points at a
        // card from the old set.
        RemoveCardItem();

		if(checkLineupHasLocalCardStartingIds()){
			refreshLineupByLocalCardStartIds();
			DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
			DFCGM.current.PRIVORAPlayerClub.isWaitingLinupDataSaveToServer = false;
		}else{
			reload(false);
			refreshRedPoint();
		}
	}

    //战报更换球员里调用 刷新数据
    public void refreshAllCards(PRIVORACard[] privoRaCards) {
        DFCallCards_ = privoRaCards;
    }

    void UpdateLineup() {
    }

	/// <summary>
	/// Rebuilds the bench list. The bench is every card not placed as a starter, sorted by the club
	/// with ST as the reference position. Fetter ids, when set, override the tab filter. isBtn
	/// chooses whether a tactic position update follows.
	/// </summary>
	protected void reload(bool isBtn = true){
		// This also refreshes haveCards_, which refreshRedPoint reads afterwards.
		PRIVORACard[] prepCards = getAllPrepCards();
		var benchCards = DFCGM.current.PRIVORAPlayerClub.benchCardSorted(prepCards, PRIVORACardPostionMini.ST, true);
        // 阵容固定卡池

        PRIVORACard[] a;
		// A non-empty fetter id list keeps only sorted bench cards with those ids. Otherwise the
		// selected tab's own list is used, or the whole sorted bench when no tab is selected yet.
		if (fetterCardIds_ != null && fetterCardIds_.Length > 0) {
			a = benchCards
				.Where(c => fetterCardIds_.Contains(c.id))
                .ToArray();
		} else {
			a = data_ == null ?
			benchCards :
			data_.getBenchCards();
		}
        
		reloadAll(a);
		// The first reload after Awake, and every reload with isBtn false, only mark the
		// server-back state as true. Later button-driven reloads call OnCardPositionChanged(4)
		// instead.
		if(!first & isBtn) {
			tacticAndFormationArea.OnCardPositionChanged(4);
		}
		else{
			SetServerBackState(true);
		}

		// The one-key effect check is skipped on the first reload.
		if(!first){
			haveUpdateCard = tacticAndFormationArea.showOneKeyFx();
		}

		first = false;
	}

    /// <summary>
    /// All club cards minus the ids currently placed under lineupArea.
    /// </summary>
    public PRIVORACard[] getAllPrepCards(){
		return getPrepCards(getCards(), generateCardStartingIds());
	}

	public int getAllPrepCardsNumber() {
		
		return getAllPrepCards().Length;
	}
	PRIVORACard[] haveCards_;

	public PRIVORACard[] GetHaveCards() {
		return haveCards_;
	}

	Dictionary<int,PRIVORACard> dic = new Dictionary<int, PRIVORACard>();

	/// <summary>
	/// Builds a map of usable cards by id, keeps all of them as haveCards_, removes the starting
	/// ids, and returns the rest. Both lists are ordered by lockClubId ascending, so unlocked cards
	/// (0) come first. Ids must be unique, because Dictionary.Add throws on a repeat. For example,
	/// cards 1–5 with starters 2 and 4 return 1, 3 and 5.
	/// </summary>
	public  PRIVORACard[] getPrepCards(PRIVORACard[] cardsData, int[] cardStartingIds){
		var tmpCards = cardsData;

		dic.Clear();

        foreach (var item in tmpCards)
        {
            // In double-row matches, cards locked by another club are left out of both lists.
            if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
            {
                //处理我方锁定的球员
                if (item.lockClubId == DFCGM.current.PRIVORAPlayerClub.id  || item.lockClubId == 0)
                {
                    dic.Add(item.id,item);

                }
            }
            else
            {
				dic.Add(item.id, item);
			}
               

        }

		//已有
		haveCards_ = dic.Values.OrderBy(a => { return a.lockClubId; }).ToArray();

        // Starting ids that match no usable card, such as 0 or a card locked by a teammate, are
        // skipped.
        foreach (var item in cardStartingIds)
        {
            if (dic.ContainsKey(item))
            {
                dic.Remove(item);

            }

        }

		// Returns only the cards that were not removed as starters, so these are the bench
		// candidates.
		return dic.Values.OrderBy(a=> { return a.lockClubId; }).ToArray();
	}

	/// <summary>
	/// Stores the list the scroll view indexes into, fills the scroll view, and sets the bench
	/// title.
	/// </summary>
	protected void reloadAll(PRIVORACard[] benchCards){

		// In tower matches, cards with the higher useFlag are moved to the front.
		if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Tower) {
			// 增加排序 （使用过的卡牌放到最前端）
			benchCards_ = benchCards.OrderByDescending(a=> { return a.useFlag; }).ToArray();
		} else {
			benchCards_ = benchCards;
		}
		    
		loadItemsData();

		// The count in the title is getAllPrepCards().Length, which is the whole bench and not the
		// tab-filtered list. For example, 14 prep cards with a limit of 20 show (14/20) while only
		// the forwards are listed.
		if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Practice
			 || DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Tower
			 || DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide)
		{
			title_.text = string.Format( "替补席<size=10>（{0}）</size>", getAllPrepCardsNumber());
		}else{
			title_.text = string.Format( "替补席<size=10>（{0}/{1}）</size>", getAllPrepCardsNumber(), DFCGM.current.PRIVORAPlayerClub.maxBenchCardCount);
		}
    }

    [SerializeField]
    protected DFCUIWarpContent warpContent;
    /// <summary>
    /// Resets the recycled scroll list to the top and lays it out again for benchCards_.
    /// </summary>
    private void loadItemsData() {
        // A vertical scrollbar value of 1 is the top in Unity.
        warpContent.scrollRect.verticalScrollbar.value = 1;
        UIDFCExtend.PRIVORARemoveAllChildren(warpContent.content.transform);
        // The callback is set before Init so that Init can fill each cell it creates.
        warpContent.onInitializeItem = new DFCUIWarpContent.OnInitializeItem(onInitializeItem);
        warpContent.Init(benchCards_.Length);
    }

    /// <summary>
    /// The list the warp content indexes into. A cell's dataIndex refers to this array.
    /// </summary>
    PRIVORACard[] benchCards_;
    /// <summary>
    /// Cells are recycled, so every call resets the cell's state before loading the card at
    /// dataIndex.
    /// </summary>
    void onInitializeItem(GameObject go, int dataIndex) {
        PRIVORAGuideTipBoard tipBoard = go.transform.GetComponentInChildren<PRIVORAGuideTipBoard>();
        // A tip placed on this cell by SayHello would otherwise stay with the recycled cell over a
        // different card.
        if (tipBoard != null) {
            UIDFCExtend.PRIVORAClose(tipBoard.transform);
        }
        var item = go.transform.GetComponent<PRIVORACardItem>();
        item.dragResponseEnable = false;
        item.lineupBoard = this;
        item.loadData(benchCards_[dataIndex],false);
        item.onBenchCard(true);
    }

    #region 替补球员固定卡池云提示
    private PRIVORAGuideTipObject lastGuideTipObject;
    private List<PRIVORAGuideTipObject> guideTipObjects = new List<PRIVORAGuideTipObject>();
    /// <summary>
    /// Returns tip candidates among the bench cells currently visible, skipping the card in
    /// privoraCardItem. Cells that score as an attacking or a defensive option are wrapped as tip
    /// objects, and the shared list is cleared on every call.
    /// </summary>
    private List<PRIVORAGuideTipObject> GetSayCards() {
        float viewSize = warpContent.transform.parent.GetComponent<RectTransform>().sizeDelta.y;
        float viewTop = warpContent.content.anchoredPosition.y < 0 ? 0 : warpContent.content.anchoredPosition.y;
        float cellSize = warpContent.cellHeight;
        float cellHeight = warpContent.goItemPrefab.GetComponent<RectTransform>().sizeDelta.y;
        float overSize = cellSize - cellHeight;
        //显示底端开始位置
        int top = (int)System.Math.Floor(viewTop / cellSize);
        int bottom;
        var remainderTop = viewTop % cellSize;
        // When the top row is scrolled up past its gap, that row is skipped and the rows below are
        // counted. For example, with a pitch of 100, a cell height of 90 (gap 10), a scroll of 250
        // and a view of 400: top is 2 with remainder 50, so top becomes 3, bottom is
        // floor(360/100)=3, and rows 3–5 are used.
        if (remainderTop > overSize) {
            top++;
            //显示底端结束位置
          
			bottom = (int)System.Math.Floor((viewSize - (cellSize - remainderTop) + overSize) / cellSize);
        } else {
            bottom = (int)System.Math.Floor(viewSize / cellSize);
        }

        // Exclusive end index, capped at the bench length so that short benches stop early.
        int count = top + bottom > benchCards_.Length ? benchCards_.Length : top + bottom;
        guideTipObjects.Clear();
        DFCUIWarpContentItem[] item = warpContent.content.GetComponentsInChildren<DFCUIWarpContentItem>();
        if (guideTipObjects != null) {
            for (int i = 0, count_ = item.Length; i < count_; i++) {
                DFCUIWarpContentItem warpItem = item[i];
                if (warpItem.Index >= top && warpItem.Index < count) {
                    PRIVORACardItem carItem = warpItem.transform.GetComponent<PRIVORACardItem>();
                    // The card being dragged or exchanged gets no tip.
                    if (privoraCardItem != null && carItem.getBagCard().id == privoraCardItem.getBagCard().id) {
                        continue;
                    }
                    // A state of 2 gives an attacking tip, 1 a defensive tip, and 0 no tip.
                    int state = GetFIFAAbilityState(carItem);
                    if (state > 0) {
                        PRIVORAGuideTipObject guideTipObject = new PRIVORAGuideTipObject();
                        guideTipObject.cardItem = carItem;
                        guideTipObject.tipType = state == 2 ? PRIVORAGuideTipType.FIFAAttacking : PRIVORAGuideTipType.FIFADefense;
                        guideTipObjects.Add(guideTipObject);
                    }
                }
            }
        }
        return guideTipObjects;
    }

    List<int> rightPositionList = new List<int>();
    /// <summary>
    /// Compares a bench card with the starters in the formation slots it can play, using any of its
    /// three positions. It returns 1 when it is weaker than every such starter, 2 when it beats at
    /// least one, and 0 otherwise. For example, with matching starters at 80 and 85, a bench card
    /// of 82 gives 2, 75 gives 1, and 80 against a single 80 gives 0.
    /// </summary>
    private int GetFIFAAbilityState(PRIVORACardItem prepCardItem) {
        rightPositionList.Clear();
        PRIVORACard card = prepCardItem.getBagCard();
        PRIVORAFormation privoRaFormation = lineup_.formation;
        bool isAttack = false;
        bool isDefense = true;
		// Slot index i is later used as child index i of lineupArea, so the order of the children
		// must match the order of formation positions.
		for (int i = 0; i < privoRaFormation.positions.Length; i++) {
			PRIVORAFormationPosInfo formationPosInfo = privoRaFormation.positions[i];
            if(card.footballerPosition1 == formationPosInfo.cardPosition ||
                card.footballerPosition2 == formationPosInfo.cardPosition ||
                card.footballerPosition3 == formationPosInfo.cardPosition)
            {
				rightPositionList.Add(i);
            }
        }

        // isDefense drops as soon as the bench card equals or beats any matching starter.
        for (int i = 0; i < rightPositionList.Count; i++)
        {
            PRIVORACardItem lineupCarItem = lineupArea.transform.GetChild(rightPositionList[i]).GetComponent<PRIVORACardItem>();
            if (prepCardItem.showFIFAAbility > lineupCarItem.showFIFAAbility && !isAttack) {
                isAttack = true;
            }
            if (prepCardItem.showFIFAAbility >= lineupCarItem.showFIFAAbility && isDefense) {
                isDefense = false;
            }
        }
        // Checked before isAttack. A card with no matching slot keeps isDefense true but is
        // excluded by the count test.
        if (isDefense && rightPositionList.Count > 0) {
            return 1;
        }
        if (isAttack) {
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Restarts the tip loop only when weak guidance is on in a qualify match. A running loop is
    /// stopped first, so pushes of "checkSayHello" do not stack loops.
    /// </summary>
    private void CheckSayHello() {
        if (!(DFCGM.current.showWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify()))
            return;
        if (SayHelloCountDown_ != null)
            StopCoroutine(SayHelloCountDown_);
        SayHelloCountDown_ = IESayHello();
        StartCoroutine(SayHelloCountDown_);
    }

	/// <summary>
	/// The first tip comes after 3 real seconds and then one every 8 seconds. The loop ends as soon
	/// as weak guidance or qualify turns off.
	/// </summary>
	IEnumerator IESayHello() {
        yield return new WaitForSecondsRealtime(3);
        while (true) {
            if (!(DFCGM.current.showWeakGuidance && DFCGM.current.PRIVORAPlayerClub.isQualify()))
                yield break;
            List<PRIVORAGuideTipObject> guideTipObjects = GetSayCards();
            SayHello(guideTipObjects);
            yield return new WaitForSecondsRealtime(8);
        }
    }

    private void SayHello(List<PRIVORAGuideTipObject> guideTipObjects) {
        if (guideTipObjects != null && guideTipObjects.Count > 0) {
            // Cards that have talked the fewest times come first, and a fresh Guid breaks ties at
            // random.
            List<PRIVORAGuideTipObject> guideModel = guideTipObjects.OrderBy(a => { return a.cardItem.TalkingTimes; }).ThenBy(a => { return System.Guid.NewGuid(); }).ToList();
            PRIVORAGuideTipObject guideTipObject = guideModel[0];
            // The same card is not tipped twice in a row when another candidate exists.
            if (lastGuideTipObject != null && lastGuideTipObject.cardItem.getBagCard().id == guideTipObject.cardItem.getBagCard().id && guideModel.Count > 1) {
                guideTipObject = guideModel[1];
            }
            lastGuideTipObject = guideTipObject;
            // The tip is parented to the card cell at a fixed offset to its left, which is why
            // onInitializeItem closes it when the cell is reused.
            var privoraGuideTipBoard = CMM.current.ui.show<PRIVORAGuideTipBoard>("Prefabs/UI/Guide/", guideTipObject.cardItem.transform);
            privoraGuideTipBoard.ChangeDepth(2);
            privoraGuideTipBoard.transform.localPosition = new Vector3(-180f,30f,0f);
            privoraGuideTipBoard.loadData(guideTipObject, PRIVORAGuideTipBgType.Left);
        }
    }
    #endregion

    private void selectToggleClick(){
		//点击阵型 更换中
		selectToggle(true);
	}

	private void selectToggle(bool show) {
		//更新显示状态
		togglesBG_.gameObject.SetActive(show);
    }

    /// <summary>
    /// Reloads the starters only when the call does not come from a card item.
    /// </summary>
    public void refreshCaptainSkill(bool b_isCardItem = false)
    {
        if (!b_isCardItem)
        {
            lineupArea.reload(); 
        }
    }
	
    /// <summary>
    /// Reads haveCards_, which includes starters, so a reload must run first. A position's red
    /// point shows when any card whose first position maps to it has isNew equal to 1, and the All
    /// point shows when any position does.
    /// </summary>
    public void refreshRedPoint() {
        PRIVORACard[] gkCards = haveCards_.Where(a => {return PRIVORACardPositionExtend.mini(a.footballerPosition1) == PRIVORACardPostionMini.GK;}).Where(a => {return a.isNew == 1; }).ToArray();
        GKRedPoint.gameObject.SetActive(gkCards.Length >= 1);
        PRIVORACard[] dfCards = haveCards_.Where(a => {return PRIVORACardPositionExtend.mini(a.footballerPosition1) == PRIVORACardPostionMini.B;}).Where(a => {return a.isNew == 1; }).ToArray();
        DFRedPoint.gameObject.SetActive(dfCards.Length >= 1);
        PRIVORACard[] mfCards = haveCards_.Where(a => {return PRIVORACardPositionExtend.mini(a.footballerPosition1) == PRIVORACardPostionMini.M;}).Where(a => {return a.isNew == 1; }).ToArray();
        MFRedPoint.gameObject.SetActive(mfCards.Length >= 1);
        PRIVORACard[] fwCards = haveCards_.Where(a => {return PRIVORACardPositionExtend.mini(a.footballerPosition1) == PRIVORACardPostionMini.ST;}).Where(a => {return a.isNew == 1; }).ToArray();
        FWRedPoint.gameObject.SetActive(fwCards.Length >= 1);
        AllRedPoint.gameObject.SetActive(gkCards.Length >= 1 || dfCards.Length >= 1 || mfCards.Length >= 1 || fwCards.Length >= 1 );
    }

    /// <summary>
    /// Saves the new-card state for the tab being left before the base class switches the
    /// selection, then applies the new tab. mini and isAllTabs stay ST and false when no bag tab
    /// was selected before.
    /// </summary>
    protected override void OnTabClick(PRIVORATabButton tabBtn) {
        var mini = PRIVORACardPostionMini.ST;

		var isAllTabs = false;
		fetterCardIds_ = null;

        // lastSelectedBtn_ still points at the previous tab here, because base.OnTabClick has not
        // run yet.
        if (lastSelectedBtn_ != null) {
            var bag = lastSelectedBtn_ as DFCILineupCardBagData;
            if (bag != null) {
                mini = bag.getCardPostionMini();
				isAllTabs = bag.isAllCardTab();
            }
        }

        // Clearing fetterCardIds_ above means a tab click always drops the fetter-only bench.
        DFCGM.current.PRIVORAPlayerClub.saveNewCard(DFCallCards_, mini, isAllTabs);
        base.OnTabClick(tabBtn);

		// A tab that is not a bag keeps the previous data_, and the label below is still set from
		// that previous data_.
		var data = tabBtn as DFCILineupCardBagData;
		if (data != null) {
            data_ = data;
            if (checkLineupHasLocalCardStartingIds()) {
                refreshLineupByLocalCardStartIds();
            } else {
                reload(false);
                refreshRedPoint();
            }
		}
		// Closes the tab dropdown that selectToggleClick opened.
		selectToggle(false);

		// The label shows the all tab or the tab's position. Positions without a case keep the old
		// text.
		if (data_.isAllCardTab()) {
            selectToggleText_.text = DFCI.DFClocalize("全 部");
        } else {
            switch (data_.getCardPostionMini()) {
                case PRIVORACardPostionMini.ST:
                selectToggleText_.text = DFCI.DFClocalize("前 锋");
                break;
                case PRIVORACardPostionMini.M:
                selectToggleText_.text = DFCI.DFClocalize("中 场");
                break;
                case PRIVORACardPostionMini.B:
                selectToggleText_.text = DFCI.DFClocalize("后 卫");
                break;
                case PRIVORACardPostionMini.GK:
                selectToggleText_.text = DFCI.DFClocalize("门 将");
                break;
                default:
                break;
            }
        }
    }

    #region 对抗赛或4v4内容即时更新
    /// <summary>
    /// Restarts the rank loading with the club's current rank infos, so a new push cancels a
    /// half-finished fill.
    /// </summary>
    public void loadRankData() {
        if(IEloadRankData_ != null)
            StopCoroutine(IEloadRankData_);
        IEloadRankData_ = IEloadRank(DFCGM.current.PRIVORAPlayerClub.privoRaRankClubInfos);
        StartCoroutine(IEloadRankData_);
    }

    /// <summary>
    /// Maps club id to the row showing that club. loadChatData uses it, and it is filled only in
    /// qualify matches.
    /// </summary>
    Dictionary<int,PRIVORALineupRankPlayerInfo> cache_ = new Dictionary<int, PRIVORALineupRankPlayerInfo>();
    IEnumerator IEloadRankData_;
    //加载排行榜
    IEnumerator IEloadRank(PRIVORARankClubInfo[] rankListInfos)
    {
        // Rebuilt on every load. Add throws if a club id appears twice.
        cache_.Clear();
        // In double-row matches, row i/2 shows entries i and i+1, so the list must have an even
        // length. For example, six entries fill three rows. Existing rows are reused and new ones
        // are instantiated, one row per frame.
        if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch()) {
            for (int i = 0; i < rankListInfos.Length; i += 2) {
                //复用
                if (rankRectTransform.childCount > i * 0.5f) {
                    var item = rankRectTransform.GetChild((int)System.Math.Floor((i * 0.5f))).GetComponent<PRIVORALineupDoublerowRankPlayerInfo>();
                    item.loadData(rankListInfos[i], rankListInfos[i + 1]);
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify()) {
                        cache_.Add(rankListInfos[i].clubId, item.getPRIVORALineupRankPlayerInfo1());
                        cache_.Add(rankListInfos[i + 1].clubId, item.getPRIVORALineupRankPlayerInfo2());
                    }
                } else {
                    var item = CMM.current.ui.show<PRIVORALineupDoublerowRankPlayerInfo>("Prefabs/UI/Lineup/", rankRectTransform);
                    item.loadData(rankListInfos[i], rankListInfos[i + 1]);
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify()) {
                        cache_.Add(rankListInfos[i].clubId, item.getPRIVORALineupRankPlayerInfo1());
                        cache_.Add(rankListInfos[i + 1].clubId, item.getPRIVORALineupRankPlayerInfo2());
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        } else {
            // In single mode there is one row per entry. Rows left over from a longer earlier list
            // are neither removed nor hidden here.
            for (int i = 0; i < rankListInfos.Length; i++) {
                //复用
                if (rankRectTransform.childCount > i) {
                    var item = rankRectTransform.GetChild(i).GetComponent<PRIVORALineupRankPlayerInfo>();
                    item.loadData(rankListInfos[i], false);
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify()) {
                        cache_.Add(rankListInfos[i].clubId, item);
                    }
                } else {
                    var item = CMM.current.ui.show<PRIVORALineupRankPlayerInfo>("Prefabs/UI/Lineup/", rankRectTransform);
                    item.loadData(rankListInfos[i], false);
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify()) {
                        cache_.Add(rankListInfos[i].clubId, item);
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }        
        yield break;
    }

    /// <summary>
    /// Ids of cards offered for sale in the double-row chat. Each push replaces the list, and
    /// getSellCardIds returns the current instance.
    /// </summary>
    List<int> sellCardIds = new List<int>();
    public List<int> getSellCardIds() {
        return sellCardIds;
    }
    
    /// <summary>
    /// Replaces the sale list from the latest chat data and makes the bench cells reload their sale
    /// state.
    /// </summary>
    private void onUpdateChatInfoSellCardChanged(){
        sellCardIds.Clear();
        var data = DFCGM.current.chatManager.matchRoomHorseCatchs;
        sellCardIds = data.chatDoubleRowMsg.sellIds.ToList();
        var items = warpContent.content.GetComponentsInChildren<PRIVORACardItem>();
        if(items.Length > 0) {
            // Only messages from another club refresh the cells, and only the cells currently
            // instantiated by the scroll view.
            if(data.chatClubMsg.clubId != DFCGM.current.PRIVORAPlayerClub.id) {
                for (int i = 0; i < items.Length; i++) {
                    items[i].loadChatSellCardData();
                }
            }
        }
    }

	/// <summary>
	/// Chat pushes are applied only when match chat is open and the game is not practice or tower.
	/// </summary>
	void onUpdateChatInfoChanged() {
        if (DFCGM.current.PRIVORAPlayerClub.isChatMatchOpen && 
            DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Practice &&
            DFCGM.current.PRIVORAPlayerClub.matchType != PRIVORAGameMatchType.Tower
            )
            loadChatData();
    }

    /// <summary>
    /// Passes the pending chat message to the row of the club that sent it.
    /// </summary>
    void loadChatData() {
        var data = DFCGM.current.chatManager.matchRoomHorseCatchs;
        if (data != null && data.chatClubMsg != null && cache_.ContainsKey(data.chatClubMsg.clubId)) {
            cache_[data.chatClubMsg.clubId].loadChatData(data);
            // The message is cleared only when a row took it. A message from an unlisted club
            // stays in place.
            DFCGM.current.chatManager.matchRoomHorseCatchs = null;
        }
    }
    #endregion

	// 无刷新界面  根据阵型更改卡牌是否在阵容内
	public int[] localCardStartingIds = new int[11];
    /// <summary>
    /// Rebuilds the board so that the placed starters equal localCardStartingIds. isLineupLoadData
    /// is held true during the rebuild, and a load mask is shown.
    /// </summary>
    public void refreshLineupByLocalCardStartIds(){

		Debug.Log("<color=yellow> refreshLineupByLocalCardStartIds is Exe </color>");

		DFCGM.current.PRIVORAPlayerClub.isLineupLoadData = true;
        CMM.current.ui.show<PRIVORAMaskLoadDataBoard>("Prefabs/Common/");
        // 球员卡对应的位置 生成对应的ID
		for (int i = 0; i < localCardStartingIds.Length; i++){
			// Writes 11 ids into lineup_.cardStartingIds, so that array needs at least 11 slots.
			lineup_.cardStartingIds[i] = localCardStartingIds[i];
        }

		// loadData copies the ids into both snapshots again, so after this call they match the
		// rebuilt board.
		loadData(lineup_, DFCallCards_, matchType_);
		PRIVORALineupItemsBoard_.updateData(-99);

		DFCGM.current.PRIVORAPlayerClub.isLineupLoadData = false;
	}

    //切到动态壁纸回来 重新获取云端数据	
	void refreshLineupByServer(){
		Debug.Log("<color=yellow> refreshLineupByServerIEnumerator is Exe </color>");
        StartCoroutine(refreshLineupByServerIEnumerator());
	}
	
    /// <summary>
    /// Blocks overlapping refreshes. Every exit path sets it back to false.
    /// </summary>
    bool isRefreshLineupByServerIEnumerator = false;
    /// <summary>
    /// Fetches the lineup and then the cards. If either fails, it clears both flags and returns
    /// without rebuilding. When toServer is false, it only rebuilds from data already in memory.
    /// </summary>
    IEnumerator refreshLineupByServerIEnumerator() {
        if (isRefreshLineupByServerIEnumerator)
            yield break;
        isRefreshLineupByServerIEnumerator = true;
        DFCGM.current.PRIVORAPlayerClub.isLineupLoadData = true;
        CMM.current.ui.show<PRIVORAMaskLoadDataBoard>("Prefabs/Common/").showText();
        // The lineup request runs before the card request and each must succeed, so a failed
        // lineup request never triggers a card request.
        if (DFCGM.current.PRIVORAPlayerClub.toServer()) {
            var getLineupDataWrapper = new PRIVORAGetLineupDataWrapper();
            getLineupDataWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            yield return StartCoroutine(getLineupDataWrapper.sync());
            if (getLineupDataWrapper.hasServerError) {
                isRefreshLineupByServerIEnumerator = false;
                DFCGM.current.PRIVORAPlayerClub.isLineupLoadData = false;
                yield break;
            }
            getLineupDataWrapper.syncToMemory();

            var getSyncCardsWrapper = new PRIVORAGetSyncCardsWrapper();
            getSyncCardsWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
            yield return StartCoroutine(getSyncCardsWrapper.sync());
            if (getSyncCardsWrapper.hasServerError) {
                isRefreshLineupByServerIEnumerator = false;
                DFCGM.current.PRIVORAPlayerClub.isLineupLoadData = false;
                yield break;
            }
            getSyncCardsWrapper.syncToMemory();
            // The board switches to the club's synced card array. lineup_ keeps the reference the
            // board already had.
            DFCallCards_ = DFCGM.current.PRIVORAPlayerClub.cards;

            getLineupDataWrapper = null;
            getSyncCardsWrapper = null;
        }
        loadData(lineup_, DFCallCards_, matchType_);
        PRIVORALineupItemsBoard_.updateData(-99);
        
		isRefreshLineupByServerIEnumerator = false;
		DFCGM.current.PRIVORAPlayerClub.isLineupLoadData = false;
    }
    
	/// <summary>
	/// Refreshes the client copy from the lineup, up to the length of cardStartingIds.
	/// </summary>
	public void saveLocalCardStartIds(){
		for (int i = 0; i < lineup_.cardStartingIds.Length; i++) {
			localCardStartingIds[i] = lineup_.cardStartingIds[i];
		}
	}

	// Forgets the cached starting ids, so that the rebuild after a sale takes the lineup fetched again.
	public void ClearLineUpIds(){
		for (int i = 0; i < localCardStartingIds.Length; i++) {
			localCardStartingIds[i] = 0;
		}
	}
	
	// 球员卡池 已经上阵切换时 让对应的缓存id相互交换
	public  void swapOnLineupCard(int cardId1, int cardId2) {

		// Every slot holding cardId2 receives cardId1. cardId1's own slot is left as it was, so if
		// it was already a starter it now appears twice. For example, 3,7,9 with (9,7) gives
		// 3,9,9.
		for (int i = 0; i < localCardStartingIds.Length; i++) {
			if(localCardStartingIds[i] == cardId2){
				localCardStartingIds[i] = cardId1;
			}
		}
	}

	// 替补席 更换正式阵容 交换缓存阵容ID
	public  void swapCard(int cardId1, int cardId2) {

		// Swaps the slots of two ids only when both are found. If an id repeats, its last slot is
		// used.
		var index1 = -1;
		var index2 = -1;

		for (int i = 0; i < localCardStartingIds.Length; i++) {
			if(localCardStartingIds[i] == cardId1){
				index1 = i;
			}
			if(localCardStartingIds[i] == cardId2){
				index2 = i;
			}
		}

		if(index1 >= 0 && index2 >= 0 ){
			localCardStartingIds[index1] = cardId2;
			localCardStartingIds[index2] = cardId1;
		}
	}
	/// <summary>
	/// 一上二下 球员行为
	/// cardId1 意欲上阵球员列表
	/// cardId2上阵球员列表
	/// </summary>
	public bool checkCardStateFor1up2down(int[] cardId1, int[] cardId2) {
		// Scans the local starters. The result is false only when none of cardId1 is a starter and
		// at least one of cardId2 is. For example, with starters 4 and 5, (1),(5) gives false,
		// (4),(5) gives true, and (1),(8) gives true.
		bool isOK = false;
		bool isFrontCard = false;
		bool isBackCard = false;

		for (int i = 0; i < localCardStartingIds.Length; i++) {
			int cardId = localCardStartingIds[i];
			if(!isFrontCard)
			{
				for (int j = 0; j < cardId1.Length; j++)
				{
					if (cardId1[j] == cardId)
					{
						isFrontCard = true;
						break;
					}
				}
			}
			if (!isBackCard)
			{
				for (int j = 0; j < cardId2.Length; j++)
				{
					if (cardId2[j] == cardId)
					{
						isBackCard = true;
						break;
					}
				}
			}

			if (isFrontCard)
				break;
		}

		// The scan stops at the first incoming starter, so isBackCard may be left unset, which
		// does not matter because isFrontCard alone gives true.
		if (isFrontCard || !isBackCard)
		{
			isOK = true;
		}
		return isOK;
	}

	// 联动效果（交换卡池位置）
	public bool checkCardStateForSwap(int cardId1, int cardId2) {
		// True only when both ids are local starters. Passing the same id twice needs only one
		// occurrence.
		bool isOK = false;

		bool isFindCard1 = false;
		bool isFindCard2 = false;

		for (int i = 0; i < localCardStartingIds.Length; i++) {
			int cardId = localCardStartingIds[i];
			if(cardId1 == cardId){
				isFindCard1 = true;
			}
			if(cardId2 == cardId){
				isFindCard2 = true;
			}
			if(isFindCard1 & isFindCard2){
				isOK = true;
				break;
			}
		}

		return isOK;
	}
	// 点击励志  解决后端发查询  推送数据  阵容没有对应的球员问题
	public bool checkLineupHasLocalCardStartingIds(){

		// Returns true when the placed starters differ from localCardStartingIds. The calls in
		// changeCards, OnTabClick and IESaveLineupToServer use a true result to rebuild from or
		// resend the local ids.
		var isError = false;

		var tmpArr = generateCardStartingIds();

		// Arrays of different length are not compared and count as no mismatch. For example, 10
		// placed items against 11 local ids return false.
		if(tmpArr.Length == localCardStartingIds.Length){
			for (int i = 0; i < localCardStartingIds.Length; i++){
            	if(tmpArr[i] != localCardStartingIds[i]){
            		isError = true;
            		break;
            	}
            }
		}

		// Logs the local ids as a comma list to help trace the mismatch.
		if(isError){
			var cardIdsArr = "";
			for (int i = 0; i < localCardStartingIds.Length; i++){
            		cardIdsArr += localCardStartingIds[i].ToString()+",";
            }
			Debug.Log("<color=red> checkLineupHasLocalCardStartingIds localCardStartingIds:"+cardIdsArr+"</color>");
		}

		return isError;
	}

	/// <summary>
	/// Set back to true after saves and syncs finish, and set to true by reload on its first or
	/// non-button calls. Readers check it through GetServerBackState.
	/// </summary>
	bool serverBack = true;

    public void SetServerBackState(bool value)
    {
        serverBack = value;
    }

    public bool GetServerBackState
    {
		get
		{
            return serverBack;
		}
    }

    //防止误修改 数据保存到服务器的方法
    public void SaveToServer()
    {
        //保存阵容
        lineup_.cardStartingIds = generateCardStartingIds();

		// Without server mode nothing is sent. The loading state and server-back flag are reset
		// directly, and isExeIEchangeAllArmor is cleared only if a save was pending.
		if (DFCGM.current.PRIVORAPlayerClub.toServer()){
			StartCoroutine(IESaveLineupToServer());
		}else{
			// Cleared only when the club is waiting on a save.
			if (DFCGM.current.PRIVORAPlayerClub.isWaitingLinupDataSaveToServer)
			{
				DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
			}

			privoRaLineupBoardTop_.SetLoadingState(true);
			SetServerBackState(true);
		}
    }

    // 保存阵型
    IEnumerator IESaveLineupToServer(){

		// Sends the starters to the server. When the placed items differ from the local ids, the
		// local ids are sent instead and the board is rebuilt from them after success.
		var isError = false;
		
		var arr = generateCardStartingIds();

		// The placed items are seen as stale in this case, and the local copy wins.
		if(checkLineupHasLocalCardStartingIds()){
			isError = true;
			arr = localCardStartingIds;
			Debug.Log("<color=red> IESaveLineupToServer isError:"+ isError + "</color>");
		}

		var saveLineupDataWrapper = new PRIVORASaveLineupDataWrapper();

		saveLineupDataWrapper.isTeamMateLineup = DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup ? 1 : 0;
        saveLineupDataWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        saveLineupDataWrapper.cardStartingIds = arr;
		// The total ability from the tactic area is sent with the ids.
		saveLineupDataWrapper.tatolAbility = tacticAndFormationArea.getAbilityValue();

		// lineup_ takes the sent ids before the request, and keeps them even if the request fails.
		lineup_.cardStartingIds = arr; 

		yield return StartCoroutine(saveLineupDataWrapper.sync());

        // Every exit resets the top bar's loading state and the server-back flag, including this
        // error path, which skips syncToMemory.
        if (saveLineupDataWrapper.hasServerError)
        {
			if (DFCGM.current.PRIVORAPlayerClub.isWaitingLinupDataSaveToServer)
			{
				DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
			}

			privoRaLineupBoardTop_.SetLoadingState(true);
			SetServerBackState(true);
			yield break;
        }
        // The rebuild happens after syncToMemory, so that refreshLineupByLocalCardStartIds sees
        // the stored result.
        saveLineupDataWrapper.syncToMemory();

		if(isError){
			refreshLineupByLocalCardStartIds();
		}
		
		if (DFCGM.current.PRIVORAPlayerClub.isWaitingLinupDataSaveToServer)
		{
			DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
		}

		// Waits one frame before re-enabling the top bar.
		yield return new WaitForEndOfFrame();

		privoRaLineupBoardTop_.SetLoadingState(true);
		SetServerBackState(true);
		yield break;
    }

	/// <summary>
	/// Reloads the formation buffs and picks the buff of the current formation. On a server error
	/// it exits before touching formationBuff.
	/// </summary>
	IEnumerator IEGetFormationBuffsWrapper() {
		var getFormationBuffsWrapper = new PRIVORAGetFormationBuffsWrapper();
		getFormationBuffsWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(getFormationBuffsWrapper.sync());

		if (getFormationBuffsWrapper.hasServerError)
        {
			yield break;
        }

        getFormationBuffsWrapper.syncToMemory();

		// FirstOrDefault leaves null when the current formation has no buff.
		DFCGM.current.PRIVORAPlayerClub.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuffs.FirstOrDefault(a => {return a.formationId == lineup_.formationId;});
		privoRaLineupBuffBoard_.loadFormationTime();
	}

	/// <summary>
	/// Shows a message that a player was locked or sold by a teammate, then resyncs the cards.
	/// </summary>
	public void GetSyncCards() {
		CMM.current.ui.showSingletonMessage(l.localize("球员已被队友锁定或出售！"), 1.5f);
		StartCoroutine(IEGetSyncCardsWrapper());
    }

	/// <summary>
	/// On success the starters' item state is restored before changeCards, which may rebuild the
	/// lineup from the local ids. Both paths reset the loading state.
	/// </summary>
	IEnumerator IEGetSyncCardsWrapper() {
		var getSyncCardsWrapper = new PRIVORAGetSyncCardsWrapper();
		getSyncCardsWrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
		yield return StartCoroutine(getSyncCardsWrapper.sync());

		if (getSyncCardsWrapper.hasServerError)
        {
			privoRaLineupBoardTop_.SetLoadingState(true);
			SetServerBackState(true);
			yield break;
        }
        getSyncCardsWrapper.syncToMemory();
		
        //更新阵型动态壁纸缓存
        lineupArea.resumeCardItemState();
        // Uses the club's freshly synced card array.
        changeCards(DFCGM.current.PRIVORAPlayerClub.cards);

		privoRaLineupBoardTop_.SetLoadingState(true);
		SetServerBackState(true);
	}

    /// <summary>
    /// When non-empty, reload shows only bench cards with these ids. Any tab click clears it.
    /// </summary>
    private int[] fetterCardIds_;
	public void UpdateFetter(PRIVORARandomAttrs privoRaRandomAttrs) {
        lineupFetterBoard_.UpdateFetter(this, privoRaRandomAttrs);
	}

	/// <summary>
	/// Refreshes fetter marks on the starters and on the bench cells the scroll view has
	/// instantiated. Cells created later pick up fetters when they load.
	/// </summary>
	public void UpdateFetterCards() {
		foreach (var item in lineupArea.GetComponentsInChildren<PRIVORACardItem>()) {
			item.UpdateCardFetter();
		}
		foreach (var item in warpContent.content.transform.GetComponentsInChildren<PRIVORACardItem>()) {
			item.UpdateCardFetter();
		}
	}

    /// <summary>
    /// Uses reload(false), so no tactic position update is triggered.
    /// </summary>
    public void reloadFetterCard(int[] cardIds) {
        fetterCardIds_ = cardIds;
        reload(false);
    }

	/// <summary>
	/// The card item whose drag back is showing. Tips skip it, and RemoveCardItem hides it and
	/// clears the field.
	/// </summary>
	private PRIVORACardItem privoraCardItem;
	public void SetPRIVORACardItem(PRIVORACardItem carItem) {
		privoraCardItem = carItem;
	}
	
	public void RemoveCardItem() {
		if (privoraCardItem != null) {
			privoraCardItem.hideDragCardBack();
            privoraCardItem = null;
		}
	}

    /// <summary>
    /// Reinitializes a pooled board by starting Start again as a coroutine, which adds the
    /// listeners back, and by initializing only the child panels that are active.
    /// </summary>
    public void OnInit() {
        StartCoroutine(Start());
        if (privoRaLineupBuffBoard_.gameObject.activeSelf) {
            privoRaLineupBuffBoard_.OnInit();
        }
        if (tacticAndFormationArea.gameObject.activeSelf) {
            tacticAndFormationArea.OnInit();
        }
        if (privoRaDoubleRowLineupArea.gameObject.activeSelf) {
            privoRaDoubleRowLineupArea.OnInit();
        }
        if (privoRaLineupBoardTop_.gameObject.activeSelf) {
            privoRaLineupBoardTop_.OnInit();
        }
        if (privoraLineUpHotspotTip.gameObject.activeSelf) {
            privoraLineUpHotspotTip.OnInit();
        }
    }

    /// <summary>
    /// Undoes Start for pooling. Push listeners go through OnDestroy and button listeners are
    /// removed one by one, and active child panels are released.
    /// </summary>
    public void OnRelease() {
        OnDestroy();
        backButton_.onClick.RemoveListener(OnBackTapped);
        setButton_.onClick.RemoveListener(setMatchClick);
        logButton_.onClick.RemoveListener(OnLogClick);
        updaLineup_.onClick.RemoveListener(UpdateLineup);
        DFCradarPanel.onClick.RemoveListener(OnBackTapped);
        selectToggleBtn_.onClick.RemoveListener(selectToggleClick);
        if (privoRaLineupBuffBoard_.gameObject.activeSelf) {
            privoRaLineupBuffBoard_.OnRelease();
        }
        if (tacticAndFormationArea.gameObject.activeSelf) {
            tacticAndFormationArea.OnRelease();
        }
        if (privoRaDoubleRowLineupArea.gameObject.activeSelf) {
            privoRaDoubleRowLineupArea.OnRelease();
        }
        if (privoRaLineupBoardTop_.gameObject.activeSelf) {
            privoRaLineupBoardTop_.OnRelease();
        }
        if (privoraLineUpHotspotTip.gameObject.activeSelf) {
            privoraLineUpHotspotTip.OnRelease();
        }
    }

    /// <summary>
    /// Removes the push listeners by event name, and only while the game manager is alive and has a
    /// player club.
    /// </summary>
    void OnDestroy() {
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateLineupChatInfo");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("checkSayHello");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("checkFunctionWeakGuidance");
            if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch()) {
                DFCGM.current.PRIVORAPlayerClub.removePushEventListener("updateMatchChatSellCardInfo");
                DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyDoubleRowGetRankListInfo");
            }
        }
    }

    /// <summary>
    /// On resume, it removes the instantiated children and refetches from the server so that the
    /// lineup shown matches the server again.
    /// </summary>
    public void OnApplicationPause(bool isPause) {
        //解决离开后返回对抗赛阵容界面  还存在已交换池上阵卡
        if (!isPause)
        {
            for (int i = 0; i < transform.childCount; i++) {
                var child = transform.GetChild(i).gameObject;
                // Unity appends "(Clone)" to instantiated objects. Only direct children are
                // checked, and they are destroyed immediately so that they are gone before the
                // refetch rebuilds the board.
                if (child.name.Contains("(Clone)")) {
                    DestroyImmediate(child);
                }
            }

            //调用请求解决  客户端备用阵容不一致
            //页面切换时 切馆wifi阵容消息回来客户端无反应情况
            refreshLineupByServer();
            if (DFCGM.current.PRIVORAPlayerClub != null) {
                DFCGM.current.PRIVORAPlayerClub.isExeIEchangeAllArmor = false;
            }
        }
    }
}
