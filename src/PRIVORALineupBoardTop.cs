/*
 * Runs the top strip of the lineup screen during a staged match: buy, sell and lock buttons, round
 * labels, the currency readout and a per-second countdown. When the club's toServer() is true,
 * Start registers push listeners and calls IEloadDate, which fetches match info, then rank data,
 * then loadTimeData. loadTimeData reads stage, round and end time to set the labels, open panels
 * or guides, and arm the countdown. FixedUpdate ticks the countdown; when it expires it starts the
 * novice match (guideClick) or polls for the final result through getQuilatyResult and
 * IEOverResult. isOver makes the result board appear at most once, and IEBattleClick builds both
 * teams and loads the core game scene.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// 阵容我的套路界面
/// </summary>
public class PRIVORALineupBoardTop : MonoBehaviour
{
    [SerializeField]
    protected Button buyBtn;          //购买按钮
    [SerializeField]
    protected	GameObject buyBtnFx;		//新手购买按钮效果
    [SerializeField]
    protected	Button sellBtn;			//卖出按钮
    [SerializeField]
    protected	GameObject sellBtnFx;		//新手卖出按钮效果
    [SerializeField]
    protected	Button moneyRewardRuleBtn;		//金币奖杯规则
    [SerializeField]
    protected	Button lockBtn;		//锁定按钮
    [SerializeField]
    protected	Sprite[] lockSprite;		//锁定按钮状态
    [SerializeField]
    protected	RectTransform buyRectTransform;	// 购买球员大小显示框
    [SerializeField]
    protected	Text countDownTxt;			// 刷新倒数
    [SerializeField]
    protected	GameObject countDownObj;			//倒数特效
    [SerializeField]
    protected	Text tacticsCurrencyTxt;	// 战法货币
    [SerializeField]
    protected	Text roundTxt;			// 回合状态
    [SerializeField]
    protected	Text roundTimeTxt;		// 回合场次
    [SerializeField]
    public	PRIVORALineupBoard privoRaLineupBoard;   //阵容主界面
    [SerializeField]
    protected	GameObject targetPosImg;  //最后阶段缩放动画目标锚点
    [SerializeField]
    protected	GameObject titleObj;	//最后阶段提示
    [SerializeField]
    protected	Text titleTxt;   //提示文字
    [SerializeField]
    private Image wordImage;
    [SerializeField]
    private Sprite[] words;
    [SerializeField]
    private Sprite[] wordsEn;
    [SerializeField]
    private Image timeImage;
    [SerializeField]
    private Sprite[] timeSprite;
    /// <summary>
    /// Set once a result board is shown, so the push handlers, the FixedUpdate flag check and
    /// IEOverResult do not open it twice; IEOverResult sets it back to false when the server
    /// reports the result is not ready.
    /// </summary>
    private bool isOver;//比赛是否已经结算过
    /// <summary>
    /// Copied from the lineup board in Start; the Battle type skips the chat boards, the result
    /// handling and the round-reward branch.
    /// </summary>
    private PRIVORALineupMatchType matchType;//!< The match type
    /// <summary>
    /// Last value written to tacticsCurrencyTxt; FixedUpdate compares it with the club currency
    /// every step and updates the text only on a change, so a currency of 0 leaves the text
    /// untouched until it changes.
    /// </summary>
    private int tacticsCurrency;//!< 战术货币
    private PRIVORALineupGuideSpeak PRIVORALineupGuideSpeak_;// 阵容引导说话
    /// <summary>
    /// isBuy and isSell record which panel is open so a repeated click does nothing; opening one
    /// clears the other, and setBtnActive clears both.
    /// </summary>
    private bool isBuy;//!< 是否可以买球员
    private bool isSell;//!< 是否可以卖球员
    /// <summary>
    /// While true FixedUpdate counts timecount_ down; loadTimeData and setStartTime set it and the
    /// countdown clears it when it drops below zero.
    /// </summary>
    private bool startime = false;	//开始倒数计时
    /// <summary>
    /// One accumulator shared by the one-second countdown tick and the two-second wait after it,
    /// and each of them resets it to 0.
    /// </summary>
    private float times;		//计时器
    /// <summary>
    /// Seconds left in the round, taken from roundEndTime minus serverCurrentTime, or a fixed 5 on
    /// the novice path.
    /// </summary>
    private int timecount_; //倒数计时器
    private PRIVORAGuideCommunitySpeak privoRaGuideCommunitySpeak;
    /// <summary>
    /// False until the first IELoadRankData finishes, so only later rank loads also refresh the
    /// items board.
    /// </summary>
    private bool updateData = false;
    private PRIVORARestCardBorad restCardBorad;
    private PRIVORALineupNoticeBoard lineupNoticeBoard;
    /// <summary>
    /// Lock state as 0 or 1, used directly as an index into lockSprite.
    /// </summary>
    private int isLock_ = 0;
    /// <summary>
    /// Number of result requests FixedUpdate has sent; once it reaches TotalCountDownTime, the next
    /// armed step reports failure and closes the board.
    /// </summary>
    private int CountDownTime;	//结算倒数时间间隔
    /// <summary>
    /// Armed when the countdown ends or a result request fails or is not ready; FixedUpdate then
    /// waits two seconds, acts once and disarms it.
    /// </summary>
    private bool count = false;
    /// <summary>
    /// True means the step after the countdown should fetch match info again;
    /// onDataMatchInfoChanged clears it because the push has already brought fresh data.
    /// </summary>
    private bool isServer = true;
    /// <summary>
    /// ToBattleScene waits for a frame end at a time while this is false.
    /// </summary>
    private bool canLoading = true;
    private int TotalCountDownTime = 5;	//结算倒数总时间
    /// <summary>
    /// Lets the club's auto-result flag trigger getQuilatyResult only once for this component.
    /// </summary>
    private bool isExeQuilatyResult;
    private bool isManualgetQuilatyResult; //是否是手动获取过结算
    /// <summary>
    /// Starts true; a resume from background clears it, so the next loadTimeData skips the round
    /// messages and auto-opened panels, and loadTimeData sets it back to true at its end.
    /// </summary>
    private bool isPause_ = true;
    private PRIVORANoviceData privoRaNoviceData_;
    // Use this for initialization
    void Awake()
    {
        // Listeners are added in Awake, which runs once per object, so calling Start again through
        // OnInit does not add them a second time.
        buyBtn.onClick.AddListener(buyClick);
        sellBtn.onClick.AddListener(sellClick);
        lockBtn.onClick.AddListener(lockClick);
		moneyRewardRuleBtn.onClick.AddListener (moneyRuleClick);
    }

    void Start()
    {
        // Clears isBuy and isSell, so the first click on either button always opens its panel.
        setBtnActive();
        // matchType must be read before the branches below, because the chat board and the guide
        // check depend on it.
        matchType = privoRaLineupBoard.getLineupMatchType();
        // Non-qualify clubs take the novice path: a fixed local countdown and guide steps instead
        // of server times.
        if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
        {
            loadNoviceTimeData();
            privoRaLineupBoard.loadRankData();
        }
        // Listeners are registered by event name; OnDestroy and OnRelease remove the same four
        // names.
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            DFCGM.current.PRIVORAPlayerClub.addPushEventListener(
                "notifyClubQualifyChangeStage",
                onDataMatchInfoChanged);
            DFCGM.current.PRIVORAPlayerClub.addPushEventListener(
                "notifyClientQualifyEnd",
                notifyClientQualifyEndChanged);

            DFCGM.current.PRIVORAPlayerClub.addPushEventListener(
            "notifyClubQualifyOverMatch",
            notifyClientOverMatchChanged);

            DFCGM.current.PRIVORAPlayerClub.addPushEventListener(
            "reStoreGame",
            reStoreGameData);
            // The chat board goes under this transform for every type except Battle; double-row
            // matches get their own chat board.
            if (matchType != PRIVORALineupMatchType.Battle)
            {
                if (DFCGM.current.PRIVORAPlayerClub.IsDoubleRowMatch())
                {
                    CMM.current.ui.
                        show<PRIVORADoubleRowChatMatchBoard>("Prefabs/UI/Chat/",
                                                        transform);
                }
                else
                {
                    CMM.current.ui.
                        show<PRIVORAChatMatchBoard>("Prefabs/UI/Chat/",
                        transform);
                }
            }
            // IEloadDate ends in loadTimeData, which sets the labels and arms the countdown.
            StartCoroutine(IEloadDate());
        }
        //预选赛推荐球员打开提示
        if (DFCGM.current.PRIVORAPlayerClub.isQualify() &&
            !DFCGM.current.PRIVORAPlayerClub.passGuide(10204) &&
            matchType == PRIVORALineupMatchType.Qualifying)
        {
            // Shown only in a qualify Qualifying match before guide 10204 is passed; it is kept in
            // a field so loadTimeData can call HandPosClick on it once the big stage leaves ready.
            privoRaGuideCommunitySpeak = CMM.current.ui.
                show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/");
            privoRaGuideCommunitySpeak.
                    loadData(new int[] {10204,
                        10205});
        }
    }

    /// <summary>
    /// Runs Start again, which re-registers push listeners and reloads data; OnRelease removes
    /// those listeners.
    /// </summary>
    public void OnInit()
    {
        this.Start();
    }

    /// <summary>
    /// Removes the push listeners through OnDestroy's code without destroying the object.
    /// </summary>
    public void OnRelease()
    {
        this.OnDestroy();
    }

    public void lockClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IElockClick());
    }

    /// <summary>
    /// The flag is flipped before the request so the request carries the new value; the button
    /// sprite, the buy panel and the message change only after a reply without a server error.
    /// </summary>
    IEnumerator IElockClick()
    {
        isLock_ = isLock_ == 1 ? 0 : 1;
        var wrapper = new DFCsetRefreshCardLockStatus();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        wrapper.isLockRefreshCard = isLock_;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // An open buy panel shows the same lock state as the button.
        PRIVORABuyCardItemBoard itemBoard = buyRectTransform.
                                                GetComponentInChildren<PRIVORABuyCardItemBoard>();
        if (itemBoard != null)
        {
            itemBoard.setLockImage(isLock_);
        }
        lockBtn.image.sprite = lockSprite[isLock_];
        setLockImage(isLock_);
        if (isLock_ == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("商店下回合不再刷新球员"), 1.5f);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("商店下回合将刷新球员"), 1.5f);
        }
    }

    /// <summary>
    /// Also called by loadTimeData with the server's isLockRefreshCard, so that value must be 0 or
    /// 1 to index lockSprite.
    /// </summary>
    public void setLockImage(int isLock)
    {
        isLock_ = isLock;
        this.lockBtn.image.sprite = lockSprite[isLock];
    }
	public void moneyRuleClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.show<PRIVORAMoneyRewardRuleBoard> ("Prefabs/UI/Lineup/", transform);
	}
    //预选赛结束
    void notifyClientQualifyEndChanged()
    {
        // Same handling as notifyClientOverMatchChanged: show the result log once, then close the
        // lineup board; Battle matches ignore it.
        if (isOver || matchType == PRIVORALineupMatchType.Battle)
        {
            return;
        }
        isOver = true;

        CMM.current.ui.
            show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadResultData();

        privoRaLineupBoard.transform.PRIVORAClose(true);
    }

    void notifyClientOverMatchChanged()
    {
        if (isOver || matchType == PRIVORALineupMatchType.Battle)
        {
            return;
        }
        isOver = true;

        CMM.current.ui.
            show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadResultData();

        privoRaLineupBoard.transform.PRIVORAClose(true);
    }

    void onDataMatchInfoChanged()
    {
        // The push carries fresh data, so the step after the countdown does not need to fetch
        // match info again.
        isServer = false;
        // Rank data is fetched in the background while loadTimeData works from the state already
        // in memory.
        StartCoroutine(IELoadRankData());
        loadTimeData();
        privoRaLineupBoard.lineupArea.resumeCardItemState();
        // Card item states are reset before the new club cards are applied to the board.
        privoRaLineupBoard.changeCards(DFCGM.current.PRIVORAPlayerClub.cards);

        // The reward group is cleared after it is shown, so a later push does not show it again.
        if (DFCGM.current.PRIVORAPlayerClub.autoRewardItemGroup != null)
        {
            DFCGM.current.PRIVORAPlayerClub.showItemGroupMessage(DFCGM.current.PRIVORAPlayerClub.autoRewardItemGroup);
            DFCGM.current.PRIVORAPlayerClub.autoRewardItemGroup = null;
        }
    }

    /// <summary>
    /// Fetches the rank list, stores it, and redraws the rank area; on a server error nothing
    /// changes and updateData keeps its value.
    /// </summary>
    IEnumerator IELoadRankData()
    {
        var wrapper = new PRIVORAGetRankListInfoWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        privoRaLineupBoard.loadRankData();
        if (updateData)
        {
            // The first load after Start skips this refresh (updateData is still false); every
            // later load updates the items board.
            privoRaLineupBoard.PRIVORALineupItemsBoard_.updateData(-99, false);
        }
        updateData = true;
    }

    /// <summary>
    /// Fetches match info. On success Battle matches redraw rank data from memory while others
    /// fetch it first, and loadTimeData then runs either way; a server error stops everything,
    /// including loadTimeData.
    /// </summary>
    IEnumerator IEloadDate()
    {
        var wrapper = new PRIVORAGetQualifyingInfoWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (matchType == PRIVORALineupMatchType.Battle)
        {
            privoRaLineupBoard.loadRankData();
        }
        else
        {
            StartCoroutine(IELoadRankData());
        }
        loadTimeData();
    }

    /// <summary>
    /// Opens the buy panel only in round 1 of the ready big and small stage, when no panel is open
    /// and isPause_ is still true.
    /// </summary>
    public void FirstOpenBuyBoard()
    {
        if ((DFCGM.current.PRIVORAPlayerClub.smallStage == StageSmallType.SMALL_READY &&
            isPause_ &&
            DFCGM.current.PRIVORAPlayerClub.bigStage == StageBigType.BIG_READY &&
            buyRectTransform.childCount <= 0 &&
            DFCGM.current.PRIVORAPlayerClub.round == 1)
            )
        {
            buyClick();
        }
    }
    /// <summary>
    /// With softGuideLevel set it tries the buy panel at once; otherwise it opens the rest-card
    /// board once, kept in restCardBorad so it is not opened twice.
    /// </summary>
    public void FirstOpenRestBoard()
    {
        //根据玩家是开启软引导或者NPC关来判断是否要打开剩余卡槽
        if (DFCGM.current.PRIVORAPlayerClub.softGuideLevel)
        {
            FirstOpenBuyBoard();
            return;
        }
        if (restCardBorad == null)
        {
            restCardBorad = CMM.current.ui.
                                show<PRIVORARestCardBorad>("Prefabs/UI/Lineup/");
            restCardBorad.SetLineupBoardTop(this);
        }
    }

    /// <summary>
    /// Rebuilds the whole strip from the club's current stage, round and times, and also arms the
    /// countdown; every server refresh path ends here.
    /// </summary>
    void loadTimeData()
    {
        //显示是不是自己的刷新
        setLockImage(DFCGM.current.PRIVORAPlayerClub.isLockRefreshCard);
        //设置结算总时间倒数
        DateTime roundEndTime = DFCGM.current.PRIVORAPlayerClub.roundEndTime;
        DateTime serverCurrentTime = DFCGM.current.PRIVORAPlayerClub.serverCurrentTime;
        startime = true;
        times = 0.0f;
        count = false;
        // timecount_ changes only when the end time is still ahead; for example an end 30 seconds
        // after the server time gives 30, and a past end keeps the previous value.
        if (roundEndTime > serverCurrentTime)
        {
            timecount_ = (int)(roundEndTime - serverCurrentTime).TotalSeconds;
        }
        // Big stage values from 3 up skip all labels and request the result straight away.
        if ((int)DFCGM.current.PRIVORAPlayerClub.bigStage >= 3)
        {
            getQuilatyResult();
            return;
        }
        // A challenge flag of 1 starts the match at once instead of showing the lineup state.
        if (DFCGM.current.PRIVORAPlayerClub.isChallengeMatch == 1)
        {
            StartCoroutine(IEBattleClick());
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.bigStage == StageBigType.BIG_READY)
        {
            // In the ready big stage the round counter is hidden and only the stage name is shown.
            roundTxt.text = DFCI.DFClocalize("准备阶段");
            roundTimeTxt.gameObject.SetActive(false);
        }
        else
        {
            if (privoRaGuideCommunitySpeak != null)
            {
                privoRaGuideCommunitySpeak.HandPosClick();
            }
            roundTimeTxt.gameObject.SetActive(true);
            // With round 3 and totalRound 8 the counter reads 3 / 8, with the first number in red.
            var str = string.Format(DFCI.DFClocalize("<color=red><size=18>{0}<color=#E3E3E3> / </color>{1}</size></color>"),
                                    DFCGM.current.PRIVORAPlayerClub.round,
                                    DFCGM.current.PRIVORAPlayerClub.totalRound);

            roundTimeTxt.text = str;
            if (DFCGM.current.PRIVORAPlayerClub.smallStage == StageSmallType.SMALL_READY)
            {
                roundTxt.text = DFCI.DFClocalize("回合           (准备)");
                timeImage.sprite = timeSprite [0];
            }
            else
            {
                roundTxt.text = DFCI.DFClocalize("回合           (比赛)");
                timeImage.sprite = timeSprite [1];
            }
        }
        //显示回合信息
        if (DFCGM.current.PRIVORAPlayerClub.smallStage == StageSmallType.SMALL_READY &&
            isPause_)
        {
            //假如是第一轮，显示“准备阶段”+ 打开球员卡
            if (DFCGM.current.PRIVORAPlayerClub.bigStage == StageBigType.BIG_READY)
            {
                // First entry into the ready stage: the notice board opens unless saved data says
                // it was closed, and in that case the flow moves on to the rest board.
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("准备阶段"), 1.5f);
                // The disk record key joins channel, area, account and the type name, so each
                // account on each area keeps its own notice setting.
                PRIVORALineUpOtherData ser = PRIVORADiskDataFactory.
                                                createFromDisk<PRIVORALineUpOtherData>(
                    CMM.current.gameConfig.channelId + "_" +
                    CMM.current.user.areaId + "_" +
                    CMM.current.user.accountId + "_" +
                    typeof(PRIVORALineUpOtherData).ToString());
                if (ser == null)
                {
                    // No notice board in debug state, and only one is opened, held in
                    // lineupNoticeBoard.
                    if (lineupNoticeBoard == null && !CMM.current.getDebugState())
                    {
                        lineupNoticeBoard = CMM.current.ui.
                            show<PRIVORALineupNoticeBoard>("Prefabs/UI/Lineup/");
                        lineupNoticeBoard.SetLineupBoardTop(this);
                    }
                }
                else if (ser.noticeClose == 0)
                {
                    if (lineupNoticeBoard == null && !CMM.current.getDebugState())
                    {
                        lineupNoticeBoard = CMM.current.ui.
                            show<PRIVORALineupNoticeBoard>("Prefabs/UI/Lineup/");
                        lineupNoticeBoard.SetLineupBoardTop(this);
                    }
                }
                else
                {
                    FirstOpenRestBoard();
                }
            }
            else
            {
                // In round 1 of the next big stage, boards left over from the ready stage are
                // closed.
                if (lineupNoticeBoard != null &&
                    DFCGM.current.PRIVORAPlayerClub.round == 1)
                {
                    lineupNoticeBoard.transform.PRIVORAClose(true);
                }
                if (restCardBorad != null &&
                    DFCGM.current.PRIVORAPlayerClub.round == 1)
                {
                    restCardBorad.transform.PRIVORAClose(true);
                }
                string _str = string.Format(DFCI.DFClocalize("第{0}回合准备阶段"),
                                            DFCGM.current.PRIVORAPlayerClub.round);
                CMM.current.ui.showSingletonMessage(_str, 1.5f);
                // The buy panel opens by itself only in round 1; in later rounds an already open
                // buy panel re-rolls its cards instead.
                if (buyRectTransform.childCount <= 0 &&
                    DFCGM.current.PRIVORAPlayerClub.round == 1)
                {
                    buyClick();
                }
                if (buyRectTransform.childCount > 0)
                {
                    var buyItemBord = buyRectTransform.
                                        GetComponentInChildren<PRIVORABuyCardItemBoard>();
                    if (buyItemBord != null)
                    {
                        buyItemBord.loadRandomCardData();
                    }
                }
            }
        }
        else if (matchType != PRIVORALineupMatchType.Battle && buyRectTransform.childCount <= 0 &&
            DFCGM.current.PRIVORAPlayerClub.round != DFCGM.current.PRIVORAPlayerClub.totalRound && isPause_)
        {
            // Match small stage, not the last round, nothing open: a pending round reward is
            // offered once (the flag is cleared first); otherwise the buy panel opens.
            if (DFCGM.current.PRIVORAPlayerClub.haveRoundReward > 0)
            {
                DFCGM.current.PRIVORAPlayerClub.haveRoundReward = 0;
                CMM.current.ui.
                    showPRIVORAScale<PRIVORAChooseRewardBoard>("Prefabs/UI/Lineup/",
                        buyRectTransform).loadData(this);
            }
            else
            {
                buyClick();
            }
        }

        //最后回合引导显示
        if (isResult())
        {
            // During the final match round a guide speech shows the seconds left, and FixedUpdate
            // passes it the new count each second.
            PRIVORALineupGuideSpeak_ = CMM.current.ui.
                show<PRIVORALineupGuideSpeak>("Prefabs/UI/Lineup/", privoRaLineupBoard.transform);
            PRIVORALineupGuideSpeak_.loadData(timecount_);
        }

        setTitleText();
        // Restored at the end so only the first loadTimeData after a resume skips the auto-open
        // steps.
        isPause_ = true;
    }

    public void SetLoadingState(bool value)
    {
        canLoading = value;
    }

    /// <summary>
    /// Waits until SetLoadingState(true) before starting the match coroutine.
    /// </summary>
    IEnumerator ToBattleScene()
    {
        while (!canLoading)
        {
            yield return new WaitForEndOfFrame();
        }
        StartCoroutine(IEBattleClick());
    }
    //最后阶段title文字
    void setTitleText()
    {
        // Picks the English sprite set when the app language is English and the default set
        // otherwise.
        Sprite[] sp1 = new Sprite[words.Length];
        if (CMM.current.useSystemLanguage == SystemLanguage.English)
            sp1 = wordsEn;
        else
            sp1 = words;

        bool isImage = false;
        if (DFCGM.current.PRIVORAPlayerClub.smallStage == StageSmallType.SMALL_READY)
        {
            // Only in the ready small stage; with totalRound 8, round 6 shows 3 and round 7 shows
            // 2 next to sprite 1, and round 8 shows sprite 2 with no number.
            if (DFCGM.current.PRIVORAPlayerClub.round == (DFCGM.current.PRIVORAPlayerClub.totalRound - 1) ||
                DFCGM.current.PRIVORAPlayerClub.round == (DFCGM.current.PRIVORAPlayerClub.totalRound - 2))
            {
                isImage = true;
                titleTxt.gameObject.SetActive(true);
                titleTxt.text = string.Format("{0}",
                                              (DFCGM.current.PRIVORAPlayerClub.totalRound -
                                              DFCGM.current.PRIVORAPlayerClub.round + 1));
                wordImage.sprite = sp1 [1];
            }
            else if (DFCGM.current.PRIVORAPlayerClub.round == DFCGM.current.PRIVORAPlayerClub.totalRound)
            {
                isImage = true;
                titleTxt.gameObject.SetActive(false);
                wordImage.sprite = sp1 [2];
            }
        }

        titleObj.gameObject.SetActive(isImage);
        if (isImage)
        {
            CMM.current.playSoundEffect("Audio/Qualify/warn");
            Vector3 old = titleObj.transform.localPosition;
            // Warning sound, then scale, pause and move to targetPosImg; the last step sets scale
            // to zero and restores the starting position so the title can play again next round.
            TransformExtend.runAction(titleObj.transform, new CCSequence(new CCFiniteTimeAction[] {
                new CCScaleTo(1f, 0.5f),
                new CCDelayTime(1f),
                new CCMoveTo(targetPosImg.transform.localPosition, 0.8f),
                new CCCallFunc(() =>
                {
                    titleObj.transform.localScale = Vector3.zero;
                    titleObj.transform.localPosition = old;
                })
            }));
        }
    }

    /// <summary>
    /// 比赛阶段
    /// </summary>
    /// <returns><c>true</c>, if result was ised, <c>false</c> otherwise.</returns>
    bool isResult()
    {

        // True in the match small stage of the last round, for every type except Battle; it blocks
        // buying and selling and lets FixedUpdate request the result.
        return DFCGM.current.PRIVORAPlayerClub.smallStage == StageSmallType.SMALL_MATCH &&
            DFCGM.current.PRIVORAPlayerClub.round >= DFCGM.current.PRIVORAPlayerClub.totalRound &&
            matchType != PRIVORALineupMatchType.Battle;
    }

    //死亡提前结算
    bool isDieOut()
    {
        // The club's dieOut flag allows the result to be requested before the last round, once per
        // screen, for non-Battle matches.
        return DFCGM.current.PRIVORAPlayerClub.dieOut == 1 &&
               !isOver &&
               matchType != PRIVORALineupMatchType.Battle;
    }

    /// <summary>
    /// 买8张卡
    /// </summary>
    void buyClick()
    {
        // While the result is being settled, only a wait message is shown.
        if (isResult())
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("结算中请稍后......"), 1.5f);
            return;
        }
        if (isBuy)
        {
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // Emptying the holder removes the sell or reward panel before the buy panel is added.
        buyRectTransform.PRIVORARemoveAllChildren();
        CMM.current.ui.
            showPRIVORAScale<PRIVORABuyCardItemBoard>("Prefabs/UI/Lineup/",
            buyRectTransform).loadData(this);
        isBuy = true;
        isSell = false;
        buyBtnFx.SetActive(false);
    }

    /// <summary>
    /// Mirror of buyClick for the sell panel, which receives the club's current cards.
    /// </summary>
    void sellClick()
    {
        if (isResult())
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("结算中请稍后......"), 1.5f);
            return;
        }
        if (isSell)
        {
            return;
        }
        // When locally kept starting ids exist, the lineup is rebuilt from them before the sell
        // panel opens.
        if (privoRaLineupBoard.checkLineupHasLocalCardStartingIds())
        {
            privoRaLineupBoard.refreshLineupByLocalCardStartIds();
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        buyRectTransform.PRIVORARemoveAllChildren();
        CMM.current.ui.showPRIVORAScale<PRIVORASellCardItemBoard>("Prefabs/UI/Lineup/",
                                                          buyRectTransform).loadData(this,
                                                          DFCGM.current.PRIVORAPlayerClub.cards);
        isSell = true;
        isBuy = false;
        sellBtnFx.SetActive(false);
    }

    //设置按钮是否能点击
    public void setBtnActive(bool ShowFx = false)
    {
        isBuy = false;
        isSell = false;
        if (ShowFx)
        {
            //根据战术货币设置购买效果
			buyBtnFx.SetActive(DFCGM.current.PRIVORAPlayerClub.myMatchCurrency >= 10000  //ModifyDiamond=10000金币升钻石
                               && DFCGM.current.showFunctionWeakGuidance
                               && DFCGM.current.PRIVORAPlayerClub.isQualify()
                                   && !(
                                privoRaLineupBoard.getAllPrepCardsNumber() >=
                               DFCGM.current.PRIVORAPlayerClub.maxBenchCardCount));
        }
        // The sell hint is hidden when HaveUpdateCard is true; otherwise it shows when the bench
        // is full in a qualify club with weak guidance on.
        if (privoRaLineupBoard.HaveUpdateCard())
        {
            sellBtnFx.SetActive(false);
        }
        else
        {
            sellBtnFx.SetActive(DFCGM.current.showFunctionWeakGuidance &&
                                 DFCGM.current.PRIVORAPlayerClub.isQualify()
                                     && (
                            privoRaLineupBoard.getAllPrepCardsNumber() >=
            DFCGM.current.PRIVORAPlayerClub.maxBenchCardCount));
        }
    }

    //设置购买按钮坐标用于购买js特效
    public Vector3 getBuyButtonPos()
    {
        return buyBtn.transform.localPosition;
    }

    //设置出售按钮坐标用于购买js特效
    public Vector3 getSellButtonPos()
    {
        return sellBtn.transform.localPosition;
    }

    /// <summary>
    /// Restarts counting from the current timecount_ and times without reloading them; guide 506's
    /// click handler uses it to start the novice countdown.
    /// </summary>
    public void setStartTime()
    {
        startime = true;
    }

    /// <summary>
    /// Runs the countdown, the step after it, the currency readout and the result-flag checks in
    /// that order on every fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if (startime)
        {
            // Unscaled time keeps the countdown running when Time.timeScale is changed; with a
            // 0.02 s step about 51 steps pass before one second is counted.
            times += Time.fixedUnscaledDeltaTime;
            if (times > 1.0f)
            {
                timecount_--;
                // Novice path: a tick sound every second and the effect only for 1 to 3 seconds
                // left.
                if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
                {
                    CMM.current.playSoundEffect("Audio/Qualify/timer");
                    if (timecount_ < 4 && timecount_ > 0)
                    {
                        if (!countDownObj.activeSelf)
                        {
                            countDownObj.SetActive(true);
                        }
                    }
                    else
                    {
                        countDownObj.SetActive(false);
                    }
                }
                // At expiry the count is clamped to 0 and stopped; novice clubs go straight into
                // guideClick, and all clubs arm the two-second step with a refetch.
                if (timecount_ < 0)//结算
                {
                    //刷新
                    timecount_ = 0;
                    times = 0.0f;
                    startime = false;
                    countDownTxt.text = PRIVORAMath.TimeSecondToMMSS(timecount_);
                    if (!DFCGM.current.PRIVORAPlayerClub.isQualify())
                    {
                        StartCoroutine(guideClick());
                    }
                    count = true;
                    isServer = true;
                }
                // In the ready step of the match stage the last five seconds turn yellow with a
                // tick sound, and the effect shows for 1 to 3.
                if (timecount_ < 6 &&
                    DFCGM.current.PRIVORAPlayerClub.bigStage ==
                    StageBigType.BIG_MATCH &&
                    DFCGM.current.PRIVORAPlayerClub.smallStage == StageSmallType.SMALL_READY
                    )
                {
                    countDownTxt.color = Color.yellow;
                    CMM.current.playSoundEffect("Audio/Qualify/timer");
                    if (timecount_ < 4 && timecount_ > 0)
                    {
                        if (!countDownObj.activeSelf)
                        {
                            countDownObj.SetActive(true);
                        }
                    }
                    else
                    {
                        if (countDownObj.activeSelf)
                        {
                            countDownObj.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (DFCGM.current.PRIVORAPlayerClub.isQualify())
                    {
                        if (countDownObj.activeSelf)
                        {
                            countDownObj.SetActive(false);
                        }
                    }
                    countDownTxt.color = Color.white;
                }
                countDownTxt.text = PRIVORAMath.TimeSecondToMMSS(timecount_);
                if (PRIVORALineupGuideSpeak_ != null)
                {
                    PRIVORALineupGuideSpeak_.loadData(timecount_);
                }
                times = 0.0f;
            }
        }

        // times was reset at expiry, so this branch fires two seconds later; Battle matches never
        // use it.
        if (count && matchType != PRIVORALineupMatchType.Battle)
        {

            times += Time.fixedUnscaledDeltaTime;
            if (times > 2.0f)
            {
                if (isServer)
                {
                    // Match info is fetched again except during the final round's match stage,
                    // where only the result request follows.
                    if (DFCGM.current.PRIVORAPlayerClub.smallStage != StageSmallType.SMALL_MATCH
                        || DFCGM.current.PRIVORAPlayerClub.round < DFCGM.current.PRIVORAPlayerClub.totalRound)
                    {
                        if (DFCGM.current.PRIVORAPlayerClub.toServer())
                        {
                            StartCoroutine(IEloadDate());
                        }
                        isServer = false;
                    }
                }
                // At most TotalCountDownTime requests: if five are each answered not ready, the
                // sixth arming shows the failure message and closes the board.
                if (CountDownTime < TotalCountDownTime)
                {
                    // isManualgetQuilatyResult blocks a second request while one is in flight; it
                    // is cleared when the server says the result is not ready or the request fails.
                    if (!isManualgetQuilatyResult && !isOver && (isResult() || isDieOut()))
                    {
                        CountDownTime++;
                        getQuilatyResult();
                    }
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("结算失败！"), 1.5f);
                    privoRaLineupBoard.transform.PRIVORAClose(true);
                }
                // Disarmed after one pass; IEOverResult arms it again when another try is needed.
                count = false;
                times = 0.0f;
            }
        }

        if (tacticsCurrency != DFCGM.current.PRIVORAPlayerClub.myMatchCurrency)
        {
            tacticsCurrency = DFCGM.current.PRIVORAPlayerClub.myMatchCurrency;
            tacticsCurrencyTxt.text = tacticsCurrency.ToString();
            if (!isBuy)
            {
                // The buy hint is recomputed on currency changes only while the buy panel is
                // closed.
                buyBtnFx.SetActive(DFCGM.current.PRIVORAPlayerClub.myMatchCurrency >= 10000 && //ModifyDiamond 10000金币升钻石
                    DFCGM.current.showFunctionWeakGuidance
                    && DFCGM.current.PRIVORAPlayerClub.isQualify()
                        && !(
                privoRaLineupBoard.getAllPrepCardsNumber() >=
                DFCGM.current.PRIVORAPlayerClub.maxBenchCardCount));
            }
        }
        // A result flag set elsewhere on the club shows the result log once and closes the board.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyResult && !isOver &&  matchType != PRIVORALineupMatchType.Battle)
        {
            isOver = true;
            CMM.current.ui.
                show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadResultData();

            privoRaLineupBoard.transform.PRIVORAClose(true);
        }
        // The club flag is consumed here, and isExeQuilatyResult stops it from being acted on
        // again.
        if (DFCGM.current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult
            && !isExeQuilatyResult)
        {
            isExeQuilatyResult = true;
            DFCGM.current.PRIVORAPlayerClub.isClinetAutoGetServerQualifyResult = false;
            getQuilatyResult();
        }
    }

    /// <summary>
    /// The flag is set before the coroutine starts, so FixedUpdate sends no second request while
    /// one is in flight.
    /// </summary>
    void getQuilatyResult()
    {
        isManualgetQuilatyResult = true;
        StartCoroutine(IEOverResult());
    }

    IEnumerator IEOverResult()
    {
        // Leaves the room before asking for the result.
        GMEManager.current.ExitRoom();
        var wrapper = new PRIVORAQualifyManualResulthWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        wrapper.roomId = DFCGM.current.PRIVORAPlayerClub.roomId;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isManualgetQuilatyResult = false;
            count = true;
            yield break;
        }

        // Server time is updated even when the result is not ready yet.
        wrapper.UpdateServerCurrentTime();
        // A ready result opens the result log with this reply and closes the lineup board.
        if (!isOver && wrapper.isResulth == 1)
        {
            isOver = true;

            CMM.current.ui.
            show<PRIVORAQualifyResultLogBoard>("Prefabs/UI/Lineup/").loadData(wrapper);

            privoRaLineupBoard.transform.PRIVORAClose(true);
            yield break;
        }
        else
        {
            isManualgetQuilatyResult = false;
            isOver = false;
            // Writes a fixed round label instead of one built from round and totalRound, then arms
            // count so FixedUpdate retries after two seconds.
            roundTimeTxt.text = DFCI.DFClocalize("回合<color=red><size=18>8<color=#E3E3E3> / </color>8</size></color> (比赛)");
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("服务器结算中，请稍后......"), 1.5f);
            count = true;
        }
    }

    // 用这个暂停功能来解决APP后台机制, 用了这个底层就不会定时发包了
    public void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            isPause_ = false;
            if (DFCGM.current.PRIVORAPlayerClub.toServer())
            {
                StartCoroutine(IEloadDate());
            }
        }
    }

    /// <summary>
    /// The reStoreGame push runs the same re-entry check as a resume.
    /// </summary>
    void reStoreGameData()
    {
        StartCoroutine(IEOnPause());
    }

    IEnumerator IEOnPause()
    {
        // The club's match entry is fetched; a room id of 0 or less shows the finished message and
        // closes the board, and match info is still fetched when toServer holds.
        var wrapper = new notifyClubEntryQualifyMatch();
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        if (wrapper.roomId <= 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛已结束"), 1.5f);
            privoRaLineupBoard.transform.PRIVORAClose(true);
        }
        if (DFCGM.current.PRIVORAPlayerClub.toServer())
        {
            StartCoroutine(IEloadDate());
        }
    }

    /// <summary>
    /// Order matters: start the challenge, fetch the lineup, set the core match type, build both
    /// teams, then load the scene and return the lineup board to the pool.
    /// </summary>
    protected IEnumerator IEBattleClick()
    {
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
        CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
        var wrapper = new PRIVORAStartChallengeWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }

        wrapper.syncToMemory();

        // 挑战赛会一开始服务端不会创建俱乐部对手阵型，需要再请求一次阵型关联
        yield return StartCoroutine(DFCGM.current.IEGetLineupFromServer());

        // Maps the club's match type to the core game's type; any type not listed leaves
        // currentMatchType as it was.
        switch (DFCGM.current.PRIVORAPlayerClub.matchType)
        {
            case PRIVORAGameMatchType.Qualify:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Qualifying;
                break;
            case PRIVORAGameMatchType.Society:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Society;
                break;
            case PRIVORAGameMatchType.Cup:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Cup;
                break;
            case PRIVORAGameMatchType.Friendly:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.FriendlyMatch;
                break;
            case PRIVORAGameMatchType.City:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.City;
                break;
            case PRIVORAGameMatchType.OneOnOne:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.OneOnOne;
                break;
            case PRIVORAGameMatchType.DoubleRow:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.DoubleRow;
                break;
            case PRIVORAGameMatchType.CupDoubleRow:
                PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.CupDoubleRow;
                break;
        }
        DFCGM.current.PRIVORAPlayerClub.isTeamMateLineup = false;
        if (CMM.current.uiStay != null)
        {
            CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
        }

        if (PRIVORAGlobalVariable.notifyBuyLineupOnKey)
        {
            // 第9个引导步骤完成时提示买球
            if (DFCGM.current.PRIVORAPlayerClub.guide10206 ||
                DFCGM.current.PRIVORAPlayerClub.passGuide(10206))
            {
                PRIVORAGlobalVariable.notifyBuyLineupOnKey = false;
                privoRaLineupBoard.tacticAndFormationArea.UpdateLineupDiskData();
            }
        }

        CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
        yield return new WaitForSeconds(0.7f);
        var lineupData = DFCGM.current.PRIVORAPlayerClub.lineup;
        var teamA = new PRIVORATeamData();
        teamA.name = DFCGM.current.PRIVORAPlayerClub.name;
        teamA.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
        teamA.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
        teamA.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
        // Points are 666 when noLimitedFire is 1 and 10 otherwise; the opponent gets the same
        // rule.
        var teamA_points = DFCGM.current.PRIVORAPlayerClub.noLimitedFire == 1 ? 666 : 10;
        teamA.points = teamA_points;
        teamA.lineup = lineupData.cloneField<PRIVORALineup>();
        // The starting ids are copied into a new array, so team A's ids do not share an array with
        // the club lineup.
        teamA.lineup.cardStartingIds = new int[lineupData.cardStartingIds.Length];
        for (int i = 0; i < lineupData.cardStartingIds.Length; i++)
        {
            teamA.lineup.cardStartingIds[i] = lineupData.cardStartingIds[i];
        }
        teamA.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
        teamA.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
        teamA.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;
        teamA.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
        teamA.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
        teamA.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
        teamA.matchAttrs = DFCGM.current.PRIVORAPlayerClub.matchAttrs;
        teamA.societyBuffs = DFCGM.current.PRIVORAPlayerClub.societyBuffs;
        DFCGM.current.PRIVORAPlayerClub.teamDataA = teamA;

        var teamB = new PRIVORATeamData();
        var clubIlogical = DFCGM.current.PRIVORAPlayerClub.matchClub;
        teamB.name = clubIlogical.clubName;
        teamB.badgeId = clubIlogical.badgeId;
        // A jersey id of 0 or less falls back to 1.
        teamB.jerseyId = clubIlogical.jerseyId > 0 ? clubIlogical.jerseyId : 1;
        teamB.id = clubIlogical.clubId;
        //当玩家球衣主客场冲突时，客队就要用备胎球衣
        if (teamA.jersey.colorType == teamB.jersey.colorType)
        {
            teamB.jerseyId = teamB.jersey.backupId;
        }
        teamB.borderId = clubIlogical.borderId;
        var matchClubPoints = DFCGM.current.PRIVORAPlayerClub.noLimitedFire == 1 ? 666 : 10;
        teamB.points = matchClubPoints;
        teamB.lineup = DFCGM.current.PRIVORAPlayerClub.matchLineup;
        teamB.secretaryClothId = clubIlogical.secretaryClothId;
        teamB.secretaryFashionClothId = clubIlogical.secretaryFashionClothId;
        teamB.formationBuff = clubIlogical.formationBuff;
        teamB.chiefCoach = clubIlogical.chiefCoach;
        teamB.assistantCoach = clubIlogical.assistantCoach;
        teamB.rentCoach = clubIlogical.rentCoach;
        teamB.qualifySocre = clubIlogical.qualifyScore; //对手预选赛分数
        teamB.fetterOpenQualifyScore = DFCGM.current.PRIVORAPlayerClub.fetterOpenQualifyScore;
        teamB.fetterOpenSign = DFCGM.current.PRIVORAPlayerClub.fetterOpenSign;
        if (clubIlogical.matchAttrs != null)
        {
            // Opponent match attributes are recomputed from its starting ids and cards only when
            // it has attributes; otherwise matchAttrs keeps its default.
            teamB.matchAttrs = DFCGM.current.getPracticeFetters(clubIlogical.matchAttrs,
                                                                teamB.lineup.cardStartingIds,
                                                                DFCGM.current.PRIVORAPlayerClub.matchCards,
                                                                teamB.teamFetterOpen);
        }
        teamB.societyBuffs = clubIlogical.societyBuffs;
        teamB.starCards = DFCGM.current.PRIVORAPlayerClub.starCards;

        // Every opponent card is given teamB as its team before the scene loads.
        for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.matchCards.Length; i++)
        {
            DFCGM.current.PRIVORAPlayerClub.matchCards[i].setTeam(teamB);
        }
        DFCGM.current.PRIVORAPlayerClub.teamDataB = teamB;

        DFCGM.current.PRIVORAPlayerClub.LoadingBusy = true;
        DFCGM.current.PRIVORAPlayerClub.matchTime = DFCGM.current.PRIVORAPlayerClub.roundEndTime;	//设置比赛时间
        DFCGM.current.PRIVORAPlayerClub.qualifyCoutdown = DateTime.Now;
        DFCGM.current.refreshCoreGameSettings();
        CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACoreGame);
        DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard =
            true;

        // After the scene load is requested, the object pool is cleared, the lineup board is
        // released, the holder is emptied and the board is pushed into the pool.
        DFCGM.current.DFCobjectPool.clear();
        privoRaLineupBoard.OnRelease();
        buyRectTransform.PRIVORARemoveAllChildren();
        DFCGM.current.DFCobjectPool.push<PRIVORALineupBoard>(privoRaLineupBoard);

    }

    void OnDestroy()
    {
        // Skipped when the DFCGM instance is gone or no club is loaded, for example while the app
        // shuts down.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null)
        {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyClubQualifyChangeStage");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyClientQualifyEnd");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyClubQualifyOverMatch");
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("reStoreGame");
        }
    }

    //打开小白相关界面
    private void loadNoviceTimeData()
    {
        // Novice countdown is a fixed 5 seconds and is not started here; setStartTime starts it,
        // for example from the guide 506 handler.
        timecount_ = 5;
        countDownTxt.text = PRIVORAMath.TimeSecondToMMSS(timecount_);
        roundTxt.text = DFCI.DFClocalize("回合           (准备)");
        var str = string.Format(DFCI.DFClocalize("<color=red><size=18>{0}<color=#E3E3E3>/</color>{1}</size></color>"),
                                1, 8);
        roundTimeTxt.text = str;
        // After guide 506 the counter shows round 2 of 8 instead of 1 of 8.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            roundTxt.text = DFCI.DFClocalize("回合           (准备)");
             str = string.Format(DFCI.DFClocalize("<color=red><size=18>{0}<color=#E3E3E3>/</color>{1}</size></color>"),
                            2, 8);
                            roundTimeTxt.text = str;
        }



        // Opens the buy panel before guide 303 is passed, or between guides 506 and 600.
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(303)
            || (DFCGM.current.PRIVORAPlayerClub.passGuide(506)
            && !DFCGM.current.PRIVORAPlayerClub.passGuide(600))
            )
        {
            buyClick();
        }
        //开局根据引导完成状态跳过对应阶段
        if (!DFCGM.current.PRIVORAPlayerClub.passGuide(303))
        {
            CMM.current.ui.
                show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").
                    loadData(new int[] { 303 });
        }
        else if (!DFCGM.current.PRIVORAPlayerClub.passGuide(400))
        {
            CMM.current.ui.
                show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").
                    loadData(new int[] { 400 });
        }
        else if (DFCGM.current.PRIVORAPlayerClub.passGuide(506)
                && !DFCGM.current.PRIVORAPlayerClub.passGuide(600))
        {
            CMM.current.ui.
                show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").
                    loadData(new int[] { 
                        600,
                        601,
                        602});
        }
        // Between guides 505 and 506 the stay layer is cleared; clicking the 506 speech opens
        // guide 507 and starts the countdown.
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(505) &&
            !DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
            var speak = CMM.current.ui.
                show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/");
            speak.loadData(new int[] { 506 });
            speak.OnClick = () =>
            {
                CMM.current.ui.show<PRIVORAGuideQualify_507>(
                    "Prefabs/UI/Guide/",
                    CMM.current.uiStay.transform);
                setStartTime();
            };
        }
        //教学3
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(700) &&
            !DFCGM.current.PRIVORAPlayerClub.passGuide(800))
        {
            CMM.current.ui.
                show<PRIVORAGuideCommunitySpeak>("Prefabs/UI/Guide/").
                    loadData(new int[] { 800});
            // This guide step sets the match currency to 2500.
            DFCGM.current.PRIVORAPlayerClub.myMatchCurrency = 2500;
        }
    }

    /// <summary>
    /// Stores the novice opponent data that guideClick reads when the countdown ends.
    /// </summary>
    public void loadPRIVORANoviceData(PRIVORANoviceData PRIVORANoviceData)
    {
        privoRaNoviceData_ = PRIVORANoviceData;
    }

    /// <summary>
    /// Novice version of IEBattleClick: team A uses the lineup currently on the board with 99
    /// points, team B comes from the stored novice data, and the scene loads without pooling the
    /// board.
    /// </summary>
    protected IEnumerator guideClick()
    {
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");
        if (CMM.current.uiStay != null)
        {
            CMM.current.uiStay.transform.PRIVORARemoveAllChildren();
        }
        PRIVORACoreGameManager.currentMatchType = PRIVORAMatchType.Novice;
        CMM.current.ui.show<PRIVORALoadingBoard>("Prefabs/Common/");
        yield return new WaitForSeconds(0.7f);
        var lineupData = privoRaLineupBoard.getLineupData();
        var teamA = new PRIVORATeamData();
        teamA.name = DFCGM.current.PRIVORAPlayerClub.name;
        teamA.badgeId = DFCGM.current.PRIVORAPlayerClub.badgeId;
        teamA.jerseyId = DFCGM.current.PRIVORAPlayerClub.jerseyId;
        teamA.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
        var teamA_points = 99;
        teamA.points = teamA_points;
        teamA.lineup = lineupData.cloneField<PRIVORALineup>();
        teamA.lineup.cardStartingIds = new int[lineupData.cardStartingIds.Length];
        for (int i = 0; i < lineupData.cardStartingIds.Length; i++)
        {
            teamA.lineup.cardStartingIds[i] = lineupData.cardStartingIds[i];
        }
        teamA.secretaryClothId = DFCGM.current.PRIVORAPlayerClub.secretaryClothId;
        teamA.secretaryFashionClothId = DFCGM.current.PRIVORAPlayerClub.secretaryFashionClothId;
        teamA.formationBuff = DFCGM.current.PRIVORAPlayerClub.formationBuff;
        teamA.chiefCoach = DFCGM.current.PRIVORAPlayerClub.chiefCoach;
        teamA.assistantCoach = DFCGM.current.PRIVORAPlayerClub.assistantCoach;
        teamA.rentCoach = DFCGM.current.PRIVORAPlayerClub.rentCoach;
        teamA.matchAttrs = DFCGM.current.PRIVORAPlayerClub.matchAttrs;
        teamA.societyBuffs = DFCGM.current.PRIVORAPlayerClub.societyBuffs;
        DFCGM.current.PRIVORAPlayerClub.teamDataA = teamA;
        // privoRaNoviceData_ must be set by loadPRIVORANoviceData before the countdown ends, because this
        // coroutine reads it with no check.
        DFCGM.current.PRIVORAPlayerClub.npcCards = privoRaNoviceData_.getEnemyAllcard();

        var teamB = new PRIVORATeamData();
        teamB.id = privoRaNoviceData_.id;
        // The opponent name comes from index 0, or from index 1 once guide 506 is passed, so the
        // name list needs at least two entries.
        teamB.name = privoRaNoviceData_.enemyLineupNames[0];
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(506))
        {
            teamB.name = privoRaNoviceData_.enemyLineupNames[1];
        }
        teamB.badgeId = 2;
        teamB.jerseyId = privoRaNoviceData_.dFCNPCTeamoviceB.jerseyId;
        //当玩家球衣主客场冲突时，客队就要用备胎球衣
        if (teamA.jersey.colorType == teamB.jersey.colorType)
        {
            teamB.jerseyId = teamB.jersey.backupId;
        }
        teamB.borderId = DFCGM.current.PRIVORAPlayerClub.borderId;
        teamB.points = 10;
        teamB.lineup = privoRaNoviceData_.dFCNPCTeamoviceB;
        // Each card returned by getEnemyAllcard is given teamB as its team.
        foreach (var item in privoRaNoviceData_.getEnemyAllcard())
        {
            item.setTeam(teamB);
        }
        DFCGM.current.PRIVORAPlayerClub.teamDataB = teamB;

        DFCGM.current.PRIVORAPlayerClub.LoadingBusy = true;
        DFCGM.current.PRIVORAPlayerClub.qualifyCoutdown = DateTime.Now;
        // Unlike IEBattleClick, the lineup board is marked as not cached and is not pushed into
        // the pool.
        DFCGM.current.PRIVORAPlayerClub.isCacheLineupBoard = false;
        DFCGM.current.refreshCoreGameSettings();
        CMM.current.LoadSceneLevel(CMSceneLevel.PRIVORACoreGame);
    }
}
