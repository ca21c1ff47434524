/*
 * Drives the in-match scoreboard: team names, scores and the game clock. For the ranked cup and PK
 * modes it also runs a seven-minute real-time countdown that opens an exit board when it runs out.
 * Start takes its six Text children in hierarchy order and picks the layout for the match type.
 * Update then polls CoreGameManager every frame, copies score changes into the board and logs the
 * game time of each goal. The static startime flag gates the countdown and is cleared at zero, at
 * full time or by SecondHalfEnd, while OnApplicationPause corrects the countdown and the guild
 * battle deadline for time spent in the background.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScoreBoard : MonoBehaviour {
    private float timeV_;
    private Text nameA_;
    private Text nameB_;
    private Text scoreA_;
    private Text scoreB_;
    private Text timeElapsed_;
    private Text timeCountdown_;
    public GameObject gameCountdown_;
    public GameObject timebg; 
    private int timecount_;
    private float times;
    private int downtime;
    /// <summary>
    /// Static, so one value is shared by every ScoreBoard and can be cleared from other classes;
    /// Start resets it to false.
    /// </summary>
    public static  bool startime ;
    DateTime countdow;
    DateTime localfightEndTime;
    private bool showGuildMatchExit = false;

    private void Start() {
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards)
            transform.localPosition = new Vector3(transform.localPosition.x+6, transform.localPosition.y - 8f, transform.localPosition.z);
        // Countdown length in seconds: 420 is seven minutes, counted from the club's
        // qualifyCoutdown start time.
        downtime = 420;
		countdow = GM.current.playerClub.qualifyCoutdown;
        // Needs at least six Text components under this object, in hierarchy order: name A, name
        // B, score A, score B, elapsed clock, countdown.
        Text[] texts = GetComponentsInChildren<Text>();
        nameA_ = texts[0];
        nameB_ = texts[1];
        scoreA_ = texts[2];
        scoreB_ = texts[3];
        timeElapsed_ = texts[4];
        timeCountdown_ = texts[5];
        timeCountdown_.gameObject.SetActive(false);
        gameCountdown_.gameObject.SetActive(false);
        startime  = false;
        timebg.SetActive(false);
        // Only these six match types show the countdown; for any other type startime stays false
        // and the countdown objects stay hidden.
        if((CoreGameManager.currentMatchType == MatchType.Qualifying
		    || CoreGameManager.currentMatchType == MatchType.CupRacePreliminary
		    || CoreGameManager.currentMatchType == MatchType.CupRaceRound
		    || CoreGameManager.currentMatchType == MatchType.GuildCupRacePreliminary
		    || CoreGameManager.currentMatchType == MatchType.GuildCupRaceRound
		    || CoreGameManager.currentMatchType == MatchType.PKMatch
		    )){
        transform.localPosition = new Vector3(transform.localPosition.x+15, transform.localPosition.y - 5f, transform.localPosition.z);
        timeCountdown_.gameObject.SetActive(true);
        gameCountdown_.gameObject.SetActive(true);
        timebg.SetActive(true);
        // After 1.5 seconds the countdown text shrinks to half scale over one second.
        timeCountdown_.transform.runAction(new CCSequence(
            new CCFiniteTimeAction [] {
            new CCDelayTime(1.5f), 
            new CCScaleTo(1, 0.5f),
        }));
        startime  = true;
        }
        if(CoreGameManager.currentMatchType == MatchType.GuildBattle)
        {
            // Converts the server-clock end time to the local clock; for example, with the server
            // 5 seconds ahead, an end at server time T becomes local time T minus 5 s.
            TimeSpan subtractServer = GM.current.playerClub.serverCurrentTime - GM.current.playerClub.localTime;
            localfightEndTime = GM.current.playerClub.fightEndTime - subtractServer;
            showGuildMatchExit = true;
        }
    }
    private void OnEnable() {
    }
    private bool isExeName = true;
    private void Update() {
        // Runs once, after team A has players: fills in the names and seeds the cached scores
        // without writing the score texts, so the first later change is what updates them.
        if(isExeName && CoreGameManager.current.teamA.ballers.Length >0) {
            nameA_.text = CoreGameManager.current.teamA.data.name;
            nameB_.text = CoreGameManager.current.teamB.data.name;
            scoreOur = CoreGameManager.current.teamA.score;
            scoreVs = CoreGameManager.current.teamB.score;
            isExeName = false;
        }
        if(startime){
            if(CoreGameManager.currentMatchType == MatchType.Qualifying
            || CoreGameManager.currentMatchType == MatchType.CupRacePreliminary
		    || CoreGameManager.currentMatchType == MatchType.CupRaceRound
            || CoreGameManager.currentMatchType == MatchType.GuildCupRacePreliminary
		    || CoreGameManager.currentMatchType == MatchType.GuildCupRaceRound
            || CoreGameManager.currentMatchType == MatchType.PKMatch
		    )
            { 
                // Uses unscaled time, so slow motion or a zero time scale does not stall the
                // countdown; the text refreshes about once a second.
                times+= Time.unscaledDeltaTime;
                if(times > 1) {
					// Remaining time is 420 minus the wall-clock seconds since countdow; for
					// example, 100 seconds elapsed gives 320.
					var time =  DateTime.Now - countdow;
                    timecount_ = downtime -(int)time.TotalSeconds;
                    // At zero the value is clamped, the countdown stops for good and the
                    // qualifying exit board opens once.
                    if(timecount_  < 0){
                        timecount_  = 0;
                        startime = false;
                        timeCountdown_.text = CCMath.TimeSecondToMMSS(timecount_);
                       CMM.current.ui.showScale<QualifyingExit>();
                    }
                    timeCountdown_.text = CCMath.TimeSecondToMMSS(timecount_);
                    times = 0;
                }
            }
        }
        // Start sets showGuildMatchExit only for guild battles, so this fires once when the local
        // clock passes the converted end time.
        if(CoreGameManager.currentMatchType == MatchType.GuildBattle && DateTime.Compare(DateTime.Now,localfightEndTime )>0 && showGuildMatchExit)
        {
            CMM.current.ui.showScale<GuildLeagueOverTimeExit>();
            showGuildMatchExit = false;//防止不停检测，只报一次
        }
        if (scoreA_ != null) {
            // Both branches update the same cache, texts and goal-time list; they differ only in
            // whether the texts or the list are written first.
            if (GM.current.playerClub.pvpState != "loseserver") {
                // The else-if handles one team per frame; a team B change in the same frame is
                // still caught next frame, since scoreVs is still stale.
                if (CoreGameManager.current.teamA.score != scoreOur) {
                    CoreGameManager.current.matchScoreTimeTeamA.Add(CoreGameManager.current.matchElapsedTimeByGame);
                    tempA++;
                    scoreOur = CoreGameManager.current.teamA.score;
                    scoreA_.text = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                } else if (CoreGameManager.current.teamB.score != scoreVs) {
                    CoreGameManager.current.matchScoreTimeTeamB.Add(CoreGameManager.current.matchElapsedTimeByGame);
                    tempB++;
                    scoreVs = CoreGameManager.current.teamB.score;
                    scoreA_.text = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                }
            } else {
                if (CoreGameManager.current.teamA.score != scoreOur) {
                    scoreOur = CoreGameManager.current.teamA.score;
                    scoreA_.text = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                    CoreGameManager.current.matchScoreTimeTeamA.Add(CoreGameManager.current.matchElapsedTimeByGame);
                    tempA++;
                } else if (CoreGameManager.current.teamB.score != scoreVs) {
                    scoreVs = CoreGameManager.current.teamB.score;
                    scoreA_.text = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                    CoreGameManager.current.matchScoreTimeTeamB.Add(CoreGameManager.current.matchElapsedTimeByGame);
                    tempB++;
                }
            }
            // Clamps the shown clock: it holds at 45:00 (2700 game seconds) for the rest of the
            // first half, and from 5400 seconds it holds at 90:00 and stops the countdown.
            if(CoreGameManager.current.matchElapsedTimeByGame >= 45*60 && CoreGameManager.current.timeState == MatchTimeState.FirstHalf)
                CoreGameManager.current.showGameTime = 45*60;
            else if(CoreGameManager.current.matchElapsedTimeByGame >= 90*60)
            {
                startime = false;
                CoreGameManager.current.showGameTime = 90*60;
            }
            else
                CoreGameManager.current.showGameTime = CoreGameManager.current.matchElapsedTimeByGame;
            // Past 80 minutes (4800 game seconds) the clock turns red.
            if (CoreGameManager.current.showGameTime / 60f > 80) {
                timeElapsed_.text = "<color=red>" + CCMath.TimeSecondToMMSS(CoreGameManager.current.showGameTime) + "</color>";
            } else {
                timeElapsed_.text = CCMath.TimeSecondToMMSS(CoreGameManager.current.showGameTime);
            }
            // isExe lets the endless pulse start only once: wait 2 s, shrink to 0.2 over 2 s, grow
            // back to full size over 1 s, repeat.
            if (CoreGameManager.current.showGameTime / 60f > 80 && !isExe) {
                isExe = true;
                timeElapsed_.transform.runAction(
                    new CCRepeatForever(
                        new CCSequence (
                            new CCDelayTime(2f),
                            new CCScaleTo(2f, 0.2f), new CCScaleTo(1f, 1f)
                        )
                        )
                );
            }
            // In Topspeed, a lead of three or more asks CoreGameManager's object to run
            // skipTimeOut through Unity's SendMessage, and this repeats every frame while the lead
            // holds.
            if (CoreGameManager.currentMatchType == MatchType.Topspeed
                && CoreGameManager.current.teamA.score - CoreGameManager.current.teamB.score >= 3) {
                    CoreGameManager.current.SendMessage("skipTimeOut");
            }
        }
    }
    int gameHTtime;//游戏中暂停的时间
    int startHTtime;//开始暂停的时间
    DateTime QuitTime;//退出游戏的时间
    /// <summary>
    /// Unity calls this when the app goes to or comes back from the background; the pause start is
    /// kept both as realtimeSinceStartup seconds and as wall-clock time.
    /// </summary>
    public void OnApplicationPause(bool isPause) {
        if (isPause) {
            startHTtime = (int)Time.realtimeSinceStartup;
            QuitTime = DateTime.Now;
        } else{
            // Whole seconds spent paused, truncated by the int casts.
            gameHTtime = (int)Time.realtimeSinceStartup - startHTtime;
            Daojishi_HT(gameHTtime);
            if (CoreGameManager.currentMatchType == MatchType.GuildBattle) {
                // TimeSpan.FromSeconds adds the whole paused time in seconds here.
                var addserver = QuitTime + TimeSpan.FromSeconds(gameHTtime) - DateTime.Now;
                // addserver is the realtime pause minus the wall-clock time since QuitTime; for
                // example, a 60 s realtime pause over 62 s of wall clock gives -2 s, which moves
                // the guild deadline 2 s later.
                localfightEndTime -= addserver;
            }
	    }
    }
    /// <summary>
    /// Takes the paused seconds off the countdown, then rebases countdow so the next
    /// 420-minus-elapsed calculation carries on from the new value.
    /// </summary>
    private void Daojishi_HT(int elapsedSeconds)
    {
        timecount_ -= elapsedSeconds;
        timeCountdown_.text = CCMath.TimeSecondToMMSS(timecount_);
        // With timecount_ at 300, countdow becomes now minus 120 s, so the next tick gives 420 -
        // 120 = 300, less any time since resuming.
        countdow = DateTime.Now.AddSeconds(timecount_-downtime);
    }
    private int scoreOur;
    private int scoreVs;
    private int tempA;
    private int tempB;
    private bool isExe;
}
