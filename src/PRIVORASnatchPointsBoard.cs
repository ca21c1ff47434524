/*
 * Shows a points-contest board. LoadData fills the rule text, the match button label and a
 * countdown from one match item, then fetches the ranking and reward list from the server. When
 * the countdown ends, Refresh either closes the board (state 2) or fetches all match items again
 * and reloads the one with the same activityId. The match button checks the item state and a
 * shared queue flag, then asks the server to start matching and swaps to the wait board on
 * success. LoadData must run before the buttons are used, since both click paths read info_ or
 * rewardList_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASnatchPointsBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text rule_;
    [SerializeField]
    protected PRIVORARankHomePageGroup rankGroup_;
    [SerializeField]
    protected Text countDowntText;

    [SerializeField]
    protected Button btnMatch_;
    [SerializeField]
    protected Text btnMatchText_;

    [SerializeField]
    protected Button btnReward_;

    /// <summary>
    /// Stays true until Start, so the first OnEnable, which Unity runs before Start, skips loading;
    /// later re-enables reload with the last stored info_.
    /// </summary>
    private bool isFirst = true;

    private PRIVORAMatchItemInfo info_;
    /// <summary>
    /// 奖励信息
    /// </summary>
    private PRIVORASnatchPointsReward[] rewardList_;

    void OnEnable()
    {
        if (!isFirst)
        {
            LoadData(info_);
        }
    }

    void Start()
    {
        isFirst = false;
        btnMatch_.onClick.AddListener(MatchButtonClick);
        btnReward_.onClick.AddListener(RewardButtonClick);
    }

    public void LoadData(PRIVORAMatchItemInfo info)
    {
        info_ = info;
        PRIVORARuleMemo memo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1007);
        rule_.text = memo.memo;
        btnMatchText_.text = (info.state == 2 ? "比赛结束" : "开始比赛");
        // Seconds left until info_.timer by the server clock; a timer 90 s ahead gives 90, and
        // zero or less starts no countdown.
        int cTime = (int)(info_.timer - DFCGM.current.PRIVORAPlayerClub.serverCurrentTime).TotalSeconds;
        if (cTime > 0)
        {
            CountDown(countDowntText, info_.timerName, cTime, param => { Refresh(); });
        }
        StartCoroutine(LoadRankData());
    }

    public void Refresh()
    {
        if(info_.state == 2)
        {
            UIDFCExtend.PRIVORAClose(transform, true);
        }
        else
        {
            // Items that have not ended are fetched again so the new state and timer replace the
            // stale ones.
            StartCoroutine(RefreshData());
        }
    }

    private IEnumerator RefreshData()
    {
        var wrapper = new PRIVORAGetAllMatchItemsWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            // On a server error the board keeps showing its current data.
            yield break;
        }
        wrapper.syncToMemory();
        // The fresh list is also stored globally, so other code sees the same match items.
        PRIVORASingleton<PRIVORAGlobalVariable>.current.SetSysDiskActiveHotsPotData(wrapper.matchItems);
        // If no item has the same activityId, nothing is reloaded.
        for (int i = 0, icnt = wrapper.matchItems.Length; i < icnt; ++i)
        {
            if (wrapper.matchItems[i].activityId == info_.activityId)
            {
                LoadData(wrapper.matchItems[i]);
                break;
            }
        }
    }

    protected IEnumerator LoadRankData()
    {
        var wrapper = new PRIVORAGetSnatchPointsRank();
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
            yield break;
        wrapper.syncToMemory();
        // Stays null until this succeeds; RewardButtonClick relies on that to show a waiting
        // message instead of the reward board.
        rewardList_ = wrapper.rankRewards;

        //排行榜
        PRIVORAHomePageRankData[] rankInfos = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORASnatchPointsInfo>(wrapper.rankList, null, true, 12);
        rankGroup_.load(9, rankInfos, true, false);
    }

    void RewardButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (rewardList_ != null)
        {
            var rewardBoard = CMM.current.ui.show<PRIVORASocietyWarRewardBoard>("Prefabs/UI/Hotspot/SocietyWar/");
            rewardBoard.Load(DFCI.DFClocalize("抢分大战奖励"), rewardList_);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("获取数据中......"), 1.5f);
        }
    }

    /// <summary>
    /// Blocks a second match request while one is in flight; every failure path clears it, and
    /// success leaves it set because the board closes.
    /// </summary>
    bool isClick = false;

    void MatchButtonClick()
    {
        if (info_.state == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛未开始请耐心等待"), 1.5f);
            return;
        }
        if (info_.state == 2)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛已经结束！"), 1.5f);
            return;
        }

        if (isClick)
        {
            return;
        }
        isClick = true;

        // Already queued elsewhere, so the guard is released before returning.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中"), 1.5f);
            isClick = false;
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        // Set on the shared club before the coroutine starts, because IErankClick reads it from
        // there.
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Qualify;
        StartCoroutine(IErankClick());
    }

    IEnumerator IErankClick()
    {
        var wrapper = new PRIVORAStartMatchingWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return this.StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isClick = false;
            yield break;
        }
        wrapper.syncToMemory();

        // A non-negative signUpResult counts as success; a negative one shows a failure message
        // and re-enables the button.
        if (wrapper.signUpResult >= 0)
        {
            // Set so a later click on any board is refused by the queue check in MatchButtonClick.
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = true;
            CMM.current.ui.show<PRIVORAQualifyWaitBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
            UIDFCExtend.PRIVORAClose(transform, true);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("匹配失败"), 1.5f);
            isClick = false;
        }
    }
}
