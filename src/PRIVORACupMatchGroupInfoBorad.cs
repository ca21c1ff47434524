/*
 * Shows a cup knockout panel for the player's club: the bracket, the round label, a phase
 * countdown, and the join and lineup buttons. loadData, show and reload each start IELoadData.
 * IELoadData fetches the cup settings, builds the bracket prefab chosen by startRound, and picks a
 * countdown phase that it stores in isend. CountDownTime updates the label once per real-time
 * second and, while openMatchCountDown is set, re-checks the join deadline; when it runs out it
 * either reloads or closes the panel. The join path runs joinGameOnClick, then joinCupMatch,
 * OnBattleClick and IEBattle, with isJoinBtnClick and isBattleClick blocking repeat clicks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORACupMatchGroupInfoBorad : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected PRIVORACupGroupItem ChampionBtn;

    [SerializeField]
    protected Text ChampionText;

    [SerializeField]
    protected Text title;

    [SerializeField]
    protected Text Champion;

    [SerializeField]
    protected Button RewardBtn;

    [SerializeField]
    protected Text countdownTxt;

    [SerializeField]
    protected Transform content;

    [SerializeField]
    protected Text round;

    [SerializeField]
    protected GameObject flag;

    [SerializeField]
    protected Text ChampionName;

    [SerializeField]
    protected Button joinGame;

    [SerializeField]
    protected GameObject finalFX;

    [SerializeField]
    protected Button lineupButton;

    [SerializeField]
    protected PRIVORAChatDoubleRowSmallPanel privoRaChatDoubleRowSmallPanel_;

    DateTime begintime;
    DateTime endtime;
    DateTime servertime;
    DateTime nexttime;
    DateTime finishtime;
    /// <summary>
    /// -99 means no countdown has been set yet; OnEnable only restarts the countdown once a real
    /// value exists.
    /// </summary>
    int countDowntime = -99;
    /// <summary>
    /// Phase code: 0 round running, 1 cup finished and closing, 2 round not yet started, 3 round
    /// settling, 4 waiting for the next round; it picks the countdown label and what happens at
    /// zero.
    /// </summary>
    int isend;
    /// <summary>
    /// A single real-time wait reused every tick, so Time.timeScale does not slow the countdown.
    /// </summary>
    WaitForSecondsRealtime waitOneSeconds = new WaitForSecondsRealtime(1f);

    /// <summary>
    /// Only reload tracks its IELoadData here so it can stop a previous run; loadData and show
    /// start runs that are not tracked.
    /// </summary>
    IEnumerator loadTemp;
    /// <summary>
    /// Set when the server reports no waiting match, so a click shows the settling message instead
    /// of joining.
    /// </summary>
    bool isOver;
    /// <summary>
    /// Handle to the running countdown, so CountDown can stop it before starting a new one and only
    /// one ticks at a time.
    /// </summary>
    IEnumerator CountDownTime_;
    /// <summary>
    /// Set once the join deadline has passed; it blocks joining and stops the per-second deadline
    /// checks.
    /// </summary>
    bool timeOut;
    bool openMatchCountDown;
    bool isJoinBtnClick;
    bool isBattleClick;

    void Awake()
    {
        RewardBtn.onClick.AddListener(RewardClick);
        flag.SetActive(false);
        joinGame.gameObject.SetActive(false);
        finalFX.SetActive(false);
        lineupButton.onClick.AddListener(LineupClick);
    }

    void OnEnable()
    {
        // Coroutines stop when the object is disabled, so re-enabling resumes from the stored
        // counter without counting the time spent disabled.
        if (countDowntime != -99)
        {
            CountDown();
        }
    }

    void Start()
    {
        DFCGM.current.chatManager.clearMatchRoom();
    }

    void RewardClick()
    {
        CMM.current.ui.showScale<PRIVORACupMatchRewardBoard>("Prefabs/UI/CupMatch/").LoadData(DFCGM.current.PRIVORAPlayerClub.matchId);
    }

    public void loadData(PRIVORACupMatchInfo info)
    {
        // IELoadData reads the match id from the shared club object, so it must be stored before
        // the coroutine starts.
        DFCGM.current.PRIVORAPlayerClub.matchId = info.matchId;
        DFCGM.current.PRIVORAPlayerClub.matchType = info.matchType;
        StartCoroutine(IELoadData());
    }

    public void show()
    {
        // Reopens the club's own cup; matchType keeps whatever value was stored last.
        DFCGM.current.PRIVORAPlayerClub.matchId = DFCGM.current.PRIVORAPlayerClub.cupMatchId;
        StartCoroutine(IELoadData());
    }

    private void setChampionText(int startRound)
    {
        // Maps startRound 1 to 6 to a letter; any other value leaves the previous text in place.
        switch (startRound)
        {
            case 1:
                ChampionText.text = "F";
                break;
            case 2:
                ChampionText.text = "E";
                break;
            case 3:
                ChampionText.text = "D";
                break;
            case 4:
                ChampionText.text = "C";
                break;
            case 5:
                ChampionText.text = "B";
                break;
            case 6:
                ChampionText.text = "A";
                break;
        }
    }

    public void reload()
    {
        if (loadTemp != null)
        {
            StopCoroutine(loadTemp);
        }
        loadTemp = IELoadData();
        StartCoroutine(loadTemp);
    }

    IEnumerator IELoadData()
    {
        // Both flags are cleared so the join deadline is evaluated again from the fresh data.
        timeOut = false;
        // 是否开始已参赛比赛的倒计时
        openMatchCountDown = false;
        var syncer = new getCupMatchInfoWrapper();
        syncer.matchId = DFCGM.current.PRIVORAPlayerClub.matchId;
        yield return StartCoroutine(syncer.sync());
        // On a server error the panel keeps whatever it showed before.
        if (syncer.hasServerError)
        {
            yield break;
        }
        syncer.syncToMemory();
        int matchid = DFCGM.current.PRIVORAPlayerClub.matchId;
        // Passes only when cupMatchBigStage is 4 and the club has signed up.
        if (syncer.cupMatchSetting.cupMatchBigStage > 2
            && syncer.cupMatchSetting.cupMatchBigStage == 4
            && syncer.cupMatchSetting.signUpState > 0
            )
        {
            // If no waiting match is stored yet, the server is asked through syncMatchInfo;
            // otherwise the join button is enabled straight away.
            if (!DFCGM.current.PRIVORAPlayerClub.haveWaitMatch)
            {
                StartCoroutine(syncMatchInfo());
            }
            else
            {
                joinGame.onClick.RemoveAllListeners();
                isOver = false;
                timeOut = false;
                joinGame.image.color = Color.white;
                joinGame.onClick.AddListener(joinGameOnClick);
                joinGame.gameObject.SetActive(true);
                MatchCountDown();
            }
        }

        // 阵容和选座按钮显示
        lineupButton.gameObject.SetActive(
            ((syncer.cupMatchSetting.cupMatchBigStage == 3) ||
            (syncer.cupMatchSetting.cupMatchBigStage == 5)) &&
            (syncer.cupMatchSetting.curRound != 6) &&
            (syncer.cupMatchSetting.signUpState > 0) &&
            (syncer.cupMatchSetting.isOut != 1)
        );
        // left chat
        privoRaChatDoubleRowSmallPanel_.gameObject.SetActive(
            DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.CupDoubleRow
            && syncer.cupMatchSetting.signUpState > 0
            && syncer.cupMatchSetting.isOut != 1
            && !(
                syncer.cupMatchSetting.cupMatchBigStage == 5 &&
                syncer.cupMatchSetting.curRound == 6
            )
        );


        // 冠军头像
        setChampionText(syncer.cupMatchSetting.startRound);
        ChampionBtn.load(6, 1, matchid);
        // Old bracket children are removed first so repeated loads do not stack brackets.
        UIDFCExtend.PRIVORARemoveAllChildren(content);
        // startRound chooses the bracket size: 1 gives the 32 bracket and 5 gives the 2 bracket; 6
        // adds no bracket.
        switch (syncer.cupMatchSetting.startRound)
        {
            case 1:
                {
                    CMM.current.ui.show<PRIVORACupGroup_32>("Prefabs/UI/CupMatch/", content)
                        .Init(matchid);
                    break;
                }
            case 2:
                {
                    CMM.current.ui.show<PRIVORACupGroup_16>("Prefabs/UI/CupMatch/", content)
                        .Init(matchid);
                    break;
                }
            case 3:
                {
                    CMM.current.ui.show<PRIVORACupGroup_8>("Prefabs/UI/CupMatch/", content)
                        .Init(matchid);
                    break;
                }
            case 4:
                {
                    CMM.current.ui.show<PRIVORACupGroup_4>("Prefabs/UI/CupMatch/", content)
                        .Init(matchid);
                    break;
                }
            case 5:
                {
                    CMM.current.ui.show<PRIVORACupGroup_2>("Prefabs/UI/CupMatch/", content)
                        .Init(matchid);
                    break;
                }
            case 6:
                {
                    break;
                }
        }

        begintime = syncer.cupMatchSetting.curRoundBeginTime;
        endtime = syncer.cupMatchSetting.curRoundEndTime;
        servertime = syncer.cupMatchSetting.serverCurrentTime;
        nexttime = syncer.cupMatchSetting.nextRoundPreBeginTime;
        finishtime = syncer.cupMatchSetting.curRoundFinishTime;
        // The title and round label read the club's stored cupMatchSetting rather than the
        // syncer's copy.
        title.text = DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.cupMatchName + DFCI.MatchCodelocalize("淘汰赛");
        if (DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.curRound == 6)
        {
            isend = 1;
        }
        // Both indices are made zero-based; for example, startRound 3 and curRound 5 read table
        // cell [2,4].
        round.text = PRIVORACupMatchRound.GetCupMatchRound(DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.startRound - 1, DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.curRound - 1);

        // 倒计时使用方式
        if (begintime > servertime)
        {
            // Phases are checked in order: before begin, before end, before finish, then until the
            // next round. For example, a server time of 10:00:00 and a begin time of 10:02:00 give
            // 120 seconds with isend 2. The int cast drops fractional seconds.
            TimeSpan ts1 = begintime - servertime;
            countDowntime = (int)ts1.TotalSeconds;
            isend = 2;

            CountDown();
        }
        else if (endtime > servertime)
        {
            TimeSpan ts1 = endtime - servertime;
            countDowntime = (int)ts1.TotalSeconds;
            isend = 0;
            CountDown();
        }
        else if (finishtime > servertime)
        {
            TimeSpan ts1 = finishtime - servertime;
            countDowntime = (int)ts1.TotalSeconds;
            isend = 3;
            CountDown();
        }
        else
        {
            TimeSpan ts1 = nexttime - servertime;
            countDowntime = (int)ts1.TotalSeconds;
            // An isend of 1 set by the final round is kept, so the countdown shows the cup-closing
            // label.
            if (isend != 1)
            {
                isend = 4;
            }
            // If the next round's time has also passed, the countdown is hidden and the cup is
            // shown as over.
            if (countDowntime > 0)
            {
                CountDown();
            }
            else
            {
                round.text = DFCI.MatchCodelocalize("本届比赛已结束");
                countdownTxt.gameObject.SetActive(false);
            }
        }
        // A finished cup shows the champion flag and name and overrides the round label.
        if (isend == 1)
        {
            flag.SetActive(true);
            ChampionName.text = syncer.ChampionName;
            round.text = DFCI.MatchCodelocalize("本届比赛已结束");
        }
        // The final effect shows while waiting after the semi-final (curRound 5, isend 4) or
        // before the final starts (curRound 6, isend 2).
        if ((syncer.cupMatchSetting.curRound == 5 && isend == 4) ||
            (syncer.cupMatchSetting.curRound == 6 && isend == 2))
        {
            finalFX.SetActive(true);
        }
        else
        {
            finalFX.SetActive(false);
        }
    }

    IEnumerator syncMatchInfo()
    {
        // 在进入活动的时候 检查一下这个user是不是有需要进行比赛的场次信息
        var syncer = new notifyClubWaitMatch();
        syncer.cupMatchId = DFCGM.current.PRIVORAPlayerClub.matchId;
        // Asks the server whether the club has a pending match in this cup, then reads
        // haveWaitMatch from the club object.
        yield return StartCoroutine(syncer.sync());
        if (syncer.hasServerError)
        {
            yield break;
        }
        syncer.syncToMemory();
        if (DFCGM.current.PRIVORAPlayerClub.haveWaitMatch)
        {
            joinGame.onClick.RemoveAllListeners();
            isOver = false;
            timeOut = false;
            joinGame.image.color = Color.white;
            joinGame.onClick.AddListener(joinGameOnClick);
            joinGame.gameObject.SetActive(true);
            MatchCountDown();
        }
        else
        {
            // 当前比赛可能正在结算
            joinGame.onClick.RemoveAllListeners();
            // The button stays visible but dark; clicking it only shows the settling message.
            isOver = true;
            joinGame.onClick.AddListener(joinGameOnClick);
            joinGame.image.color = Color.black;
            joinGame.gameObject.SetActive(true);
        }
    }

    void CountDown()
    {
        if (CountDownTime_ != null)
        {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }

    IEnumerator CountDownTime()
    {
        // With a stored 120 the label shows 121 down to 0, one value per second, and the loop ends
        // at -1.
        countDowntime++;
        while (countDowntime >= 0)
        {
            // Each tick re-checks the join deadline until it passes.
            if (openMatchCountDown && !timeOut)
            {
                MatchCountDown();
            }
            if (isend == 0)
            {
                countdownTxt.text = string.Format(DFCI.MatchCodelocalize("本轮结束倒计时：<color=red>{0}</color>"), PRIVORAMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 1)
            {
                countdownTxt.text = string.Format(DFCI.MatchCodelocalize("杯赛关闭倒计时：<color=red>{0}</color>"), PRIVORAMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 2)
            {
                countdownTxt.text = string.Format(DFCI.MatchCodelocalize("本轮开始倒计时：<color=red>{0}</color>"), PRIVORAMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 3)
            {
                countdownTxt.text = string.Format(DFCI.MatchCodelocalize("本轮结算倒计时：<color=red>{0}</color>"), PRIVORAMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else
            {
                countdownTxt.text = string.Format(DFCI.MatchCodelocalize("下一轮比赛倒计时：<color=red>{0}</color>"), PRIVORAMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            countDowntime--;
            yield return waitOneSeconds;
        }
        // The counter is always negative here, so this branch runs on every exit from the loop.
        if (countDowntime <= 0)
        {
            countdownTxt.text = "";
            if (isend == 1)
            {
                // A finished cup closes the panel; any other phase reloads to fetch the next
                // phase's times.
                UIDFCExtend.PRIVORAClose(transform, true);
            }
            else
            {
                reload();
            }
        }
    }

    void MatchCountDown()
    {
        // The remaining seconds are truncated to int, so less than one second left already counts
        // as closed.
        if ((int)(DFCGM.current.PRIVORAPlayerClub.waitJoinRoomEndTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds <= 0)
        {
            // 已经超过截止时间，禁止入场
            joinGame.image.color = Color.black;
            timeOut = true;
            openMatchCountDown = false;
        }
        else
        {
            openMatchCountDown = true;
        }
    }

    void joinGameOnClick()
    {
        // Checks run in a fixed order: ranked queue, eliminated, settling, deadline passed, click
        // already in progress.
        if (DFCGM.current.PRIVORAPlayerClub.isQualifyWait)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您需要退出排位才能参加公会战！"), 1.5f);
            return;
        }

        if (DFCGM.current.PRIVORAPlayerClub.cupMatchSetting.isOut == 1)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("您已被淘汰"), 1.5f);
            return;
        }
        if (isOver)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("比赛结算中请稍后..."), 1.5f);
            return;
        }
        if (timeOut)
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("已超过进入比赛时间"), 1.5f);
            return;
        }
        if (isJoinBtnClick)
        {
            return;
        }
        // This is cleared only when joinCupMatch opens the lineup board.
        isJoinBtnClick = true;
        joinCupMatch();
    }

    void joinCupMatch()
    {
        // The persistent UI layer is emptied before either board opens; IEBattle later puts the
        // loading board there.
        UIDFCExtend.PRIVORARemoveAllChildren(CMM.current.uiStay.transform);
        // Before the match begins, the lineup board opens instead of entering the room.
        if ((DFCGM.current.PRIVORAPlayerClub.waitMatchBeginTime - DFCGM.current.PRIVORAPlayerClub.serverTime).TotalSeconds > 0)
        {
            CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");
            isJoinBtnClick = false;
            return;
        }
        OnBattleClick();
    }

    void OnBattleClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        if (isBattleClick)
        {
            return;
        }
        isBattleClick = true;
        StartCoroutine(IEBattle());
    }

    IEnumerator IEBattle()
    {
        var syncer = new PRIVORAEnterRoomWrapper();
        yield return StartCoroutine(syncer.sync());
        if (syncer.hasServerError)
        {
            // The guard is released on error so the player can try again.
            isBattleClick = false;
            yield break;
        }
        syncer.syncToMemory();
        yield return null;
        isBattleClick = false;
        CMM.current.ui.show<PRIVORAQualifyLoadingBoard>("Prefabs/UI/Lineup/", CMM.current.uiStay.transform);
    }

    void LineupClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        var boardScript = CMM.current.ui.show<PRIVORASetLineUpBoard>("Prefabs/UI/Guild/");
        // Match types other than the two cup kinds leave the lineup type unset.
        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Cup)
        {
            boardScript.SetLineUpType(PRIVORALineUpType.CupNormal);
        }
        else if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.CupDoubleRow)
        {
            boardScript.SetLineUpType(PRIVORALineUpType.CupDoubleRowNormal);
        }
    }

    void OnApplicationPause(bool pause)
    {
        // The counter drops by one per tick no matter how long the app was paused, so resuming
        // refetches times from the server.
        if (!pause)
        {
            reload();
        }
    }
}
