/*
 * Drives the friendly-match screen: it fetches the match info from the server, caches it, and
 * redraws buttons, texts, countdowns, reward and ticket displays from it according to the match
 * stage. Awake wires the buttons, Start makes the first fetch, and OnEnable redraws from the cache
 * on later enables. Each countdown coroutine reloads the data or closes the screen when it runs
 * out, so the screen refreshes itself as the stages change. Sign-up and battle each send a server
 * request in a coroutine, and the shared isClick flag blocks a second tap while a request is
 * pending.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 友谊赛界面
/// </summary>
public class PRIVORAQualifyFriendlyBoard : PRIVORAMaskBehaviour, IDFCLineUp
{

    [SerializeField]
    protected Button battleBtn;

    [SerializeField]
    protected Button signUpBtn;
    [SerializeField]
    protected GameObject signUpText;
    [SerializeField]
    protected GameObject signUpedText;
    [SerializeField]
    protected PRIVORADisplayItem signUp_;


    [SerializeField]
    protected PRIVORADisplayItem reward_;


    [SerializeField]
    protected Button ruleBtn;
    [SerializeField]
    protected Text ruleTxt_;



    [SerializeField]
    protected Button lineupBtn;
    [SerializeField]
    protected RectTransform lineupRectTransform;

    [SerializeField]
    protected Image[] select;
    [SerializeField]
    protected Text[] titles_;
    [SerializeField]
    protected GameObject[] contentObj;

    [SerializeField]
    protected Button closeBtn;
    [SerializeField]
    protected Text signUpTimeTxt_;
    [SerializeField]
    protected Text matchTimeTxt_;

    [SerializeField]
    protected Button maskBtn;
    [SerializeField]
    protected Image[] rewardImage_;
    [SerializeField]
    protected Text rewardText_;

    [SerializeField]
    protected GameObject fx_;

    [SerializeField]
    protected Button ticketBtn;
    [SerializeField]
    protected Text ticketText_;
    [SerializeField]
    protected Button rankBtn_;


    /// <summary>
    /// First inventory item that passes the filter in ShowUI; it stays null while the club owns
    /// none, and sign-up then charges the wrapper's signUpItem instead.
    /// </summary>
    PRIVORAItem ticket_;


    /// <summary>
    /// Last info fetched without a server error; null until the first fetch succeeds, and the click
    /// handlers read it without a null check.
    /// </summary>
    getFrienflyMatchInfoWrapper getFrienflyMatchInfoWrapper_;
    private void Awake()
    {
        // Awake runs only once per instance, so each listener is added once and tapping a button
        // never runs its handler twice.
        DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
        CMM.current.playBackgroudMusic("Audio/Qualify/waiting");

        // Marks the club as being in the friendly mode before any request is sent from this
        // screen.
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Friendly;

        battleBtn.onClick.AddListener(battleClick);
        ruleBtn.onClick.AddListener(ruleClick);
        lineupBtn.onClick.AddListener(lineupClick);
        closeBtn.onClick.AddListener(closeClick);
        signUpBtn.onClick.AddListener(signUpClick);
        maskBtn.onClick.AddListener(maskClick);
        ticketBtn.onClick.AddListener(ticketClick);
    }
    /// <summary>
    /// On the first enable, OnEnable runs before Start and no data exists yet, so this flag skips
    /// it. On later enables the screen is redrawn from the cached wrapper, or reloaded when no
    /// wrapper is cached yet.
    /// </summary>
    bool isFirst = true;
    private void OnEnable()
    {
        if (!isFirst)
        {
            if (getFrienflyMatchInfoWrapper_ == null)
            {
                loadData();
            }
            else
            {
                ShowUI(getFrienflyMatchInfoWrapper_);
            }
        }
    }

    private void Start()
    {
        isFirst = false;
        loadData();
    }
    /// <summary>
    /// Hides the stage-dependent buttons and time texts before fetching, so controls from the
    /// previous stage never stay visible during the request; ShowUI turns the right ones back on.
    /// </summary>
    void loadData()
    {
        signUpBtn.gameObject.SetActive(false);
        battleBtn.gameObject.SetActive(false);
        signUpTimeTxt_.gameObject.SetActive(false);
        matchTimeTxt_.gameObject.SetActive(false);
        StartCoroutine(IEloadData());
    }

    /// <summary>
    /// On a server error the coroutine stops early, so the cache is left as it was and the hidden
    /// buttons stay hidden until the next reload.
    /// </summary>
    IEnumerator IEloadData()
    {
        var wrapper = new getFrienflyMatchInfoWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        getFrienflyMatchInfoWrapper_ = wrapper;

        ShowUI(getFrienflyMatchInfoWrapper_);
        // A wait-match notice is sent only when all five conditions hold: no waiting match is
        // recorded yet, the stage is Match, the club is signed up, and neither isOverMatch nor
        // dieOut is 1.
        if (!DFCGM.current.PRIVORAPlayerClub.haveWaitMatch && getFrienflyMatchInfoWrapper_.stage == PRIVORAFrienflyMatchStage.Match && getFrienflyMatchInfoWrapper_.isSignUp == 1 && getFrienflyMatchInfoWrapper_.isOverMatch != 1 && getFrienflyMatchInfoWrapper_.dieOut != 1)
        {

            var notifyClubWaitMatch = new notifyClubWaitMatch();
            yield return StartCoroutine(notifyClubWaitMatch.sync());
            if (notifyClubWaitMatch.hasServerError)
            {
                yield break;
            }
            notifyClubWaitMatch.syncToMemory();
            notifyClubWaitMatch = null;
        }

        yield break;
    }

    /// <summary>
    /// Rebuilds the whole view from a wrapper and is called both after a fetch and on re-enable, so
    /// every step here must be safe to repeat.
    /// </summary>
    void ShowUI(getFrienflyMatchInfoWrapper wrapper)
    {

        // Picks consumable bag items whose goodsType is 105, in the order getSortedItems returns
        // them; only the first one is used as the ticket.
        PRIVORAItem[] items = DFCGM.current.PRIVORAPlayerClub.getSortedItems(PRIVORABagItemType.PRIVORAItemBagItem).Where(a => a.type == PRIVORAClassType.PRIVORAConsumeItem && ((PRIVORAConsumeItem)a).goodsType==105).ToArray();
        if (items.Length > 0)
        {
            ticket_ = items[0];
            ticketText_.text = ticket_.number.ToString();
            PRIVORAItemGroupItem itemGroupItem = new PRIVORAItemGroupItem();
            itemGroupItem.id = ticket_.id;
            itemGroupItem.type = ticket_.type;
            itemGroupItem.number = ticket_.number;
            signUp_.loadTicketData(itemGroupItem);
        }
        else
        {
            // With no ticket the sign-up cost display falls back to the first item of the
            // wrapper's signUpItem.
            ticketText_.text = "0";
            signUp_.loadData(wrapper.signUpItem.firstGroupItem, true, false);
        }
        string tmpS = string.Format(DFCI.DFClocalize("总奖金：{0}"), wrapper.rewardItem.firstGroupItem.number);
        rewardText_.text = tmpS;
        // A Money reward turns on image 1 and any other type turns on image 0, so rewardImage_
        // needs at least two entries.
        if (wrapper.rewardItem.firstGroupItem.type == PRIVORAClassType.Money)
        {
            rewardImage_[1].gameObject.SetActive(true);
        }
        else
        {
            rewardImage_[0].gameObject.SetActive(true);
        }
        // Remaining seconds are the server-side target minus the club's server time, cut to whole
        // seconds by the int cast; a past target gives zero or a negative value, which skips the
        // countdown below.
        var timeS = wrapper.signUpTime-DFCGM.current.PRIVORAPlayerClub.serverTime;
		signUpTime = (int)timeS.TotalSeconds;

		var timeM = wrapper.matchTime- DFCGM.current.PRIVORAPlayerClub.serverTime;
		matchTime = (int)timeM.TotalSeconds;

		// The mask is shown only when the stage's integer value is above 2.
		maskBtn.gameObject.SetActive((int)wrapper.stage > 2);
        signUpBtn.image.color = wrapper.isSignUp == 1 ? Color.black : Color.white;
        signUpedText.SetActive(wrapper.isSignUp == 1);
        signUpText.SetActive(wrapper.isSignUp != 1);
        signUp_.gameObject.SetActive(wrapper.isSignUp != 1);
        // Only the four listed stages are handled; any other stage value leaves the buttons and
        // time texts hidden as loadData left them.
        switch (wrapper.stage)
        {
			case PRIVORAFrienflyMatchStage.Ready:
				signUpBtn.gameObject.SetActive(true);
				// In Ready, signUpTime counts down to the opening of sign-up, while in SignUp the
				// same field counts down to its end; which one it means depends on the server data
				// for that stage.
				if (signUpTime > 0)
				{
					signUpCountDown(DFCI.DFClocalize("报名开始倒计时："));
					signUpTimeTxt_.gameObject.SetActive(true);
				}
				break;
            case PRIVORAFrienflyMatchStage.SignUp:
				signUpBtn.gameObject.SetActive(true);
				if (signUpTime > 0)
				{
					signUpTimeTxt_.gameObject.SetActive(true);
					signUpCountDown(DFCI.DFClocalize("报名结束倒计时："));
				}
				if (matchTime > 0)
				{
					matchTimeTxt_.gameObject.SetActive(true);
					matchCountDown(DFCI.DFClocalize("比赛开始倒计时："));
				}

				break;
            case PRIVORAFrienflyMatchStage.Match:
                battleBtn.gameObject.SetActive(true);
                battleBtn.image.color = (wrapper.isOverMatch != 1 && wrapper.isSignUp == 1) ? Color.white : Color.black;
                // In Match and End an expired matchTime closes the screen at once instead of
                // showing a countdown.
                if (matchTime > 0)
                {
                    matchCountDown(DFCI.DFClocalize("比赛结束倒计时："));
                    matchTimeTxt_.gameObject.SetActive(true);
                }
                else
                {
                    transform.PRIVORAClose(true);
                }
                break;
            case PRIVORAFrienflyMatchStage.End:
                battleBtn.gameObject.SetActive(true);
                battleBtn.image.color = (wrapper.isOverMatch != 1 && wrapper.isSignUp == 1) ? Color.white : Color.black;
                if (matchTime > 0)
                {
                    matchCountDown(DFCI.DFClocalize("比赛关闭倒计时："));
                    matchTimeTxt_.gameObject.SetActive(true);
                }
                else
                {
                    transform.PRIVORAClose(true);
                }
                break;
        }
        // A signed-up club in the SignUp stage lands on the lineup tab; in every other case the
        // rules tab is shown.
        if(  getFrienflyMatchInfoWrapper_.isSignUp == 1 && wrapper.stage == PRIVORAFrienflyMatchStage.SignUp)
        {
            lineupClick();
        }
        else
        {
            ruleClick();
        }
        // Any running effect coroutine is stopped first, so a redraw never leaves two effect
        // timers running.
        if (showFxIEnumerator_ != null)
        {
            StopCoroutine(showFxIEnumerator_);
        }
        showFxIEnumerator_ = IEShowFx();
        StartCoroutine(showFxIEnumerator_);
    }

    System.Collections.IEnumerator showFxIEnumerator_;
    /// <summary>
    /// Only in the Match stage: shows the effect for as many whole seconds as remain until
    /// waitJoinRoomEndTime, e.g. 3 seconds left keeps it on through three waits, then hides it.
    /// WaitForSecondsRealtime keeps the timing independent of Time.timeScale.
    /// </summary>
    IEnumerator IEShowFx()
    {
        if(getFrienflyMatchInfoWrapper_.stage== PRIVORAFrienflyMatchStage.Match)
        {
            var tmpI= (int)(DFCGM.current.PRIVORAPlayerClub.waitJoinRoomEndTime-DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
			if (tmpI > 0)
			{
				while (tmpI > 0)
				{

					fx_.SetActive(true);
					yield return new WaitForSecondsRealtime(1f);
					tmpI--;
				}
				fx_.SetActive(false);
			}
		}
	}

    private void maskClick()
    {
        CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("只有在报名阶段才可以选阵容！"), 1.5f);
    }
    /// <summary>
    /// Shows an item tip for the owned ticket, or for a fixed consumable id when no ticket is held.
    /// </summary>
    private void ticketClick()
    {
        if (ticket_ != null)
        {
            CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/").loadData(ticket_.type, ticket_.id);
        }
        else
        {
            CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/").loadData(PRIVORAClassType.PRIVORAConsumeItem, 800001);

        }
    }
    /// <summary>
    /// Loads rule text entry 1005 into the rules panel and selects tab 1.
    /// </summary>
    private void ruleClick()
    {
        var tmpMemo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1005);
        ruleTxt_.text = tmpMemo.memo;
        setSelectActive(1);
    }

    /// <summary>
    /// Tab 0 (lineup) opens only after sign-up; otherwise a message is shown and the current tab
    /// stays as it is.
    /// </summary>
    private void lineupClick()
    {
        if (getFrienflyMatchInfoWrapper_.isSignUp != 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名后才可以选择先发阵容！"),1.5f);

            return;
        }
        setSelectActive(0);
        loadLineupData();
    }
    /// <summary>
    /// Set while a sign-up or enter-room request is running; signUpClick and battleClick return
    /// early while it is true.
    /// </summary>
    bool isClick;
    /// <summary>
    /// Cells are built only when the container has no children, so the list and the scroll position
    /// are set once; later calls only refresh which cell is highlighted.
    /// </summary>
    void loadLineupData()
    {
        if (lineupRectTransform.childCount <= 0)
        {
            for (int i = 0; i < DFCGM.current.PRIVORAPlayerClub.dFClineupList.Length; i++)
            {
                var tmpC = CMM.current.ui.show<PRIVORAQualifyBoardCell>("Prefabs/UI/Lineup/", lineupRectTransform);
                privoRaQualifyBoardCell.Add(tmpC);
                // Each cell gets one lineup entry and this board, the same index i into both
                // privoRaQualifyBoardCell and dFClineupList.
                privoRaQualifyBoardCell[i].loadData(DFCGM.current.PRIVORAPlayerClub.dFClineupList[i], this);
            }

            setCurrentSrollValue(DFCGM.current.PRIVORAPlayerClub.selectIndex);
        }
        loadItemInfo(DFCGM.current.PRIVORAPlayerClub.selectIndex);
    }

    List<PRIVORAQualifyBoardCell> privoRaQualifyBoardCell = new List<PRIVORAQualifyBoardCell>();
    /// <summary>
    /// Passes the selected index to every cell, and each cell sets its own background from it.
    /// </summary>
    public void loadItemInfo(int index)
    {
        for (int i = 0; i < privoRaQualifyBoardCell.Count; i++)
        {
            privoRaQualifyBoardCell[i].SetBgImg(index);
        }
    }

    /// <summary>
    /// Reports this board's lineup type to the IDFCLineUp interface.
    /// </summary>
    public PRIVORALineUpType getLineUpType()
    {
        return PRIVORALineUpType.Friendly;
    }

    [SerializeField]
    protected Scrollbar selectbar;
    float f_scrollValue_;//滚动条滚动到的值
    /// <summary>
    /// Worked example: 10 cells and index 4 give extentScroll 10*132 = 1320 and extentCur 5*132 =
    /// 660, so the value is (660-500)/(1320-500) ≈ 0.195. A list of 500 or less gives 1, and a
    /// target whose extentCur is below 500 gives 0.
    /// </summary>
    private void setCurrentSrollValue(int tmpI)//当前类型滚动条的百分比值
    {
        float scrollbarValue = 0f;
        float unitddateFarmData_ = 132f;
        float contentVGLayoutSpace = 0f;
        var tmpTotalnumber = privoRaQualifyBoardCell.Count;

        float f_ = (float)(tmpI + 1);
        float f1_ = 500f;//第一个目标item到滚动区域顶部距离

        float extentScroll = tmpTotalnumber * unitddateFarmData_ + contentVGLayoutSpace * tmpTotalnumber;
        float extentCur = f_ * unitddateFarmData_ + contentVGLayoutSpace * f_;
        if (extentScroll <= f1_)
        {
            scrollbarValue = 1;
        }
        else if (extentCur < f1_)
        {
            scrollbarValue = 0;
        }
        else
        {

            scrollbarValue = (extentCur - f1_) / (extentScroll - f1_);
        }

        f_scrollValue_ = scrollbarValue;
        StartCoroutine(delaySetValue());
    }
    /// <summary>
    /// Eases the scrollbar from 0.1 below the target up to the target, raising it by the frame time
    /// each frame, then sets the exact target because the last step can overshoot.
    /// </summary>
    IEnumerator delaySetValue()
    {
        var f = f_scrollValue_;
        var f1 = f_scrollValue_ - 0.1f;
        while (f1 < f)
        {
            yield return new WaitForEndOfFrame();
            f1 += Time.deltaTime;
            selectbar.value = f1;

        }
        selectbar.value = f_scrollValue_;

    }

    /// <summary>
    /// The select images, content objects and titles are indexed together, so contentObj and
    /// titles_ need at least as many entries as select.
    /// </summary>
    private void setSelectActive(int index)
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        for (int i = 0; i < select.Length; i++)
        {
            select[i].gameObject.SetActive(i == index);
            contentObj[i].SetActive(i == index);

            // Only the chosen tab's title gets the larger font size and the first color; every
            // other title gets the smaller size and the second color.
            titles_[i].fontSize = i == index ? 22 : 20;
            titles_[i].color = i == index ? new Color(0.34509805f, 0.24705882f, 0.09019608f) : new Color(0.83137256f, 0.83137256f, 0.83137256f);
        }
    }
    private void signUpClick()
    {
        if (isClick)
        {
            return;
        }
        if (getFrienflyMatchInfoWrapper_.isSignUp == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已报名！"), 1.5f);
            return;
        }

        // A held ticket with a positive count is spent first, and the confirmation always names a
        // cost of one ticket.
        if (ticket_ != null&& ticket_.number>0)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            string tmpS = string.Format(DFCI.DFClocalize("确定消费{0}张{1}报名友谊赛?"), 1, ticket_.name);
            CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", tmpS, "").OnConfirm = delegate ()
            {
                StartCoroutine(IESignUp());
            };
        }
        else
        {


            // Without a ticket, a Diamond or Money cost that canPay rejects stops the sign-up;
            // Money shows the exchange board only from club level 5 upward.
            if (getFrienflyMatchInfoWrapper_.signUpItem.firstGroupItem.type == PRIVORAClassType.Diamond && !DFCGM.current.PRIVORAPlayerClub.canPay(PRIVORAClassType.Diamond, getFrienflyMatchInfoWrapper_.signUpItem.firstGroupItem.number))
            {
                CMM.current.ui.show<PRIVORACurrencyNotEnough>("Prefabs/UI/Currency/").loadData(PRIVORAClassType.Diamond, DFCI.DFClocalize("钻石不足！前往充值？"));
                CMM.current.playSoundEffect("Audio/waringEffect");
                return;
            }
            if (getFrienflyMatchInfoWrapper_.signUpItem.firstGroupItem.type == PRIVORAClassType.Money && !DFCGM.current.PRIVORAPlayerClub.canPay(PRIVORAClassType.Money, getFrienflyMatchInfoWrapper_.signUpItem.firstGroupItem.number))
            {
                if (DFCGM.current.PRIVORAPlayerClub.level >= 5)
                {
                    CMM.current.ui.showPRIVORAScale<PRIVORAMoneyExchangeBoard>("Prefabs/UI/Currency/");
                }
                else
                {
                    CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("俱乐部5级开启！"), 1.5f);
                }
                CMM.current.playSoundEffect("Audio/waringEffect");

                return;
            }
            CMM.current.playSoundEffect("Audio/hitButton");
            string tmpS = string.Format(DFCI.DFClocalize("确定消费{0}{1}报名友谊赛?"), getFrienflyMatchInfoWrapper_.signUpItem.firstGroupItem.number, signUp_.GetName());
            // The request starts only when the player confirms; closing the board any other way
            // sends nothing.
            CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", tmpS, "").OnConfirm = delegate ()
            {
                StartCoroutine(IESignUp());
            };
        }
    }


    /// <summary>
    /// signUpResult 0 marks the cached info as signed up and redraws; -5 only shows the
    /// already-signed-up message, and the button is darkened after any result that had no server
    /// error.
    /// </summary>
    IEnumerator IESignUp()
    {
        isClick = true;

        
        PRIVORAStartMatchingWrapper privoRaStartMatchingWrapper = new PRIVORAStartMatchingWrapper();
        privoRaStartMatchingWrapper.matchType = PRIVORAGameMatchType.Friendly;

        yield return StartCoroutine(privoRaStartMatchingWrapper.sync());
        if (privoRaStartMatchingWrapper.hasServerError)
        {
            isClick = false;
            yield break;
        }
        privoRaStartMatchingWrapper.syncToMemory();
        // The cache is updated locally here, with no new fetch, so the redraw uses the sign-up
        // flag set on this line.
        if (privoRaStartMatchingWrapper.signUpResult == 0)
        {
            getFrienflyMatchInfoWrapper_.isSignUp = 1;
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("报名成功！可以选择初始阵容！"), 1.5f);
            lineupClick();
            ShowUI(getFrienflyMatchInfoWrapper_);
        }
        else if (privoRaStartMatchingWrapper.signUpResult == -5)
        {//已报名

            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已报名！"), 1.5f);

        }
        signUpBtn.image.color = Color.black;
        isClick = false;
    }

    private void battleClick()
    {
        if (isClick)
        {
            return;
        }
        // Checks run in order: a pending qualify wait, then dieOut or isOverMatch, then a missing
        // sign-up; the first one that fails shows its message and stops.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要退出排位才能参加友谊赛！"), 1.5f);

            return;
        }
        if (getFrienflyMatchInfoWrapper_.dieOut == 1 || getFrienflyMatchInfoWrapper_.isOverMatch == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已结束本次比赛，请您下次参与！"), 1.5f);
            return;
        }
        if (getFrienflyMatchInfoWrapper_.isSignUp == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您没有报名不能参赛"), 1.5f);
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(IEbattleClickClick());

    }
    /// <summary>
    /// After the enter-room request succeeds and one frame has passed, the loading board opens
    /// under uiStay's transform.
    /// </summary>
    IEnumerator IEbattleClickClick()
    {
        isClick = true;
        PRIVORAEnterRoomWrapper privoRaEnterRoomWrapper = new PRIVORAEnterRoomWrapper();
        yield return StartCoroutine(privoRaEnterRoomWrapper.sync());
        if (privoRaEnterRoomWrapper.hasServerError)
        {
            isClick = false;
            yield break;
        }
        privoRaEnterRoomWrapper.syncToMemory();
        yield return null;
        isClick = false;
        CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);

    }

    /// <summary>
    /// Switches the music back before closing, because Awake replaced it with the waiting track.
    /// </summary>
    private void closeClick()
    {

        CMM.current.playBackgroudMusic("Audio/Home/community");
        transform.PRIVORAClose(true);
    }
    /// <summary>
    /// The previous sign-up countdown is stopped before a new one starts, so a redraw never runs
    /// two countdowns on signUpTime.
    /// </summary>
    private void signUpCountDown(string name)
    {
        if (_signUpCountDownTime != null)
        {
            StopCoroutine(_signUpCountDownTime);
        }
        _signUpCountDownTime = signUpCountDownTimes(name);
        StartCoroutine(_signUpCountDownTime);
    }
    IEnumerator _signUpCountDownTime;
    /// <summary>
    /// The loop runs signUpTime+1 times, e.g. 3 shows 3, 2, 1, 0 and then reloads; loadData calls
    /// ShowUI again, which may start a new countdown.
    /// </summary>
    IEnumerator signUpCountDownTimes(string name)
    {
        while (signUpTime >= 0)
        {
            signUpTimeTxt_.text = name + "<color=red>" + PRIVORAMath.TimeSecondToDDHHMMSS(signUpTime) + "</color>";
            signUpTime--;
            yield return new WaitForSeconds(1);
        }
        loadData();
        signUpTimeTxt_.gameObject.SetActive(false);
    }
    private void matchCountDown(string name)
    {
        if (_matchTimeCountDownTime != null)
        {
            StopCoroutine(_matchTimeCountDownTime);
        }
        _matchTimeCountDownTime = matchCountDownTimes(name);
        StartCoroutine(_matchTimeCountDownTime);
    }
    IEnumerator _matchTimeCountDownTime;
    /// <summary>
    /// At the end, stages with an integer value above 2 close the screen and the others reload the
    /// data.
    /// </summary>
    IEnumerator matchCountDownTimes(string name)
    {
        while (matchTime >= 0)
        {
            matchTimeTxt_.text = name + "<color=red>" + PRIVORAMath.TimeSecondToDDHHMMSS(matchTime) + "</color>";
            matchTime--;
            yield return new WaitForSeconds(1);
        }
        if ((int)getFrienflyMatchInfoWrapper_.stage > 2)
        {
            transform.PRIVORAClose(true);
        }

        else
        {
            loadData();
            matchTimeTxt_.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Seconds left, set in ShowUI and lowered by one each second by the countdown coroutines.
    /// </summary>
    int signUpTime;
    int matchTime;
}
