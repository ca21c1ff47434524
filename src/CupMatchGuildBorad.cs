/*
 * Runs a Unity panel for a guild cup's preliminary round: it shows a countdown to the round's
 * start, end or next stage, lists the challengers, and rate-limits manual refreshes. Each enable
 * restores the match id, starts the schedule query, resumes any saved refresh cooldown and reloads
 * the list, with the schedule and list requests running as separate coroutines. The refresh button
 * starts a 15-second cooldown, whose remaining seconds are stored on the player club when the
 * panel is disabled and resumed on the next enable. When the server reports the player's rank, the
 * list animates to that row once all cells exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJson;

//军团杯预选赛菜单
public class CupMatchGuildBorad : CCMaskBehaviour
{
    [SerializeField] protected Button CloseBtn = null;
    [SerializeField] protected Button RecordBtn = null;
    [SerializeField] protected Transform content = null;
    [SerializeField] protected Button UpdateBtn = null;
    [SerializeField] protected Text updatatext = null;
    [SerializeField] protected Button UpdateAddBtn = null;
    [SerializeField] protected Text countdownTxt = null;
    [SerializeField] protected Text cupname = null;
    [SerializeField] protected Text time = null;
    [SerializeField] protected Button RewardBtn = null;
    [SerializeField] protected Button JoinBtn = null;
    [SerializeField] protected ScrollRect rect = null;

    protected DateTime timp;
    /// <summary>
    /// Remaining refresh cooldown in seconds; the countdown loop only runs while it is between 1
    /// and 15 and resets it to 0 otherwise.
    /// </summary>
    protected int Seconds;
    CupMatchGuildClub[] cupMatchGuildClub;

    /// <summary>
    /// Passed to every cell; it is cleared when a start countdown is running or the server returns
    /// a rank, and a false value triggers the auto-scroll after loading.
    /// </summary>
    bool haveme = true;
    bool islock = false;
    DateTime begintime;
    DateTime endtime;
    DateTime servertime;
    DateTime nexttime;
    int countDowntime;
    /// <summary>
    /// Target scrollbar value computed by setCurrentSrollValue and consumed by delaySetValue.
    /// </summary>
    float f_scrollValue_;
    [SerializeField] protected Scrollbar scrollBar_;

    bool isOpen = false;


    private void Awake()
    {
        UpdateBtn.onClick.AddListener(OnUpdateClick);
        UpdateAddBtn.onClick.AddListener(OnAddClick);
        RecordBtn.onClick.AddListener(RecordClick);
        RewardBtn.onClick.AddListener(RewardClick);
        JoinBtn.onClick.AddListener(JoinBtnClick);

        haveme = true;
        islock = false;
    }

    void loadData()
    {
        StartCoroutine(loadCupRaceData());
    }

    private void JoinBtnClick()
    {
        CMM.current.ui.show<GuildSelectedPlayerBoard>().LoadData(true);
        GM.current.playerClub.SaveParticle(transform);
    }

    private void RewardClick()
    {
        CMM.current.ui.showScale<CupMatchRewardBoard>().LoaData(true);
    }

    /// <summary>
    /// 战况按钮点击
    /// </summary>
    void RecordClick()
    {
        CMM.current.ui.showScale<CupMatchLogBoard>().loadData(true);
        GM.current.playerClub.SaveParticle(transform);
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    //关闭点击
    void CloseClick()
    {
        UIExtend.CCClose(transform, true);
        CMM.current.ui.showScale<CupMatchAllInfoBorad>();
    }

    /// <summary>
    /// Requests the challengers for the current match id, rebuilds the cell list, then either
    /// animates to the player's row or re-enables scrolling; on a server error it stops without
    /// touching the UI.
    /// </summary>
    IEnumerator loadCupRaceData()
    {
        getSocietyPreCupMatchChallengers async = new getSocietyPreCupMatchChallengers();
        async.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(async.sync());

        if (async.hasServerError)
            yield break;
        async.syncToMemory();
        // A matchingFlag of -1 sets islock, which each cell receives; it is cleared again only by
        // Awake and OnEnable.
        if (async.matchingFlag == -1)
        {
            islock = true;
        }
        cupname.text = GM.current.playerClub.cupMatchSetting.cupMatchName + "预选赛";
        //预选赛剩余次数
        time.text = GM.current.playerClub.preCupMatchTimes.ToString();
        UIExtend.CCRemoveAllChildren(content);
        // Vertical scrolling stays off until either the auto-scroll finishes or the list loads
        // without a rank.
        rect.vertical = false;
        cupMatchGuildClub = async.preCupMatchChallengersList;
        int tmpI = 0;
        // isOpen is set by the schedule coroutine, so its value here depends on which request
        // finished first.
        if (isOpen == true)
        {
            haveme = false;
        }
        if (async.rankPos >= 0)
        {
            haveme = false;
            tmpI = async.rankPos;
        }

        if (cupMatchGuildClub != null)
        {
            for (int i = 0, length = cupMatchGuildClub.Length; i < length; i++)
            {
                CMM.current.ui.show<CupMatchGuildCellItem>(content).loadData(cupMatchGuildClub[i], haveme, islock);
                // Cells are added one per frame, so a list of 30 challengers takes about 30 frames
                // to build.
                yield return new WaitForEndOfFrame();
            }
            if (haveme == false)
            {
                // The null check above means an empty array still reaches here; with length 0 the
                // computed target is 1.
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
        // Reloads the list and starts a fresh 15-second cooldown, greying out and disabling the
        // button until CountDownTimes restores it.
        timp = System.DateTime.Now;
        haveme = true;
        loadData();
        Seconds = 15;
        UpdateBtn.enabled = false;
        updatatext.text = Seconds + "s";
        UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        CountDown();

        CMM.current.playSoundEffect("Audio/hitButton");
    }


    private void OnEnable()
    {
        haveme = true;
        islock = false;
        // The match id must be restored before both requests, since each reads playerClub.matchId.
        setCupMatchAllInfoMatchId();

        // 查询开始时间
        StartCoroutine(startCounttime());
        starttime();
        loadData();
    }


    void setCupMatchAllInfoMatchId()
    {
        string matchId = PlayerPrefs.GetString("CupMatchAllInfoMatchId");
        // -99 marks an unset match id; a stored non-numeric string makes Convert.ToInt32 throw a
        // FormatException.
        if (!matchId.Equals("") && GM.current.playerClub.matchId == -99)
        {
            GM.current.playerClub.matchId = Convert.ToInt32(matchId);
        }
    }

    IEnumerator startCounttime()
    {
        getSocietyCupMatchInfo getSocietyCupMatchInfo = new getSocietyCupMatchInfo();
        getSocietyCupMatchInfo.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(getSocietyCupMatchInfo.sync());
        if (getSocietyCupMatchInfo.hasServerError)
            yield break;
        getSocietyCupMatchInfo.syncToMemory();
        isOpen = false; 
        // Any round above 0 closes the panel, but the countdown below is still set up from the
        // same response.
        if (getSocietyCupMatchInfo.cupMatchSetting.curRound > 0)
        {
            UIExtend.CCClose(transform, true);
        }
        begintime = getSocietyCupMatchInfo.cupMatchSetting.curRoundBeginTime;
        endtime = getSocietyCupMatchInfo.cupMatchSetting.curRoundEndTime;
        servertime = getSocietyCupMatchInfo.cupMatchSetting.serverCurrentTime;
        nexttime = getSocietyCupMatchInfo.cupMatchSetting.nextRoundPreBeginTime;

        // Server time picks the phase: before the start it counts down to begintime, before the
        // end to endtime, otherwise to nexttime; the first two callbacks re-run OnEnable to reload
        // everything.
        if(begintime>servertime)
        {
            TimeSpan ts = begintime - servertime;
            countDowntime = (int)ts.TotalSeconds;

            isOpen = true;
            CountDown(countdownTxt, "预选赛开始倒计时：", countDowntime, (param) =>
            {
                OnEnable();
            });
        }
        else if(endtime>servertime)
        {
            TimeSpan ts = endtime - servertime;
            countDowntime = (int)ts.TotalSeconds;

            CountDown(countdownTxt, "预选赛结束倒计时：", countDowntime, (param) =>
            {
                OnEnable();
            });
        }
        else
        {
            TimeSpan ts = nexttime - servertime;
            // After the round ends, refresh is disabled without a cooldown, and the countdown's
            // callback closes the panel.
            haveme = false;
            UpdateBtn.enabled = false;
            UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
            countDowntime = (int)ts.TotalSeconds;

            CountDown(countdownTxt, "本次预选赛已结束\n淘汰赛倒计时：", countDowntime, (param) =>
            {
                UIExtend.CCClose(transform, true);
            });
        }
    }

    private void OnDisable()
    {
        // Saves when the cooldown was left and how much remained, so starttime can resume it on
        // the next enable.
        GM.current.playerClub.cupRaceTime = System.DateTime.Now;
        GM.current.playerClub.cupRaceSeconds = Seconds;
    }

    void starttime()
    {
        timp = System.DateTime.Now;

        TimeSpan timespan = timp - GM.current.playerClub.cupRaceTime;
        // Days are ignored: disabled at 10:00:00 with 12 s left and re-enabled at 10:00:05 gives
        // second = 5, so Seconds = 7 and the button shows "7s".
        int second = timespan.Hours * 3600 + timespan.Minutes * 60 + timespan.Seconds;
        if (second <= GM.current.playerClub.cupRaceSeconds)
        {
            Seconds = GM.current.playerClub.cupRaceSeconds - second;
            UpdateBtn.enabled = false;
            updatatext.text = Seconds + "s";
            UpdateBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        }
        else
        {
            Seconds = 0;
        }
        CountDown();
    }


    void CountDown()
    {
        // Stops any running cooldown loop first, so only one loop ever decrements Seconds.
        if (_countDownTime != null)
            StopCoroutine(_countDownTime);
        _countDownTime = CountDownTimes();
        StartCoroutine(_countDownTime);
    }

    private IEnumerator _countDownTime;
    IEnumerator CountDownTimes()
    {
        // The value is decremented before the wait: starting from 15, the first label update after
        // one second reads "14s".
        while (Seconds > 0 && Seconds <= 15)
        {
            Seconds--;
            yield return new WaitForSeconds(1f);
            updatatext.text = Seconds + "s";
        }
        // Reached when the count hits 0 or was never in range (for example 20); both cases
        // re-enable the button and show "刷新".
        if (Seconds > 15 || Seconds <= 0)
        {
            UpdateBtn.image.color = new Color(255f / 255, 255f / 255, 255f / 255);
            updatatext.text = "刷新";
            UpdateBtn.enabled = true;
            Seconds = 0;
        }
    }

    void OnAddClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        CMM.current.ui.show<CupMatchTimeTitle>().load(GM.current.playerClub.preCupMatchBuyTimes, false, GM.current.playerClub.cupMatchSetting.buyTimeDiamondBase, true);
    }

    public void UpdataTime()
    {
        StartCoroutine(OnUpdataTime());
    }
    IEnumerator OnUpdataTime()
    {
        getSocietyCupMatchInfo async = new getSocietyCupMatchInfo();
        async.matchId = GM.current.playerClub.matchId;
        yield return StartCoroutine(async.sync());
        if (async.hasServerError)
            yield break;
        async.syncToMemory();
        time.text = GM.current.playerClub.preCupMatchTimes.ToString();
    }

    void setCurrentSrollValue(int tmpI)
    {
        float tmpS = 0.0f;
        // Each row takes 86 + 2 = 88 units and the view is 420. With 10 rows and rank 3: total =
        // 880, current = 7 × 88 = 616, value = (616 − 420) / (880 − 420) ≈ 0.426.
        float tmpW = 86;
        float padding = 2;
        int tmpLength = cupMatchGuildClub.Length;
        float tmpR = tmpLength - tmpI;
        float scrollViewH = 420f;
        float total = tmpLength * (tmpW + padding);
        float current = tmpR * (tmpW + padding);
        if (total <= scrollViewH)
        {
            tmpS = 1;
        }
        else if (current < scrollViewH)
        {
            tmpS = 0;
        }
        else
        {
            tmpS = (current - scrollViewH) / (total - scrollViewH);
        }
        this.f_scrollValue_ = tmpS;
    }

    IEnumerator delaySetValue()
    {
        float tmpS = this.f_scrollValue_;
        float tmpA = 0;
        // Slides the scrollbar down from 1 by accumulated GM.current.deltaTime per frame until it
        // passes the target; for 0.426 that takes about 0.574 of accumulated delta.
        while(1 - tmpA > tmpS)
        {
            yield return new WaitForEndOfFrame();
            tmpA = tmpA + GM.current.deltaTime;
            scrollBar_.value = 1 - tmpA;
        }
        // After a short pause, sets the exact target to undo any overshoot from the last step,
        // then unlocks dragging.
        yield return new WaitForSeconds(0.1f);
        scrollBar_.value = this.f_scrollValue_;
        rect.vertical = true;
    }
}
