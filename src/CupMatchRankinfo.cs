/*
 * Drives a cup-match knockout pairing panel: on each enable it restores the saved match id,
 * fetches the cup schedule, works out which phase the current round is in from the server times,
 * and runs a one-second countdown coroutine that labels that phase. After the schedule arrives it
 * fetches the two paired clubs, puts the player's own club on side A and the opponent on side B,
 * and shows home and away leg scores and their aggregate. The challenge button is enabled only
 * while the round is in progress, and it is greyed out again once a result, a win or a forfeit
 * exists. The club and match-report buttons query the server for the chosen side and open other
 * boards, and the share button hides controls for a capture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CupMatchRankInfo :CCMaskBehaviour
{
    /// <summary>
    /// All serialized references are used unguarded in Awake and loadData, so each must be assigned
    /// in the inspector or those calls fail.
    /// </summary>
    [SerializeField]
    protected Text titleTxt;
    [SerializeField]
    protected Text numberTxt;
    [SerializeField]
    protected Text countdownTxt;//倒计时
    [SerializeField]
    protected Button rankBtn;
    [SerializeField]
    protected Text nameTxtA;
    [SerializeField]
    protected Text combatTxtA;
    [SerializeField]
    protected Text scoreTxtA;
    [SerializeField]
    protected Text homeTxt;
    [SerializeField]
    protected Transform clubBorderTransA;
    [SerializeField]
    protected GameObject clubBorderA;
    [SerializeField]
    protected Button cludInfoBtnA;
    [SerializeField]
    protected Button rankInfoBtnA;
    [SerializeField]
    protected GameObject winImgA;


    [SerializeField]
    protected Text nameTxtB;
    [SerializeField]
    protected Text combatTxtB;
    [SerializeField]
    protected Text scoreTxtB;
    [SerializeField]
    protected Text awayTxt;
    [SerializeField]
    protected Transform clubBorderTransB;
    [SerializeField]
    protected GameObject clubBorderB;
    [SerializeField]
    protected Button cludInfoBtnB;
    [SerializeField]
    protected Button rankInfoBtnB;
    [SerializeField]
    protected GameObject winImgB;
    [SerializeField]
    public Text title;
    [SerializeField]
    protected Button CloseBtn;
    [SerializeField]
    protected Button shareButton_;
    [SerializeField]
    protected Image logoImage_;

    /// <summary>
    /// Time of the last accepted click, shared by the challenge button and both club-info buttons;
    /// starting at -0.5 lets the first click pass even at Time.time 0, since 0 - (-0.5) is not
    /// below 0.5.
    /// </summary>
    private float time_;

    protected DateTime begintime;//本轮开始时间
    protected DateTime endtime;//本轮结束时间
    protected DateTime servertime;//服务器当前时间
    protected DateTime nexttime;//下轮开始时间
    protected DateTime finishtime; //本轮结算时间
    /// <summary>
    /// Remaining seconds of the shown phase; CountDownTime lowers it by one each second and stops
    /// once it drops below zero.
    /// </summary>
    protected int countDowntime;//倒计时
    int isend; //==0本轮进行中 ==1本届杯赛结束 ==2本轮未开始 ==3本轮没结束结算中,==4本轮结束，等待下轮开始 
    /// <summary>
    /// Filled by loadData: ourInfo is the entry whose clubId matches the player's club and
    /// emenyInfo is the other one. The click handlers read both, so they rely on loadData having
    /// run.
    /// </summary>
    protected CupMatchRankGroupInfo ourInfo;
    protected CupMatchRankGroupInfo emenyInfo;
    protected CupMatchSetting cupMatchSetting;

    /// <summary>
    /// Rearranged by loadData so that ourgoal0:ourgoal1 is the home leg and emenygoal1:emenygoal0
    /// is the away leg, each read as side A : side B.
    /// </summary>
    protected Int32 ourgoal0;
    protected Int32 ourgoal1;
    protected Int32 emenygoal0;
    protected Int32 emenygoal1;
    void Awake()
    {
        // Listeners are added once here rather than in OnEnable, so enabling the panel again does
        // not stack duplicate handlers.
        rankBtn.onClick.AddListener(RankBtnClick);
        cludInfoBtnA.onClick.AddListener(CludInfoAClick);
        rankInfoBtnA.onClick.AddListener(RankInfoAClick);
        cludInfoBtnB.onClick.AddListener(CludInfoBClick);
        rankInfoBtnB.onClick.AddListener(RankInfoBClick);
        logoImage_.gameObject.SetActive(false);
        shareButton_.onClick.AddListener(shareButton_click);
        shareButton_.gameObject.SetActive(false);
        // Captured once; IEloadData reads curRound through this reference, while startCounttime
        // reads GM.current.playerClub.cupMatchSetting afresh.
        cupMatchSetting = GM.current.playerClub.cupMatchSetting;
        winImgA.SetActive(false);
        winImgB.SetActive(false);
        time_ = -0.5f;
        // The challenge button starts disabled and grey; only CountDownTime, in the in-progress
        // phase, turns it on.
        rankBtn.enabled = false;
        rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
    }

    public virtual void OnEnable()
    {
        // The match id must be restored before IEstartCounttime runs, because that coroutine sends
        // the id in its request.
        setCupMatchAllInfoMatchId();
        StartCoroutine(IEstartCounttime());
    }

    private void setCupMatchAllInfoMatchId()
    {
        // GetString gives an empty string when the key is absent, and a saved id is applied only
        // while the club's matchId is -99. Convert.ToInt32 throws if the stored text is not a
        // whole number.
        String matchID = PlayerPrefs.GetString("CupMatchAllInfoMatchId");
        if (!matchID.Equals("") && GM.current.playerClub.matchId == -99)
        {
            GM.current.playerClub.matchId = Convert.ToInt32(matchID);
        }
    }


    /// <summary>
    /// Requests the pairing for the current round. On a server error it stops without changes, and
    /// the panel keeps whatever it showed before.
    /// </summary>
    public virtual IEnumerator IEloadData()
    {
        getCupMatchChallengerInfo getCupMatchChallengerInfo_ = new getCupMatchChallengerInfo();//获取杯赛对阵信息
        getCupMatchChallengerInfo_.matchId = GM.current.playerClub.matchId;//获取杯赛赛季Id 2018-5-11
        getCupMatchChallengerInfo_.curRound = cupMatchSetting.curRound;
        yield return StartCoroutine(getCupMatchChallengerInfo_.sync());

        if (getCupMatchChallengerInfo_.hasServerError) yield break;
        getCupMatchChallengerInfo_.syncToMemory();
        loadData(getCupMatchChallengerInfo_.cupMatchChallengerInfo);
    }
    /// <summary>
    /// Expects at least two entries. Entry 0 goes to side A when its clubId equals the player's id;
    /// otherwise entry 1 is taken as the player's club.
    /// </summary>
    public void loadData(CupMatchRankGroupInfo[] cupMatchChallengerInfo)
    {
        // Example: if entry 0 is ours with goal0 2 and goal1 1, and entry 1 has goal0 0 and goal1
        // 3, the result is ourgoal0 2, ourgoal1 1, emenygoal0 3, emenygoal1 0. The else branch
        // swaps our entry's goals instead of the opponent's.
        if (cupMatchChallengerInfo[0].clubId == GM.current.playerClub.id)
        {
            ourInfo = cupMatchChallengerInfo[0];
            emenyInfo = cupMatchChallengerInfo[1];
            ourgoal0 = ourInfo.homeGuestResults.goal0;
            ourgoal1 = ourInfo.homeGuestResults.goal1;
            emenygoal0 = emenyInfo.homeGuestResults.goal1;
            emenygoal1 = emenyInfo.homeGuestResults.goal0;
        }
        else
        {
            ourInfo = cupMatchChallengerInfo[1];
            emenyInfo = cupMatchChallengerInfo[0];
            ourgoal0 = ourInfo.homeGuestResults.goal1;
            ourgoal1 = ourInfo.homeGuestResults.goal0;
            emenygoal0 = emenyInfo.homeGuestResults.goal0;
            emenygoal1 = emenyInfo.homeGuestResults.goal1;
        }

        nameTxtA.text = string.Format("[{0}]\n{1}", ourInfo.clubAreaName, ourInfo.name);
        combatTxtA.text = ourInfo.strength.ToString();
        // A win on either side disables the challenge and may replace the title with a forfeit
        // notice; when no side forfeited, the title set by startCounttime stays.
        if (ourInfo.win == 1)
        {
            winImgA.gameObject.SetActive(true);
            winImgA.transform.runAction(new CCScaleTo(1.0f, 0.3f));//添加缩放动画
            rankBtn.enabled = false;
            rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
            if (ourInfo.homeGuestResults.discard == 1 && emenyInfo.homeGuestResults.discard == 1)
            {
                title.text = "双方都弃赛，随机选取胜利者";
                title.transform.runAction(new CCScaleTo(1.0f, 0.5f));//添加缩放动画
            }
            else if (emenyInfo.homeGuestResults.discard == 1)
            {
                title.text = "对方玩家已弃赛，您获得本轮比赛胜利";
                title.transform.runAction(new CCScaleTo(1.0f, 0.5f));//添加缩放动画
            }

        }
        // A goal0 above -1 means the home leg has a result, and the challenge closes even when
        // there is no winner yet.
        if (ourInfo.homeGuestResults.goal0 > -1)
        {
            rankBtn.enabled = false;
            rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
            homeTxt.text = string.Format("主场：{0}：{1}", ourgoal0, ourgoal1);
        }

        // The forfeit check comes after the score, so its text replaces the score line.
        if (ourInfo.homeGuestResults.discard == 1)
        {
            homeTxt.text = string.Format("弃赛");
            rankBtn.enabled = false;
            rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        }
        // Old children are cleared first so that reloading does not stack a second border under
        // the same parent.
        UIExtend.CCRemoveAllChildren(clubBorderTransA);
        // The border prefab is chosen by the id that GetBorderId returns for this club; SetParent
        // with false keeps the clone's local layout.
        GameObject clubBorder = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(ourInfo.borderId, ourInfo.clubId, ourInfo.clubAreaId));
        clubBorderA = GameObject.Instantiate(clubBorder);
        clubBorderA.transform.SetParent(clubBorderTransA.transform, false);
        var Avter1 = clubBorderA.GetComponent<BorderAvter>();
        Avter1.load(ourInfo.badgeId, MatchType.None, false, true, true);
        Avter1.loadWorldRank(ourInfo.clubId, ourInfo.clubAreaId);
        Avter1.changImg(0.8f, 1.2f);


        nameTxtB.text = string.Format("[{0}]\n{1}", emenyInfo.clubAreaName, emenyInfo.name);
        combatTxtB.text = emenyInfo.strength.ToString();
        if (emenyInfo.win == 1)
        {
            winImgB.gameObject.SetActive(true);
            winImgB.transform.runAction(new CCScaleTo(1.0f, 0.3f));//添加缩放动画
            rankBtn.enabled = false;
            rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
            if (ourInfo.homeGuestResults.discard == 1 && emenyInfo.homeGuestResults.discard == 1)
            {
                title.text = "双方都弃赛，随机选取胜利者";
                title.transform.runAction(new CCScaleTo(1.0f, 0.5f));//添加缩放动画
            }
            else if (ourInfo.homeGuestResults.discard == 1)
            {
                title.text = "您已弃赛，对方获得胜利";
                title.transform.runAction(new CCScaleTo(1.0f, 0.5f));//添加缩放动画
            }

        }
        // The away text puts emenygoal1 first, so side A's goals stay on the left as in the home
        // text.
        if (emenyInfo.homeGuestResults.goal0 > -1)
        {
            awayTxt.text = string.Format("客场：{0}：{1}", emenygoal1, emenygoal0);
        }
        if (emenyInfo.homeGuestResults.discard == 1)
        {
            awayTxt.text = string.Format("弃赛");
        }

        UIExtend.CCRemoveAllChildren(clubBorderTransB);
        GameObject clubBorder1 = ZalsaRexManager.loadAsset<GameObject>("Prefabs/Border/" + GM.current.playerClub.GetBorderId(emenyInfo.borderId, emenyInfo.clubId, emenyInfo.clubAreaId));
        clubBorderB = GameObject.Instantiate(clubBorder1);
        clubBorderB.transform.SetParent(clubBorderTransB.transform, false);
        var Avter2 = clubBorderB.GetComponent<BorderAvter>();
        Avter2.load(emenyInfo.badgeId, MatchType.None, false, true, true);
        Avter2.loadWorldRank(emenyInfo.clubId, emenyInfo.clubAreaId);
        Avter2.changImg(0.8f, 1.2f);
        // Example: home 2:1 and away 3:0 give side A 2+3 = 5 and side B 1+0 = 1. If the away leg
        // is unplayed, side A shows 2 and side B shows 1 from the home leg alone.
        if (ourInfo.homeGuestResults.goal0 > -1 || emenyInfo.homeGuestResults.goal0 > -1)
        {
            if (emenyInfo.homeGuestResults.goal0 < 0)//客队没打
            {
                scoreTxtA.text = ourgoal0.ToString();
                scoreTxtB.text = ourgoal1.ToString();
                return;
            }
            if (ourInfo.homeGuestResults.goal0 < 0)//主队没打
            {
                scoreTxtA.text = emenygoal1.ToString();
                scoreTxtB.text = emenygoal0.ToString();
                return;
            }
            scoreTxtA.text = (ourgoal0 + emenygoal1).ToString();
            scoreTxtB.text = (ourgoal1 + emenygoal0).ToString();
        }
    }
    /// <summary>
    /// Copies the schedule times into fields before startCounttime compares them. On a server
    /// error, neither the countdown nor the pairing load starts.
    /// </summary>
    public virtual IEnumerator IEstartCounttime()
    {
        getCupMatchInfo getCupMatchInfo_ = new getCupMatchInfo();//获取杯赛信息
        getCupMatchInfo_.matchId = GM.current.playerClub.matchId;//获取杯赛赛季Id 2018-5-11
        yield return StartCoroutine(getCupMatchInfo_.sync());

        if (getCupMatchInfo_.hasServerError) yield break;
        getCupMatchInfo_.syncToMemory();
        begintime = getCupMatchInfo_.cupMatchSetting.curRoundBeginTime;
        endtime = getCupMatchInfo_.cupMatchSetting.curRoundEndTime;
        servertime = getCupMatchInfo_.cupMatchSetting.serverCurrentTime;//服务器当前时间
        nexttime = getCupMatchInfo_.cupMatchSetting.nextRoundPreBeginTime;//下轮开始时间
        finishtime = getCupMatchInfo_.cupMatchSetting.curRoundFinishTime;
        startCounttime();

    }
    public void startCounttime()
    {
        // curRound 5 sets isend to 1, but that value survives only into the last branch below,
        // because the earlier branches overwrite isend.
        title.text = GM.current.playerClub.cupMatchSetting.cupMatchName + "淘汰赛";
        //判断用，本轮进行中0，杯赛结束时1，本轮未开始2，本轮结算3，下轮开始前显示剩余时间4
        if (GM.current.playerClub.cupMatchSetting.curRound == 5)
        {
            isend = 1;
        }

        // Both the start round and the current round are passed zero-based.
        numberTxt.text = CupMatchRound.GetCupMatchRound(GM.current.playerClub.cupMatchSetting.startRound - 1, GM.current.playerClub.cupMatchSetting.curRound - 1);

        // The challenge button is shown only after the round has begun; enabling it is left to
        // CountDownTime.
        rankBtn.gameObject.SetActive(begintime < servertime);
        // Phases are tested in time order: before the begin time (2), before the end time (0),
        // before settlement (3), and otherwise waiting for the next round (4, or 1 if already
        // set).
        if (begintime > servertime)
        {
            TimeSpan tiem = begintime - servertime;
            // Adds the span's parts into whole seconds and drops the milliseconds; for example, 1
            // day 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 = 93784.
            countDowntime = tiem.Days * 24 * 3600 + tiem.Hours * 3600 + tiem.Minutes * 60 + tiem.Seconds;
            isend = 2;
            CountDown();
        }
        else if (endtime > servertime)
        {
            TimeSpan tiem = endtime - servertime;
            countDowntime = tiem.Days * 24 * 3600 + tiem.Hours * 3600 + tiem.Minutes * 60 + tiem.Seconds;
            isend = 0;
            CountDown();
        }
        else if (finishtime > servertime)
        {
            TimeSpan tiem = finishtime - servertime;
            countDowntime = tiem.Days * 24 * 3600 + tiem.Hours * 3600 + tiem.Minutes * 60 + tiem.Seconds;
            isend = 3;
            CountDown();
        }
        else
        {
            TimeSpan tiem = nexttime - servertime;
            countDowntime = tiem.Days * 24 * 3600 + tiem.Hours * 3600 + tiem.Minutes * 60 + tiem.Seconds;
            if (isend != 1)
            {
                isend = 4;
            }

            // When the next round time is not ahead of the server time, no timer runs and the
            // button is greyed out with a round-over message.
            if (countDowntime > 0)
            {
                CountDown();
            }
            else
            {
                rankBtn.enabled = false;
                rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
                countdownTxt.text = "本轮比赛已结束";
            }
        }
        // The pairing load starts only after the phase has been set, whichever branch ran.
        StartCoroutine(IEloadData());
    }

    /// <summary>
    /// Holds the running countdown so that CountDown can stop it first; two live timers would each
    /// decrement countDowntime and run it down twice as fast.
    /// </summary>
    IEnumerator CountDownTime_;
    public void CountDown()
    {
        if (CountDownTime_ != null)
        {
            StopCoroutine(CountDownTime_);
        }
        CountDownTime_ = CountDownTime();
        StartCoroutine(CountDownTime_);
    }
    /// <summary>
    /// The code before the first yield runs at once inside StartCoroutine, so this button state is
    /// set before IEloadData's request returns. loadData then greys the button again if a result, a
    /// win or a forfeit exists.
    /// </summary>
    IEnumerator CountDownTime()
    {
        if (isend == 0)
        {
            rankBtn.enabled = true;
            rankBtn.image.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            rankBtn.enabled = false;
            rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
        }
        // Each value is shown before it is decremented, so a start of 3 displays 3, 2, 1, 0 over
        // four seconds and leaves the loop at -1.
        while (countDowntime >= 0)
        {
            if (isend == 0)
            {
                countdownTxt.text = string.Format("本轮结束倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 1)
            {
                countdownTxt.text = string.Format("本届比赛已结束\n杯赛关闭倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 2)
            {
                countdownTxt.text = string.Format("本轮开始倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else if (isend == 3)
            {
                countdownTxt.text = string.Format("本轮结算倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            else
            {
                countdownTxt.text = string.Format("本轮比赛已结束\n下一轮比赛倒计时：<color=red>{0}</color>", CCMath.TimeSecondToDDHHMMSS(countDowntime));
            }
            countDowntime--;
            yield return new WaitForSeconds(1);
        }

        if (countDowntime <= 0)
        {
            // After a finished cup or a wait for the next round, the panel closes. Other phases
            // call OnEnable again to refetch the schedule and move on to the next phase.
            if (isend == 1 || isend == 4)
            {
                transform.CCClose(true);
            }
            else
            {

                rankBtn.enabled = false;
                rankBtn.image.color = new Color(0.58f, 0.58f, 0.58f);
                OnEnable();
            }
        }
    }
    private void RankBtnClick()//发起pk
    {
        // Ignores a click that comes within half a second of the last accepted click on this
        // button or on a club-info button.
        if (Time.time - time_ < 0.5f)
            return;
        time_ = Time.time;

        CMM.current.playSoundEffect("Audio/hitButton");
        // The challenge request is sent only from the confirm callback.
        CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", "确认发起挑战？", "").OnConfirm = () =>
         {
             StartCoroutine(OnRankbtn());
         };
    }

    public virtual IEnumerator OnRankbtn()
    {
        LaunchCupMatchChallenge launchCupMatchChallenge_ = new LaunchCupMatchChallenge();//发起一个杯赛挑战  2018-5-11
        launchCupMatchChallenge_.matchId = GM.current.playerClub.matchId;//获取杯赛赛季Id 2018-5-11
        // Ranking is sent as 0, and the target club comes from emenyInfo, so loadData must have
        // filled it.
        launchCupMatchChallenge_.ranking = 0;//挑战者排名
        launchCupMatchChallenge_.otherClubId = emenyInfo.clubId;//目标俱乐部
        launchCupMatchChallenge_.npc = emenyInfo.npc; //添加判断目标是不是NPC

        yield return StartCoroutine(launchCupMatchChallenge_.sync());
        if (launchCupMatchChallenge_.hasServerError) yield break;
        launchCupMatchChallenge_.syncToMemory();
        // On success, the opponent is stored on the player club and a cup-round team description
        // is built from the reply's kit and coach ids plus the player's arena cards and lineup.
        // LoadTeamData is started with it, and the request is handed to setDelivery.
        GM.current.playerClub.cupMatchRankGroupInfo = emenyInfo;
        TeamDataInfo matchDataInfo = new TeamDataInfo();
        matchDataInfo.clubName = emenyInfo.name;
        matchDataInfo.badgeId = emenyInfo.badgeId;
        matchDataInfo.borderId = emenyInfo.borderId;
        matchDataInfo.jerseyId = launchCupMatchChallenge_.clothId;
        matchDataInfo.coachId = launchCupMatchChallenge_.coachId;
        matchDataInfo.matchType = MatchType.CupRaceRound;
        matchDataInfo.cards = GM.current.playerClub.arenaCards;
        matchDataInfo.lineup = GM.current.playerClub.arenaLineup;
        StartCoroutine(LoadTeamData(matchDataInfo));
        GM.current.setDelivery<LaunchCupMatchChallenge>(launchCupMatchChallenge_);
    }

    private void CludInfoAClick()
    {
        if (Time.time - time_ < 0.5f)
            return;
        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");

        // homeoraway is 1 for the own club and 0 for the opponent in the query.
        StartCoroutine(CludInfoClick(ourInfo, 1));
    }
    private void CludInfoBClick()
    {
        //弹出俱乐部信息界面
        if (Time.time - time_ < 0.5f)
            return;
        time_ = Time.time;
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(CludInfoClick(emenyInfo, 0));
    }
    /// <summary>
    /// Queries the chosen club's attributes, cards and home and away lineups, copies them with the
    /// pairing entry's identity into an ArenaClub, and opens the share board with it. A server
    /// error ends the coroutine without opening a board.
    /// </summary>
    public virtual IEnumerator CludInfoClick(CupMatchRankGroupInfo info, int homeoraway)
    {
        QueryCupMatchChallengerInfo queryCupMatchChallengerInfo_ = new QueryCupMatchChallengerInfo();//获取对方攻防信息
        queryCupMatchChallengerInfo_.matchId = GM.current.playerClub.matchId;
        queryCupMatchChallengerInfo_.otherClubID = info.clubId;//目标俱乐部ID
        queryCupMatchChallengerInfo_.otherClubAreaID = info.clubAreaId;
        queryCupMatchChallengerInfo_.npc = info.npc;
        queryCupMatchChallengerInfo_.homeoraway = homeoraway;
        yield return StartCoroutine(queryCupMatchChallengerInfo_.sync());

        if (queryCupMatchChallengerInfo_.hasServerError) yield break;
        queryCupMatchChallengerInfo_.syncToMemory();

        ArenaClub arenaClub = new ArenaClub();
        arenaClub.id = info.clubId;
        arenaClub.borderId = info.borderId;
        arenaClub.clubName = info.name;
        arenaClub.badgeId = info.badgeId;
        arenaClub.commonAttribute = queryCupMatchChallengerInfo_.commonAttribute;
        arenaClub.clubAreaName = info.clubAreaName;
        arenaClub.clubAreaId = info.npc > 0 ? -99 : info.clubAreaId;//-99表示是NPC
        arenaClub.tmpTotalCardList = queryCupMatchChallengerInfo_.tmpTotalCardList;   //所有人员的ID
        arenaClub.lineup = queryCupMatchChallengerInfo_.lineup;                //主场阵形信息
        arenaClub.lineupGuest = queryCupMatchChallengerInfo_.lineupGuest;          //客场阵形信息
        arenaClub.lineupGuestCards = queryCupMatchChallengerInfo_.lineupGuestCards;   //客场卡牌信息
        arenaClub.lineupCards = queryCupMatchChallengerInfo_.lineupCards;          //主场卡片信息
        CMM.current.ui.show<ShareBoard>().loadDataFromGuildMatch(arenaClub, queryCupMatchChallengerInfo_.lineupCards, info.clubAreaName,false);
    }

    /// <summary>
    /// A forfeiting own side gets a message instead of a report; the click sound plays in both
    /// cases.
    /// </summary>
    private void RankInfoAClick()
    {
        if (ourInfo.homeGuestResults.discard == 1)
        {//弃赛没有战报详情
            CMM.current.ui.showSingletonMessage(l.localize("玩家弃赛0：3判负，无战报详情"), 1.5f);
        }
        else
        {
            StartCoroutine(gameReaultValue(LeagueState.Home, ourgoal0, ourgoal1, ourInfo.homeGuestResults.ResultLog));
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }
    /// <summary>
    /// A single table reused by every report request; each call overwrites all the fields this file
    /// sets.
    /// </summary>
    private LeagueRaceTable leagueRaceTable_ = new LeagueRaceTable();
    /// <summary>
    /// For both side A and side B, the opponent fields come from emenyInfo; only the side flag and
    /// the two scores differ. There is no wait before yield break, so it finishes inside
    /// StartCoroutine.
    /// </summary>
    private IEnumerator gameReaultValue(LeagueState homeOrGuest, Int32 selfScore,Int32 enemyScore, string ResultLog)
    {
        leagueRaceTable_.homeOrGuest = homeOrGuest;
        leagueRaceTable_.selfScore = selfScore;
        leagueRaceTable_.enemyScore = enemyScore;
        leagueRaceTable_.clubName = emenyInfo.name;
        leagueRaceTable_.badgeId = emenyInfo.badgeId;
        leagueRaceTable_.borderId = emenyInfo.borderId;
        leagueRaceTable_.clubId = emenyInfo.clubId;
        leagueRaceTable_.areaId = emenyInfo.clubAreaId;
        // A null log or the empty JSON object "{}" counts as having no report, and a message is
        // shown instead.
        if (ResultLog == null || ResultLog == "{}")
        {
            CMM.current.ui.showSingletonMessage(l.localize("玩家未参与比赛，无战报详情"), 1.5f);
        }
        else
        {
            CMM.current.ui.show<LeagueFightDetailBoard>().loadData(leagueRaceTable_, ResultLog);
        }

        yield break;
    }
    private void RankInfoBClick()
    {
        if (emenyInfo.homeGuestResults.discard == 1)
        {//弃赛没有战报详情
            CMM.current.ui.showSingletonMessage(l.localize("玩家弃赛0：3判负，无战报详情"),1.5f);
        }
        else
        {
            // The away leg is passed as emenygoal1, emenygoal0, the same order as the away text.
            StartCoroutine(gameReaultValue(LeagueState.Guest, emenygoal1, emenygoal0, emenyInfo.homeGuestResults.ResultLog));
        }
        CMM.current.playSoundEffect("Audio/hitButton");
    }

    /// <summary>
    /// Shows the logo and hides the share, close and challenge buttons and the countdown, changing
    /// each one only if it is not already in that state.
    /// </summary>
    private void shareButton_click()
    {
        if (!logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(true);
        }

        if (shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(false);
        }

        if(CloseBtn.gameObject.activeSelf)
        {
            CloseBtn.gameObject.SetActive(false);
        }

        if(rankBtn.gameObject.activeSelf)
        {
            rankBtn.gameObject.SetActive(false);
        }

        if(countdownTxt.gameObject.activeSelf)
        {
            countdownTxt.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Counterpart of shareButton_click: after 0.2 s it shows a waiting message, and after 1.5 s
    /// more it restores the controls and hides the logo again, then opens the share scene board.
    /// </summary>
    private IEnumerator waitForScreenShot()
    {
        yield return new WaitForSeconds(0.2f);
        CMM.current.ui.showSingletonMessage(l.localize("准备分享中，请稍后"), 1.5f);
        yield return new WaitForSeconds(1.5f);
        if (!shareButton_.gameObject.activeSelf)
        {
            shareButton_.gameObject.SetActive(true);
        }
        if (!CloseBtn.gameObject.activeSelf)
        {
            CloseBtn.gameObject.SetActive(true);
        }
        if (logoImage_.gameObject.activeSelf)
        {
            logoImage_.gameObject.SetActive(false);
        }

        if(!rankBtn.gameObject.activeSelf)
        {
            rankBtn.gameObject.SetActive(true);
        }

        if(!countdownTxt.gameObject.activeSelf)
        {
            countdownTxt.gameObject.SetActive(true);
        }
        CMM.current.ui.show<ShareChooseSceneBoard>();
    }
}
