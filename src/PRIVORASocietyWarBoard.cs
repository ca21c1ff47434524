/*
 * Drives a society-war panel. Loading a match item fills in the rule text, the match button label,
 * a countdown that calls Refresh when it fires, and a rank list fetched by coroutine. Refresh
 * closes the panel when the item's state is 2. Otherwise it re-fetches all match items and reloads
 * the one with the same activityId. The match button, guarded by isClick, requests a qualifying
 * match and on success opens the wait board and closes this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PRIVORASocietyWarBoard : PRIVORAMaskBehaviour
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
    PRIVORAMatchItemInfo info_;
    PRIVORASocietyWarReward[] rewardList_;
    /// <summary>
    /// isFirst stays true until Start runs, so an OnEnable that comes before Start skips LoadData
    /// while info_ is still unset.
    /// </summary>
    bool isFirst = true, isClick;

    void OnEnable()
    {
        // Later re-enables reload from the last stored info_, so LoadData must have run once
        // before the panel is disabled.
        if (!isFirst)
        {
            LoadData(info_);
        }
    }

    private void Start()
    {
        isFirst = false;
        btnMatch_.onClick.AddListener(MatchButtonClick);
        btnReward_.onClick.AddListener(RewardButtonClick);
    }

    public void LoadData(PRIVORAMatchItemInfo info)
    {
        info_ = info;
        var memo = PRIVORAEntityFactory.create<PRIVORARuleMemo>(1006);
        rule_.text = memo.memo;
        btnMatchText_.text = info.state == 2 ? "比赛结束" : "开始比赛";
        // This is the seconds left until info_.timer by server time. A timer 90 seconds ahead
        // gives 90 and starts a countdown; a past timer gives zero or less and starts none.
        int time = (int)(info_.timer - DFCGM.current.PRIVORAPlayerClub.serverCurrentTime).TotalSeconds;
        if(time>0)
        {
            var timerName = info_.timerName + " ";
            CountDown(countDowntText, timerName, time, (param)=> { Refresh();});
        }

        StartCoroutine(LoadRankData());
    }

    public void Refresh()
    {
        if (info_.state == 2)
        {
            UIDFCExtend.PRIVORAClose(transform);
            return;
        }
        StartCoroutine(RefreshData());
    }

    IEnumerator RefreshData()
    {
        PRIVORAGetAllMatchItemsWrapper wrapper = new PRIVORAGetAllMatchItemsWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        PRIVORASingleton<PRIVORAGlobalVariable>.current.SetSysDiskActiveHotsPotData(wrapper.matchItems);
        for (int i = 0, imax = wrapper.matchItems.Length; i < imax; i++)
        {
            // Only the first item with a matching activityId is reloaded. If none matches, the
            // panel keeps its current data.
            if(wrapper.matchItems[i].activityId == info_.activityId)
            {
                LoadData(wrapper.matchItems[i]);
                break;
            }
        }

    }

    protected IEnumerator LoadRankData()
    {
        PRIVORAGetSocietyWarRank wrapper = new PRIVORAGetSocietyWarRank();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();
        // rewardList_ stays null until this succeeds, and RewardButtonClick then shows a waiting
        // message instead of the reward board.
        rewardList_ = wrapper.rankRewards;
        var rankDisplays = DFCGM.current.PRIVORAPlayerClub.GetHomePageRankData<PRIVORASocietyWarInfo>(wrapper.rankList,null,true);
        rankGroup_.load((int)RankCate.SOCIETYWAR, rankDisplays, true);
    }

    void RewardButtonClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (rewardList_ != null)
        {
            CMM.current.ui.show<PRIVORASocietyWarRewardBoard>("Prefabs/UI/Hotspot/SocietyWar/").Load("公会大战奖励", rewardList_);
        }
        else
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("获取数据中......"));
    }

    void MatchButtonClick()
    {
        if(info_.state == 0)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛未开始请耐心等待"));
            return;
        }

        if(info_.state == 2)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛已经结束"));
            return;
        }

        // isClick is cleared on every failure path so the button works again. On success it stays
        // set because the panel closes.
        if (isClick) return;

        isClick = true;
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已经在排位中"));
            isClick = false;
            return;
        }
        CMM.current.playSoundEffect("Audio/hitButton");
        DFCGM.current.PRIVORAPlayerClub.matchType = PRIVORAGameMatchType.Qualify;
        StartCoroutine(IErankClick());
    }

    IEnumerator IErankClick()
    {
        PRIVORAStartMatchingWrapper wrapper = new PRIVORAStartMatchingWrapper();
        wrapper.matchType = DFCGM.current.PRIVORAPlayerClub.matchType;
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isClick = false;
            yield break;
        }
        wrapper.syncToMemory();
        // A non-negative signUpResult counts as success. Setting isQualifyWait makes later clicks
        // stop at the isQualifyWait check.
        if (wrapper.signUpResult >= 0)
        {
            DFCGM.current.PRIVORAPlayerClub.isQualifyWait = true;
            CMM.current.ui.show<PRIVORAQualifyWaitBoard>("Prefabs/UI/Lineup/",CMM.current.uiStay.transform);
            UIDFCExtend.PRIVORAClose(transform);
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("匹配失败"));
            isClick = false;
        }
    }
}
