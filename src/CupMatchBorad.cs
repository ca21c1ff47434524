/*
 * Runs the cup match preliminary-round panel. On enable it restores the player's match id, then
 * starts two server requests side by side. One reads the round times and picks a countdown: to the
 * round's start, to its end, or to the next knockout round. The other fills the scroll view with
 * one cell per club and may animate the scroll bar to the player's rank. A 15-second refresh
 * cooldown lasts across closing the panel: OnDisable saves the close time and remaining seconds on
 * the player club, and starttime reads them back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class CupMatchBorad : CCMaskBehaviour
{
    [SerializeField]
    protected Button RecordBtn;
    /*淘汰赛界面*/

    [SerializeField]
    protected Transform content;
    [SerializeField]
    protected Button UpdateBtn;
    [SerializeField]
    protected Text updatatext;
    [SerializeField]
    protected Button UpdateAddBtn;
    [SerializeField]
    protected Text countdownTxt;
    [SerializeField]
    protected Text conditions;
    [SerializeField]
    protected Text cupname;
    [SerializeField]
    protected Text time;
    [SerializeField]
    protected Button RewardBtn;
    [SerializeField]
    protected ScrollRect rect;
    protected DateTime timp;
    /// <summary>
    /// Remaining refresh cooldown in seconds. CountDownTimes only counts it down while it is
    /// between 1 and 15, and OnDisable saves it.
    /// </summary>
    protected int Seconds = 0;
    private CupMatchClub[] cupMatchClub;
    /// <summary>
    /// Passed to every CupRaceCellItem. When false after loading, the list scrolls to the rank
    /// position; when true, scrolling is simply enabled.
    /// </summary>
    private bool haveme = false;
    /// <summary>
    /// Set only when the server returns matchingFlag -1, and cleared again only in Awake and
    /// OnEnable.
    /// </summary>
    private bool islock = false;
    private DateTime begintime;
    private DateTime endtime;
    private DateTime servertime;
    private DateTime nexttime;
    /// <summary>
    /// Shared by CountDowntime and CountDownNext, which each take one second off it per tick.
    /// </summary>
    private int countDowntime;
    /// <summary>
    /// Written by setCurrentSrollValue and read by delaySetValue, so it must be computed before
    /// that coroutine starts.
    /// </summary>
    private float f_scrollValue_;
    [SerializeField]
    protected Scrollbar scrollBar_;
    private bool isOpen;
    /// <summary>
    /// Holds the running cooldown coroutine so CountDown can stop it before starting another;
    /// otherwise two loops would both decrement Seconds.
    /// </summary>
    IEnumerator _countDownTime;
    void Awake()
    {
        UpdateBtn.onClick.AddListener(OnUpdateClick);
        UpdateAddBtn.onClick.AddListener(OnAddClick);
        RecordBtn.onClick.AddListener(RecordClick);
        RewardBtn.onClick.AddListener(RewardClick);
        haveme = true;  
        islock = false;     
    }
    void loadData()
    {
        StartCoroutine(loadCupRaceData());
    }

    //领奖日志 
    private void RewardClick()
    {
        CMM.current.ui.showScale<CupMatchRewardBoard>().LoaData(false);
        CMM.current.playSoundEffect("Audio/hitButton");



    }
    //比赛记录
    private void RecordClick()
    {
        CMM.current.ui.showScale<CupMatchLogBoard>().loadData(false);
        GM.current.playerClub.SaveParticle(transform);
        CMM.current.playSoundEffect("Audio/hitButton");



    }

    IEnumerator loadCupRaceData()
    {
        var req = new getPreCupMatchChallengers();
        req.matchId = GM.current.playerClub.matchId;
        // The request runs as a nested coroutine. On a server error, nothing below runs and the
        // old cells stay in place.
        yield return StartCoroutine(req.sync());
        if (req.hasServerError) yield break;
        req.syncToMemory();
        if (req.matchingFlag == -1)
        {
            islock = true;
        }
        string temstr = "";
        for (int i = 0, j = req.requires.Length; i < j; ++i)
        {
            // One segment per requirement. For example, name "Lv" with min 10 and max 20 gives
            // "Lv：10-20 ", wrapped in red when not qualified.
            string tstr = string.Format("{0}：{1}-{2} ", req.requires[i].name, req.requires[i].min, req.requires[i].max);
            if (req.requires[i].qualified == 0)
            {
                tstr = string.Format("<color=red>{0}</color>", tstr);
            }

            temstr += tstr;
        }
        conditions.text = string.Format("参赛条件：{0}", temstr);
        // A localServerOnly of 0 selects the cross-server suffix; any other value selects the
        // local-server suffix.
        if (GM.current.playerClub.cupMatchSetting.localServerOnly == 0)
        {
            cupname.text = GM.current.playerClub.cupMatchSetting.cupMatchName + "预选赛(跨服)";
        }
        else
        {
            cupname.text = GM.current.playerClub.cupMatchSetting.cupMatchName + "预选赛(本服)";
        }

        time.text = GM.current.playerClub.preCupMatchTimes.ToString(); 
        /*清空重新加载*/
        UIExtend.CCRemoveAllChildren(content);
        // Vertical scrolling stays off until the scroll position is set. If cupMatchClub is null
        // it stays off.
        rect.vertical = false;
        this.cupMatchClub = GM.current.playerClub.cupMatchClub;
        // A round that has not started yet (isOpen), or a non-negative rankPos, forces the
        // scroll-to-rank path. With tmpI left at 0, that path scrolls to the top.
        if (isOpen == true)
        {
            haveme = false;
        }
        int tmpI = 0;
        if (req.rankPos >= 0)
        {
            haveme = false;
            tmpI = req.rankPos;
        }
        if (this.cupMatchClub != null)
        {

            for (int i = 0, j = this.cupMatchClub.Length; i < j; ++i)
            {
                CMM.current.ui.show<CupRaceCellItem>(content).loadData(this.cupMatchClub[i], haveme, islock);
                // Adds one cell per frame rather than all at once.
                yield return new WaitForEndOfFrame();
            }
            if (haveme == false)
            {
                setCurrentSrollValue(tmpI);
                StartCoroutine(delaySetValue());
            }   
            else 
            {
                rect.vertical = true;
            }   
        }

    }
    public void OnUpdateClick()
    {
        timp = System.DateTime.Now;
        haveme = true;      
        loadData();
        
        Seconds = 15;
        UpdateBtn.enabled = false;
        updatatext.text = "15s";
        UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        // Restarts the cooldown loop from 15 seconds, replacing any loop already running.
        CountDown();
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    void OnEnable()
    {
        haveme = true;      
        islock = false;
        // The match id must be restored before both requests read it. The two coroutines run at
        // the same time, so startCounttime may change haveme while the list is still loading.
        setCupMatchAllInfoMatchId();
        StartCoroutine(startCounttime());
        starttime();

        loadData();
    }
    private void setCupMatchAllInfoMatchId()
    {
        string tmpMatchIdStr = PlayerPrefs.GetString("CupMatchAllInfoMatchId");
        // Only overrides when the stored string is non-empty and matchId is -99. Convert.ToInt32
        // throws if the stored text is not a number.
        if (!tmpMatchIdStr.Equals("") && GM.current.playerClub.matchId == -99)
        {
            GM.current.playerClub.matchId = System.Convert.ToInt32(tmpMatchIdStr);
        }

    }
    IEnumerator startCounttime()
    {
        var sgreq = new getCupMatchInfo();
        sgreq.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(sgreq.sync());
        if (sgreq.hasServerError) yield break;
        sgreq.syncToMemory();

        isOpen = false;
        if (sgreq.cupMatchSetting.curRound > 0)
        {
            // Once the knockout round has begun (curRound > 0), this panel closes itself.
            UIExtend.CCClose(transform, true);
        }
        begintime = sgreq.cupMatchSetting.curRoundBeginTime;
        endtime = sgreq.cupMatchSetting.curRoundEndTime;
        servertime = sgreq.cupMatchSetting.serverCurrentTime;
        nexttime = sgreq.cupMatchSetting.nextRoundPreBeginTime;
        TimeSpan begin = begintime - servertime;
        TimeSpan end = endtime - servertime;
        TimeSpan next = nexttime - servertime;
        if (begintime > servertime)
        {
            // Whole seconds; fractions are dropped. For example, 1 day 2h 3m 4s gives 86400 + 7200
            // + 180 + 4 = 93784.
            countDowntime = begin.Days * 24 * 60 * 60 + begin.Hours * 60 * 60 + begin.Minutes * 60 + begin.Seconds;
            isOpen = true;
            StartCoroutine(CountDowntime("预选赛开启倒计时："));

        }
        else if (endtime > servertime)
        {

            countDowntime = end.Days * 24 * 60 * 60 + end.Hours * 60 * 60 + end.Minutes * 60 + end.Seconds;
            StartCoroutine(CountDowntime("预选赛结束倒计时："));
        }
        else
        {
            // Both the start and the end have passed, so refresh is disabled and the countdown
            // targets nextRoundPreBeginTime.
            haveme = false;
            UpdateBtn.enabled = false;
            UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
            countDowntime = next.Days * 24 * 60 * 60 + next.Hours * 60 * 60 + next.Minutes * 60 + next.Seconds;
            StartCoroutine(CountDownNext());
        }
    }

    IEnumerator CountDowntime(string str)
    {

        // Shows values down to 0 and exits at -1, so the block after the loop runs each time the
        // loop finishes. It re-reads the round times and reloads the list.
        while (countDowntime >= 0)
        {
            countdownTxt.text = string.Format("{0}<color=red>{1}</color>", str, CCMath.TimeSecondToDDHHMMSS(countDowntime));
            countDowntime--;
            yield return new WaitForSeconds(1f);

        }
        if (countDowntime <= 0)
        {
            haveme = false;
            StartCoroutine(startCounttime());
            loadData();
            countdownTxt.text = "";
            UpdateBtn.enabled = false;
            UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        }
    }
    //淘汰赛未开始的时候的倒计时
    IEnumerator CountDownNext()
    {
        while (countDowntime >= 0)
        {
            // Same per-second countdown as CountDowntime, but when it finishes it only changes the
            // label and reloads nothing.
            countdownTxt.text = string.Format("本次预选赛已结束\n淘汰赛倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            countDowntime--;
            yield return new WaitForSeconds(1f);
        }
        if (countDowntime <= 0)
        {

            countdownTxt.text = "本次预选赛已结束";

        }
    }

    void OnDisable()
    {
        //记录关闭时间
        GM.current.playerClub.cupRaceTime = DateTime.Now;
        GM.current.playerClub.cupRaceSeconds = Seconds;
    }

    void starttime()
    {
        timp = System.DateTime.Now;
        System.TimeSpan tp = timp - GM.current.playerClub.cupRaceTime;
        // Days are ignored. For example, closing 5s ago with 12 saved gives Seconds 7, a disabled
        // button and the label "7s".
        int tmpSeconds = tp.Hours * 3600 + tp.Minutes * 60 + tp.Seconds;
        if (tmpSeconds <= GM.current.playerClub.cupRaceSeconds)
        {
            Seconds = GM.current.playerClub.cupRaceSeconds - tmpSeconds;
            UpdateBtn.enabled = false;
            updatatext.text = Seconds.ToString() + "s";
            UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        }
        else
        {
            Seconds = 0;
        }


        // Either continues the remaining cooldown or, when Seconds is 0, at once resets the button
        // to its "刷新" state.
        CountDown();


    }



    void CountDown()
    {
        if (_countDownTime != null)
            StopCoroutine(_countDownTime);
        _countDownTime = CountDownTimes();
        StartCoroutine(_countDownTime);
    }
    IEnumerator CountDownTimes()
    {
        // Each pass decrements, waits one second, then updates the label. Starting from 15, the
        // label reads "14s" after one second and "0s" after fifteen.
        while (Seconds > 0 && Seconds <= 15)
        {
            Seconds -= 1;
            yield return new WaitForSeconds(1f);
            updatatext.text = Seconds.ToString() + "s";

        }
        // After the loop Seconds is at most 0 or above 15; either way the button is re-enabled and
        // Seconds is zeroed.
        if (Seconds > 15 || Seconds <= 0)
        {

            UpdateBtn.image.color = new Color(1f, 1f, 1f);
            updatatext.text = "刷新";
            UpdateBtn.enabled = true;
            Seconds = 0;
        }
    }
    //增加次数
    void OnAddClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opens the purchase dialog with the current buy count and the diamond base price from the
        // match settings.
        CMM.current.ui.show<CupMatchTimeTitle>().load(GM.current.playerClub.preCupMatchBuyTimes, false, GM.current.playerClub.cupMatchSetting.buyTimeDiamondBase, false);
    }
    public void UpdataTime()
    {
        StartCoroutine(OnUpdataTime());
    }

    IEnumerator OnUpdataTime()
    {
        var req = new getCupMatchInfo();
        req.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(req.sync());
        if (req.hasServerError) yield break;
        req.syncToMemory();
        // Re-fetches the match info so that syncToMemory refreshes preCupMatchTimes before it is
        // shown.
        time.text = GM.current.playerClub.preCupMatchTimes.ToString();

    }
    void setCurrentSrollValue(int tmpI)
    {

        float tmpValue = 0;
        //每一行得高度
        float itemHeight = 86f;
        //滚动布局间距
        float space = 2f;
        //比赛队的总数量
        int tmpNum = cupMatchClub.Length;
        //我所在的位置 
        float indexVlue = tmpNum - tmpI;
        //滚动布局的高度
        float contentHeightVlue = 420;

        // aaa is the total content height; bbbb is the height from the player's row down to the
        // end of the list. With 20 clubs and rank 5: aaa = 20 × 88 = 1760, bbbb = 15 × 88 = 1320.
        float aaa = tmpNum * itemHeight + space * tmpNum;

        float bbbb = indexVlue * itemHeight + space * indexVlue;

        // If the whole list fits in the 420 viewport, the value is 1 (top). If the player's row
        // lies within the last viewport height, it is 0 (bottom). Otherwise it is interpolated:
        // (1320 − 420) / (1760 − 420) ≈ 0.672.
        if (aaa <= contentHeightVlue)
        {
            tmpValue = 1;

        }
        else if (bbbb < contentHeightVlue)
        {
            tmpValue = 0;

        }
        else
        {
            tmpValue = (bbbb - contentHeightVlue) / (aaa - contentHeightVlue);
        }
        f_scrollValue_ = tmpValue;
    }
    IEnumerator delaySetValue()
    {
        float tmpValue = f_scrollValue_;
        float takeTime = 0;

        // Moves the scroll bar down from 1 by GM.current.deltaTime each frame until it passes the
        // target. A target of 0.672 takes about 0.33s. It then waits 0.1s, snaps to the exact
        // value and unlocks scrolling.
        while ((1 - takeTime) > tmpValue)
        {
            yield return new WaitForEndOfFrame();
            takeTime += GM.current.deltaTime;
            scrollBar_.value = (1 - takeTime);
        }
        yield return new WaitForSeconds(0.1f);
        scrollBar_.value = f_scrollValue_;
        rect.vertical = true;

    }
}
