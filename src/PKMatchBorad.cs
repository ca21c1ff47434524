/*
 * Shows the PK match screen, switching between a challenge ranking list and a match schedule
 * according to the phase the server reports. Every enable fetches fresh data, which fills the
 * header numbers, picks the list and starts a countdown. When that countdown finishes it fetches
 * again, so the view follows each phase change. Both lists are virtualised through UIWarpContent,
 * whose item callbacks index the arrays kept from the last fetch, and the scroll position carries
 * over between refreshes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PKMatchBorad : CCMaskBehaviour {

    [SerializeField]
    protected Button RankBtn;
    [SerializeField]
    protected Button RuleBtn;
    [SerializeField]
    protected Button RechargeBtn;
    [SerializeField]
    protected Text WorldRanText;
    [SerializeField]
    protected Text titleTxt_;
    [SerializeField]
    protected Text countdownTxt; 
    [SerializeField]
    protected Text goldenAwardsNumber;

    [SerializeField]
    protected GameObject ranklistObj;
    [SerializeField]
    protected UIWarpContent rankwarpContent;
    [SerializeField]
    protected Scrollbar rankScrollbar;

    [SerializeField]
    protected GameObject scheduleObj;
    [SerializeField]
    protected UIWarpContent schedulewarpContent;
    [SerializeField]
    protected Text bonusText;
    [SerializeField]
    protected Text dayRankText;
    [SerializeField]
    protected Text notitle;
    [SerializeField]
    protected Scrollbar scheduleScrollbar;
    [SerializeField]
    protected Button CloseBtn;
    private PKMatchBattleInfo[] rankList;
    private PKMatchScheduleInfo[] scheduleList;
    /// <summary>
    /// Server phase from the last fetch: 0 and 2 show the ranking and anything else shows the
    /// schedule, while 3 also changes how schedule items load.
    /// </summary>
    private int state_;
    /// <summary>
    /// Runs on every activation, so reopening the board always refetches.
    /// </summary>
    void OnEnable()
    {
        updateData();
    }
    void Start()
    {
        RankBtn.onClick.AddListener(RankBtnClick);
        RuleBtn.onClick.AddListener(RuleBtnClick);
        RechargeBtn.onClick.AddListener(RechargeBtnClick);
        CloseBtn.onClick.AddListener(CloseClick);
        rankScrollbar.value = scrollBarLastValue;
        CMM.current.playBackgroudMusic("Audio/topSpeedMatchBGMusic");
    }

    void CloseClick()
    {
        CMM.current.playBackgroudMusicFestival();
    }

    public void updateData() {
        StartCoroutine(loadData());
    }
    IEnumerator loadData() 
    {
        getLocalServerRankOrSchedule sync = new getLocalServerRankOrSchedule();
        yield return StartCoroutine(sync.sync());
        if (sync.hasServerError) yield break;
        sync.syncToMemory();

        // Seconds left until endTime by server clock, e.g. an endTime five minutes past
        // serverCurrentTime gives 300; it is only used while endTime is still ahead.
        int time = (int)(sync.endTime - sync.serverCurrentTime).TotalSeconds;
        WorldRanText.text = GM.current.playerClub.worldRank.ToString();
        bonusText.text = sync.winGoldenAwardsDay.ToString();
        dayRankText.text = sync.dayRank.ToString();
        goldenAwardsNumber.text = GM.current.playerClub.goldenAwardsNumber.ToString();
        state_ = sync.state;
        if (sync.state == 0 || sync.state==2)
        {
           // Entries with a higher state value come first.
           rankList = sync.rankArray.OrderByDescending(a => a.state).ToArray();
            // Saves the current scroll position before the list is rebuilt, so loadBarInfo can
            // restore it.
            scrollBarLastValue = rankScrollbar.value;
            if (sync.state == 0 && sync.endTime > sync.serverCurrentTime)
            {
                // When the countdown runs out the board refetches and lands in the next phase's
                // view.
                CountDown(countdownTxt, "约战结束倒计时：", time, (param) => {
                    updateData();
                });
            }
            else if (sync.state == 2 && sync.endTime > sync.serverCurrentTime)
            {
                CountDown(countdownTxt, "约战开始倒计时：", time, (param) => {
                    updateData();
                });
            }
            LoadRankData();
        }
        else
        {
            scheduleList = sync.scheduleArray;
            scrollBarLastValue = scheduleScrollbar.value;
            // State 3 counts down to the match start; other schedule states count down to its end,
            // or show that it is over once endTime has passed.
            if (sync.endTime > sync.serverCurrentTime && sync.state == 3)
            {
                CountDown(countdownTxt, "比赛开始倒计时：", time, (param) => {
                    updateData();
                });
            }
            else if (sync.endTime > sync.serverCurrentTime)
            {
                CountDown(countdownTxt, "比赛结束倒计时：", time, (param) => {
                    updateData();
                });
            }
            else
            {
                countdownTxt.text = "比赛已结束";
            }
            LoadScheduleData();
        }
    }
    /// <summary>
    /// Scroll position shared by both lists; the starting value 1 skips the restore step in
    /// loadBarInfo.
    /// </summary>
    float scrollBarLastValue = 1;
    void RechargeBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showScale<RechargeGoldenAwardsBoard>();
    }
    void RankBtnClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.showScale<RankBoard>().btnPKMatchClick_click();
    }

    void RuleBtnClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var rule = CMM.current.ui.show<LeagueRule>();
        rule.load(RuleType.PKMatch);
        rule.setTitleText("PK赛规则");
    }
    void LoadRankData() {
        // Removes the old rows before Init lays out rankList.Length rows, each filled through
        // rankonInitializeItem.
        rankwarpContent.content.CCRemoveAllChildren();
        ranklistObj.gameObject.SetActive(true);
        scheduleObj.gameObject.SetActive(false);
        titleTxt_.text = "约战";
        rankwarpContent.onInitializeItem = rankonInitializeItem;
        rankwarpContent.Init(rankList.Length);
        StartCoroutine(loadBarInfo(rankScrollbar));
    }
    void rankonInitializeItem(GameObject go, int dataIndex)
    {
        go.transform.GetComponent<PKMatchItemInfo>().loadData(rankList[dataIndex]);
    }
    IEnumerator loadBarInfo(Scrollbar bar)
    {
        // For a saved position below 1, it waits a frame for the rebuilt content, sets a value
        // 0.01 off, and a frame later sets the saved one, so the final assignment differs from the
        // current value; at 1 it simply sets 1.
        if (scrollBarLastValue < 1)
        {
            yield return new WaitForEndOfFrame();
            bar.value = scrollBarLastValue + 0.01f;
            yield return new WaitForEndOfFrame();
            bar.value = scrollBarLastValue;
        }
        else
        {
            bar.value = 1;
        }
    }
    void LoadScheduleData()
    {
        schedulewarpContent.content.CCRemoveAllChildren();
        ranklistObj.gameObject.SetActive(false);
        scheduleObj.gameObject.SetActive(true);
        titleTxt_.text = "赛程";
        // The empty-state label shows only when the schedule has no entries.
        notitle.gameObject.SetActive(scheduleList.Length == 0);
        schedulewarpContent.onInitializeItem = scheduleonInitializeItem;
        schedulewarpContent.Init(scheduleList.Length);
        StartCoroutine(loadBarInfo(scheduleScrollbar));
        // Outside state 3, the passive-battle flag is cleared both in memory and in PlayerPrefs
        // and saved at once.
        if(state_!=3)
        {
            GM.current.playerClub.isPkPassiveBattle = false;
            PlayerPrefs.SetString("PkPassiveBattle", "0");
            PlayerPrefs.Save();

        }
    }

    void scheduleonInitializeItem(GameObject go, int dataIndex)
    {    
        // Each item is told whether the phase is anything other than 3.
        go.transform.GetComponent<PKMatchBoradItem>().loadData(scheduleList[dataIndex],state_!=3);
    }
}
