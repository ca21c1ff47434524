/*
 * Drives a Unity board for one-on-one matches: on enable it fetches match items, the player's
 * one-on-one info and a rank list from the server, then fills two recycled scroll lists, one of PK
 * entries and one of ranks. Awake sets the player club's match type to OneOnOne, clears its cached
 * player infos and subscribes onDataChanged to the "notifyOneOnOnePkInfo" push, so server pushes
 * and the end of IELoadData both rebuild the PK list. A countdown coroutine runs while the match
 * item is in state 0 and reloads the data when it reaches zero. Sign-up, closing and lineup clicks
 * call wrappers whose sync must finish and report no server error before syncToMemory and the UI
 * change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each loader coroutine is kept in a field and stopped before it is restarted, so only one copy of
/// each runs at a time.
/// </summary>
public class PRIVORAOneOnOneMatchBoard : PRIVORAMaskBehaviour {

    [SerializeField] protected Button signUpBtn_;

    [SerializeField] protected Button closeBtn_;

    [SerializeField] protected GameObject lineUpButtonFx_;

    [SerializeField] protected Button lineUpButton_;

    [SerializeField] protected Button ruleButton_;

    [SerializeField] protected Button rankBtn_;

    [SerializeField] protected Text times_;

    [SerializeField] protected Text countdownTxt;

    [SerializeField] protected Button rewardBtn_;

    /// <summary>
    /// Widgets for the PK list, rebuilt by IEPkLoad from the club's oneOnOnePkInfos.
    /// </summary>
    [SerializeField] protected Scrollbar pkScrollbar_;
    [SerializeField] private Text pkTip_;
    [SerializeField] private RectTransform pkConter_;
    [SerializeField] private DFCUIWarpContent pkWarpContent;

    /// <summary>
    /// Widgets for the rank list, rebuilt by IELoad from the rank wrapper's data.
    /// </summary>
    [SerializeField] protected Scrollbar scrollbar_;
    [SerializeField] private Text tip_;
    [SerializeField] private RectTransform conter_;
    [SerializeField] private DFCUIWarpContent warpContent;
    private PRIVORAOneOnOneClub[] rankInfoList;
    private PRIVORAOneOnOneClub selfRankInfo;
    /// <summary>
    /// Rank rows as shown: the player's own row first when its rank is above zero, then
    /// rankInfoList; onInitializeItem indexes into this array.
    /// </summary>
    private PRIVORAOneOnOneClub[] allOneOnOneRankList;

    private IEnumerator IELoadData_;
    private IEnumerator IELoadRankData_;
    /// <summary>
    /// Set true on each enable so the next fill of each list scrolls it back to value 1 once, and
    /// later refreshes keep the scroll position.
    /// </summary>
    private bool setPkSlider;
    private bool setRankSlider;
    private PRIVORAMatchItemInfo matchItemInfo;
    /// <summary>
    /// Kept for RewardClick; stays null until the one-on-one info sync succeeds.
    /// </summary>
    private PRIVORAGetOneOnOneInfoWrapper wrapper_;

    private IEnumerator AllCountDownTime_;
    private IEnumerator reloadPKIEnumerator_;
    private IEnumerator reloadQualiyingIEnumerator_;
    /// <summary>
    /// isClick blocks sign-up and lineup while IEBattle waits for the server; isCloseClick blocks
    /// repeated close requests.
    /// </summary>
    private bool isClick = false;
    private bool isCloseClick = false;

    private void Awake() {
        // Clears the qualify-result flag and the cached player infos before the board loads.
        DFCGM.current.PRIVORAPlayerClub.isQualifyResult = false;
        CMM.current.playBackgroudMusic("Audio/Qualify/waiting");
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.OneOnOne;
        DFCGM.current.PRIVORAPlayerClub.oneOnOnePlayerInfos = null;
        // The listener is removed by event name in OnDestroy.
        DFCGM.current.PRIVORAPlayerClub.addPushEventListener("notifyOneOnOnePkInfo", onDataChanged);

        closeBtn_.onClick.AddListener(closeClick);
        signUpBtn_.onClick.AddListener(BattleClick);
        ruleButton_.onClick.AddListener(RuleClick);
        rankBtn_.onClick.AddListener(RankClick);
        lineUpButton_.onClick.AddListener(LineupClick);
        rewardBtn_.onClick.AddListener(RewardClick);

    }

    /// <summary>
    /// Runs on every enable, so reopening the board re-fetches both data sets and resets both
    /// scrollbars.
    /// </summary>
    private void OnEnable() {
        setPkSlider = true;
        setRankSlider = true;
        if (IELoadData_ != null) {
            StopCoroutine(IELoadData_);
        }
        IELoadData_ = IELoadData();
        StartCoroutine(IELoadData_);

        if (IELoadRankData_ != null) {
            StopCoroutine(IELoadRankData_);
        }
        IELoadRankData_ = IELoadRankData();
        StartCoroutine(IELoadRankData_);


    }

    /// <summary>
    /// Match items must be synced before GetMatchItemInfo reads them from memory; any server error
    /// ends the load early and leaves the UI untouched.
    /// </summary>
    public IEnumerator IELoadData() {
        var getAllMatchItemsWrapper = new PRIVORAGetAllMatchItemsWrapper();
        yield return StartCoroutine(getAllMatchItemsWrapper.sync());
        if (getAllMatchItemsWrapper.hasServerError) yield break;
        getAllMatchItemsWrapper.syncToMemory();
        matchItemInfo = DFCGM.current.PRIVORAPlayerClub.GetMatchItemInfo(19);
        if (matchItemInfo != null) {
            if (matchItemInfo.state == 0) {
                // Seconds until the match timer: a timer of 10:00:30 with server time 10:00:00
                // gives 30 and starts a countdown; zero or negative gives none.
                int totalTime = (int)(matchItemInfo.timer - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds;
                if (totalTime > 0) {
                    CountDown("比赛开始倒计时：", totalTime);
                }
            }
        }

        var wrapper = new PRIVORAGetOneOnOneInfoWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();
        wrapper_ = wrapper;

        // Shows remaining over total: total 5 and current 2 gives "(3/5)".
        times_.text = string.Format("每日可参赛次数（{0}/{1}）", DFCGM.current.PRIVORAPlayerClub.totalOneOnOneTime - DFCGM.current.PRIVORAPlayerClub.curOneOnOneTime, DFCGM.current.PRIVORAPlayerClub.totalOneOnOneTime);
        string userId = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        string key = string.Format("{0}_PRIVORAOneOnOneData", userId);
        var data = PRIVORADiskDataFactory.createFromDisk<PRIVORAOneOnOneData>(key);
        // The lineup effect shows when nothing is stored yet or the stored date is before today's
        // server date, e.g. stored on day D and server now on day D+1 gives Compare > 0.
        if (data == null || System.DateTime.Compare(DFCGM.current.PRIVORAPlayerClub.serverTime.Date, System.DateTime.Parse(data.lastShowTime).Date) > 0) {
            lineUpButtonFx_.SetActive(true);
        } else {
            lineUpButtonFx_.SetActive(false);
        }

        // The sign-up button is darkened when today's uses are spent or the match has not started,
        // the same cases BattleClick rejects.
        if (DFCGM.current.PRIVORAPlayerClub.curOneOnOneTime >= DFCGM.current.PRIVORAPlayerClub.totalOneOnOneTime || (matchItemInfo != null && matchItemInfo.state == 0)) {
            signUpBtn_.image.color = Color.black;
        } else {
            signUpBtn_.image.color = Color.white;
        }
        //更新匹配信息
        onDataChanged();
    }

    /// <summary>
    /// Stops any running countdown first, so a reload during a countdown replaces it instead of
    /// adding a second one.
    /// </summary>
    public void CountDown(string name, int countDowntime) {
        if (AllCountDownTime_ != null) {
            StopCoroutine(AllCountDownTime_);
        }
        AllCountDownTime_ = CountDownTime(name, countDowntime);
        StartCoroutine(AllCountDownTime_);
    }



    public virtual IEnumerator CountDownTime(string name, int countDowntime) {
        countdownTxt.transform.parent.gameObject.SetActive(true);
        // Counts down to 0 inclusive, so a start of 30 updates the text 31 times, one second
        // apart.
        while (countDowntime >= 0) {
            countdownTxt.text = string.Format("{0}{1}", name, CCMath.TimeSecondToDDHHMMSS(countDowntime));
            countDowntime--;
            yield return new WaitForSeconds(1);
        }
        countdownTxt.text = "";
        countdownTxt.transform.parent.gameObject.SetActive(false);

        // When time runs out the whole data load repeats; if the item is still in state 0 with
        // time left, that load starts a new countdown.
        if (IELoadData_ != null) {
            StopCoroutine(IELoadData_);
        }
        IELoadData_ = IELoadData();
        StartCoroutine(IELoadData_);
    }

    private void onDataChanged() {
        if (reloadPKIEnumerator_ != null) {
            StopCoroutine(reloadPKIEnumerator_);
        }
        reloadPKIEnumerator_ = IEPkLoad();
        StartCoroutine(reloadPKIEnumerator_);
    }

    private IEnumerator IEPkLoad() {
        //移除之前的Item
        UIDFCExtend.PRIVORARemoveAllChildren(pkConter_);
        // A null PK array shows the tip and leaves the list empty; an empty array still reaches
        // Init with 0.
        if (DFCGM.current.PRIVORAPlayerClub.oneOnOnePkInfos == null) {
            pkTip_.gameObject.SetActive(true);
            yield break;
        } else {
            pkTip_.gameObject.SetActive(false);
        }

        if (setPkSlider) {
            setPkSlider = false;
            pkScrollbar_.value = 1;
        }

        UIDFCExtend.PRIVORARemoveAllChildren(pkWarpContent.content);
        // The callback is set before Init so the warp content can fill each item it creates by
        // index.
        pkWarpContent.onInitializeItem = onPkInitializeItem;
        pkWarpContent.Init(DFCGM.current.PRIVORAPlayerClub.oneOnOnePkInfos.Length);
    }

    private void onPkInitializeItem(GameObject go, int dataIndex) {
        go.transform.GetComponent<PRIVORAOneOnOnePKListItem>().LoadData(DFCGM.current.PRIVORAPlayerClub.oneOnOnePkInfos[dataIndex]);
    }

    private IEnumerator IELoadRankData() {
        var wrapper = new PRIVORAGetOneOnOneRankListWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) yield break;
        wrapper.syncToMemory();
        rankInfoList = wrapper.rankList;
        selfRankInfo = wrapper.clubRankInfo;
        // Rank data is also kept in fields so onInitializeItem can read selfRankInfo.
        Load(rankInfoList, selfRankInfo);
    }

    private void Load(PRIVORAOneOnOneClub[] rankInfoList, PRIVORAOneOnOneClub selfRankInfo) {
        if (reloadQualiyingIEnumerator_ != null) {
            StopCoroutine(reloadQualiyingIEnumerator_);
        }
        reloadQualiyingIEnumerator_ = IELoad(rankInfoList, selfRankInfo);
        StartCoroutine(reloadQualiyingIEnumerator_);
    }

    private IEnumerator IELoad(PRIVORAOneOnOneClub[] rankInfoList, PRIVORAOneOnOneClub selfRankInfo) {
        //移除之前的Item
        UIDFCExtend.PRIVORARemoveAllChildren(conter_);

        // The tip shows only when the player has a negative rank and the server list is empty.
        if (selfRankInfo.rank < 0 && rankInfoList.Length < 1) {
            tip_.gameObject.SetActive(true);
            yield break;
        } else {
            tip_.gameObject.SetActive(false);
        }

        List<PRIVORAOneOnOneClub> tmpList = new List<PRIVORAOneOnOneClub>();
        // The player's own row goes first only when rank is above zero; onInitializeItem relies on
        // index 0 being that row in that case.
        if (selfRankInfo.rank > 0) {
            tmpList.Add(selfRankInfo);
        }
        for (int i = 0; i < rankInfoList.Length; i++) {
            tmpList.Add(rankInfoList[i]);
        }
        allOneOnOneRankList = tmpList.ToArray();

        if (setRankSlider) {
            setRankSlider = false;
            scrollbar_.value = 1;
        }

        UIDFCExtend.PRIVORARemoveAllChildren(warpContent.content);
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(allOneOnOneRankList.Length);
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    private void onInitializeItem(GameObject go, int dataIndex) {
        var rankitem = go.transform.GetComponent<PRIVORAOneOnOneSmallRankItem>();
        rankitem.load(allOneOnOneRankList[dataIndex], false);
        // The first row is loaded again with the true flag when it is the player's own entry.
        if (dataIndex == 0 && selfRankInfo.rank > 0) {
            rankitem.load(allOneOnOneRankList[dataIndex], true);
        }
    }

    //报名
    private void BattleClick() {
        // Checks run in order: pending request, match not started, daily uses spent, already
        // waiting in a queue; each shows a message and stops.
        if (isClick) { return; }
        if (matchItemInfo != null) {
            if (matchItemInfo.state == 0) {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛尚未开始，请耐心等待！"), 1.5f);
                return;
            }
        }
        if (DFCGM.current.PRIVORAPlayerClub.curOneOnOneTime >= DFCGM.current.PRIVORAPlayerClub.totalOneOnOneTime) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("今日比赛次数已用完！"), 1.5f);
            return;
        }
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait) {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要退出排位才能参加1V1单挑赛！"), 1.5f);
            return;
        }

        CMM.current.playSoundEffect("Audio/hitButton");
        string content = string.Format(DFCI.DFClocalize("确定要参加1V1单挑赛?"));
        // The server request starts only after the player confirms the dialog.
        CMM.current.ui.showPRIVORAScale<PRIVORAConfirmBoard>("Prefabs/Common/", content, "").OnConfirm = () =>
        {
            StartCoroutine(IEBattle());
        };
    }

    private IEnumerator IEBattle() {
        // isClick stays set only while the start-matching request is in flight and is cleared on
        // every exit path.
        isClick = true;
        var wrapper = new PRIVORAStartMatchingWrapper();
        wrapper.matchType = PRIVORAGameMatchType.OneOnOne;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            isClick = false;
            yield break;
        }
        wrapper.syncToMemory();
        // A non-negative result marks the club as waiting, which makes later sign-up clicks stop
        // at the isQualifyWait check, and opens the player info board without its back button.
        if (wrapper.signUpResult >= 0) {
            isClick = false;
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = true;
            CMM.current.ui.showPRIVORAScale<PRIVORAOneOnOnePlayerInfoBorad>("Prefabs/UI/Hotspot/OneOnOne/").HideBackBtn();
        } else {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("匹配失败"), 1.5f);
            isClick = false;
        }
        isClick = false;

    }

    private void closeClick() {
        if (isCloseClick) { return; }
        // Music switches right away, but the board closes only after the close request succeeds;
        // on a server error the flag is cleared so the player can try again.
        isCloseClick = true;
        CMM.current.playBackgroudMusic("Audio/Home/community");
        StartCoroutine(IEClose());
    }

    public IEnumerator IEClose() {
        var wrapper = new PRIVORACloseOneOnOneWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError) {
            isCloseClick = false;
            yield break;
        }
        wrapper.syncToMemory();
        UIDFCExtend.PRIVORAClose(transform, true);
        isCloseClick = false;
    }

    public void RuleClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        var go = CMM.current.ui.showPRIVORAScale<PRIVORARuleBoard>("Prefabs/Common/");
        // The rule type is loaded before the title is set on the opened rule board.
        go.load(PRIVORARuleType.PRIVORAOneOnOne);
        go.setTitleText(DFCI.DFClocalize("1V1单挑赛规则"));
    }

    private void RankClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showScale<PRIVORARankBoard>("Prefabs/UI/Rank/").initBoard(PRIVORARankType.PRIVORARankOneOnOne);
    }

    //阵容
    private void LineupClick() {
        if (isClick) { return; }
        CMM.current.playSoundEffect("Audio/hitButton");
        var board = CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");
        // Awake sets matchType to OneOnOne, so this normally picks the one-on-one lineup type.
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.OneOnOne) {
            board.SetLineUpType(PRIVORALineUpType.OneOnOneNormal);
        }
        // Hiding the effect and saving today's server time keeps it hidden until the server date
        // moves past the stored date.
        lineUpButtonFx_.SetActive(false);
        string userId = string.Format("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        string key = userId + "_" + "PRIVORAOneOnOneData";

        PRIVORAOneOnOneData data = PRIVORADiskDataFactory.createFromDisk<PRIVORAOneOnOneData>(key);
        if (data == null) {
            data = new PRIVORAOneOnOneData();
        }
        // The value is stored as server time text and read back with DateTime.Parse in IELoadData,
        // so both sides must use the same format. The key here matches the one in IELoadData:
        // "{channelId}_{areaId}_{accountId}_PRIVORAOneOnOneData".
        data.lastShowTime = DFCGM.current.PRIVORAPlayerClub.serverTime.ToString();
        data.saveResponse(userId);
    }

    public void RewardClick() {
        // Does nothing until IELoadData has stored a successful info wrapper.
        if (wrapper_ == null) { return; }
        CMM.current.ui.showPRIVORAScale<PRIVORAOneOnOneRewardTip>("Prefabs/UI/Hotspot/OneOnOne/").LoadData(wrapper_.winReward, wrapper_.loseReward);
    }

    void OnDestroy() {
        // Guards against the game manager or club being gone when the board is destroyed, such as
        // at shutdown.
        if (DFCGM.IsAlive && DFCGM.current.PRIVORAPlayerClub != null) {
            DFCGM.current.PRIVORAPlayerClub.removePushEventListener("notifyOneOnOnePkInfo");
        }
    }
}
