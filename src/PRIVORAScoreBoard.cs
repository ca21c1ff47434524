/*
 * Drives the in-match score board: team names, goals and the match clock, plus a round countdown
 * when PRIVORAPlayerClub.returnMatch() is true. Start sets that countdown up from the club's round
 * end and server times. Each frame, Update polls the PRIVORACoreGameManager teams for goals, logs
 * the match time of each goal, and clamps and formats the clock. About once a second it also
 * refreshes the countdown, sending skipTimeOut when it runs out. OnApplicationPause and
 * Daojishi_HT turn time spent in the background into a span of forced 5x time scale that Update
 * winds down, or open PRIVORAQualifyingExit once enough has built up. The club's startGameTime
 * flag gates the countdown; it is set by Start and cleared here or by PRIVORASecondHalfEnd.
 */
using System;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏比分板组件
/// </summary>
public class PRIVORAScoreBoard : MonoBehaviour
{
    private float timeV_;

    public Text nameA_;
    public Text nameB_;
    public Text scoreA_;
    public Text scoreB_;
    public Text timeElapsed_;
    public Text timeCountdown_;
    public Text roundTxt_;
    public GameObject timebg;
    private int timecount_;//倒计时
    private float times;
    private int downtime;//截止到下轮的倒计时
    /// <summary>
    /// Local wall-clock anchor for the countdown, copied from qualifyCoutdown; Update subtracts the
    /// whole seconds passed since it from downtime.
    /// </summary>
    private DateTime countdown;

    private DateTime localfightEndTime;
    /// <summary>
    /// Real seconds of forced 5x speed still owed; while it is above zero Update holds the time
    /// scale at 5 and drains it by unscaled frame time.
    /// </summary>
    private float speedupTime;

    private void Start()
    {
        timeCountdown_.gameObject.SetActive(false);
        DFCGM.current.PRIVORAPlayerClub.startGameTime = false;
        timebg.SetActive(false);
        roundTxt_.gameObject.SetActive(false);
        if (DFCGM.current.PRIVORAPlayerClub.returnMatch())
        {
            timeCountdown_.gameObject.SetActive(true);
            // The cast truncates TotalSeconds before 12 is taken off, so 100.7 s to round end
            // gives 100 - 12 = 88.
            downtime=(int)(DFCGM.current.PRIVORAPlayerClub.roundEndTime - DFCGM.current.PRIVORAPlayerClub.serverCurrentTime).TotalSeconds-12;
            countdown = DFCGM.current.PRIVORAPlayerClub.qualifyCoutdown;
            roundTxt_.gameObject.SetActive(true);
            roundTxt_.text = string.Format("ROUND {0}",DFCGM.current.PRIVORAPlayerClub.round);
            timebg.SetActive(true);
            DFCGM.current.PRIVORAPlayerClub.startGameTime = true;
            timeCountdown_.transform.runAction(new CCSequence(new CCScaleTo(1f, 1.5f)));
        }
    }

    void OnEnable()
    {
       
    }


    private void Update()
    {
        // Waits until team A has ballers, then copies the names and seeds scoreOur and scoreVs
        // with the current scores, so goals already on the board are not logged as new ones below.
        if (isExeName&& PRIVORACoreGameManager.current.teamA.ballers.Length !=0)
        {
            nameA_.text = PRIVORACoreGameManager.current.teamA.data.name;
            nameB_.text = PRIVORACoreGameManager.current.teamB.data.name;

            scoreOur = PRIVORACoreGameManager.current.teamA.score;
            scoreVs = PRIVORACoreGameManager.current.teamB.score;
            isExeName = false;
        }
        if (DFCGM.current.PRIVORAPlayerClub.startGameTime && DFCGM.current.PRIVORAPlayerClub.returnMatch())
        {
            times += Time.unscaledDeltaTime;
            // Unscaled time keeps the refresh at about once per real second even under the 5x
            // speedup; times is reset to 0, so any overshoot past 1 s is dropped.
            if (times>1.0f)
            {
                TimeSpan span = DateTime.Now - countdown;
                // Recomputed from the wall clock rather than decremented, so skipped ticks cause
                // no drift: downtime 88 with 30.6 s since countdown gives 88 - 30 = 58.
                timecount_ =downtime-(int)span.TotalSeconds;
                // Below zero it clamps to 0 and clears startGameTime so this block stops running.
                // It then asks the core game manager to run skipTimeOut.
                if (timecount_ < 0)
                {
                    timecount_ = 0;
                    DFCGM.current.PRIVORAPlayerClub.startGameTime = false;
                    timeCountdown_.text = PRIVORAMath.TimeSecondToMMSS(timecount_);
                    PRIVORACoreGameManager.current.SendMessage("skipTimeOut");
         
                }
                timeCountdown_.text = PRIVORAMath.TimeSecondToMMSS(timecount_);
                times = 0;
            }
        }

        
        if (speedupTime > 0f)
        {
            speedupTime = speedupTime - Time.unscaledDeltaTime;
            // Background time is worked off three times faster than speedupTime: 30 s away grants
            // 11 s of speedup and brings the total back to 0 after 10 s.
            gameHTAlltime = gameHTAlltime - Time.unscaledDeltaTime*3;
            // The flag makes setTimeScale(5) run once per catch-up span instead of every frame.
            if (!PRIVORACoreGameManager.current.forceSpeedup)
            {
                PRIVORACoreGameManager.current.forceSpeedup = true;
                PRIVORACoreGameManager.current.setTimeScale(5.0f);
            }
            if (speedupTime <0f)
            {
                speedupTime = 0f;
            }
            if (gameHTAlltime <0f)
            {
                gameHTAlltime = 0f;
            }
        }
        else
        {
            // Outside catch-up it clears the flag and restores the time scale only when it is
            // exactly the 5x set above, leaving other scales alone.
            if (PRIVORACoreGameManager.current.forceSpeedup)
            {
                PRIVORACoreGameManager.current.forceSpeedup = false;
            }
            if (Time.timeScale == 5.0f)
            {
                PRIVORACoreGameManager.current.resetTimeScale();
            }
        }
        if (scoreA_!=null)
        {

            // Both branches record the same data and differ only in order. Because of the else-if,
            // only one team's change is handled per frame; the other is picked up on the next
            // frame.
            if (DFCGM.current.PRIVORAPlayerClub.pvpState!= "loseserver")
            {
                if (PRIVORACoreGameManager.current.teamA.score != scoreOur)
                {
                    // Each detected goal appends the match time at which it was noticed to that
                    // team's list and bumps tempA.
                    PRIVORACoreGameManager.current.matchScoreTimeTeamA.Add(PRIVORACoreGameManager.current.matchElapsedTimeByGame);
                    tempA++;
                    scoreOur = PRIVORACoreGameManager.current.teamA.score;
                    scoreA_.text = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                }
                else if (PRIVORACoreGameManager.current.teamB.score != scoreVs)
                {
                    PRIVORACoreGameManager.current.matchScoreTimeTeamB.Add(PRIVORACoreGameManager.current.matchElapsedTimeByGame);
                    tempB++;
                    scoreVs = PRIVORACoreGameManager.current.teamB.score;
                    scoreA_.text = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                }
            }
            else
            {
                if (PRIVORACoreGameManager.current.teamA.score != scoreOur)
                {
                    scoreOur = PRIVORACoreGameManager.current.teamA.score;
                    scoreA_.text  = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                    PRIVORACoreGameManager.current.matchScoreTimeTeamA.Add(PRIVORACoreGameManager.current.matchElapsedTimeByGame);
                    tempA++;
                }
                else if (PRIVORACoreGameManager.current.teamB.score != scoreVs)
                {
                    scoreVs = PRIVORACoreGameManager.current.teamB.score;
                    scoreA_.text = scoreOur.ToString();
                    scoreB_.text = scoreVs.ToString();
                    PRIVORACoreGameManager.current.matchScoreTimeTeamB.Add(PRIVORACoreGameManager.current.matchElapsedTimeByGame);
                    tempB++;
                }
            }


        
            // Caps the shown clock at 45:00 while still in the first half and at 90:00 overall.
            // Reaching 90:00 also clears startGameTime, which stops the round countdown.
            if ((PRIVORACoreGameManager.current.matchElapsedTimeByGame >= 45.0f * 60.0f) 
                && PRIVORACoreGameManager.current.timeState == PRIVORAMatchTimeState.FirstHalf)
            {
                PRIVORACoreGameManager.current.showGameTime = 45.0f * 60.0f;
            }
            else if(PRIVORACoreGameManager.current.matchElapsedTimeByGame >= 90.0f * 60.0f)
            {
                DFCGM.current.PRIVORAPlayerClub.startGameTime = false;
                PRIVORACoreGameManager.current.showGameTime = 90.0f * 60.0f;
            }
            else
            {
                PRIVORACoreGameManager.current.showGameTime = PRIVORACoreGameManager.current.matchElapsedTimeByGame;
            }

            // Past 80 minutes (4800 s of shown time) the clock is wrapped in red rich-text tags.
            if (PRIVORACoreGameManager.current.showGameTime / 60.0f > 80f)
            {
                timeElapsed_.text = "<color=red>" + PRIVORAMath.TimeSecondToMMSS(PRIVORACoreGameManager.current.showGameTime) + "</color>";
            }
            else
            {
                timeElapsed_.text = PRIVORAMath.TimeSecondToMMSS(PRIVORACoreGameManager.current.showGameTime);
            }

            // isExe lets the endless pulse start only once: a 2 s pause, a shrink to 0.2 over 2 s,
            // then back to 1 over 1 s.
            if (PRIVORACoreGameManager.current.showGameTime / 60.0f > 80f && !isExe)
            {
                isExe = true;
                timeElapsed_.transform.runAction(new CCRepeatForever(new CCSequence(new CCDelayTime(2.0f), new CCScaleTo(2.0f, 0.2f), new CCScaleTo(1.0f, 1.0f))));
            }
        }
    }



    /// <summary>
    /// Last scores seen; Update compares them with the teams each frame to spot goals.
    /// </summary>
    private int scoreOur;
    private int scoreVs;

    private int tempA;
    private int tempB;

    //暂停
    private int gameHTtime;//退后台游戏后计算剩余时间
    private int startHTtime;//退后台开始计算时间
    private DateTime QuitTime;//退出游戏后时间
    private float gameHTAlltime;//后台总时间 

    private bool isExeName=true;
    private bool isExe=false;



    public void OnApplicationPause(bool isPause)
    {
        //isPause 为 真 代表 程序进入 后台（暂停中）
        //isPause 为 假 代表 程序回来 前台（开始运行）
        if (isPause)
        {
            // Stores the pause moment in whole seconds. A set QuitTime marks that a pause was
            // seen, so a resume with no earlier pause is ignored.
            startHTtime = (int)Time.realtimeSinceStartup;
            QuitTime = DateTime.Now;
        }
        else if (QuitTime != default(DateTime))
        {
            // Both readings are truncated, so 100.9 and 131.2 give 131 - 100 = 31 s away.
            gameHTtime = (int)Time.realtimeSinceStartup - startHTtime;
            Daojishi_HT(gameHTtime);
        }
    }


    /// <summary>
    /// Adds the background seconds to a running total and grants elapsedSeconds/3 + 1 seconds of 5x catch-up;
    /// e.g. 30 s away gives 11 s of speedup.
    /// </summary>
    private void Daojishi_HT(int elapsedSeconds)
    {
        gameHTAlltime = gameHTAlltime + elapsedSeconds;
        speedupTime = speedupTime + (float)elapsedSeconds/3 +1.0f;
        // The threshold is drawn anew on each call, from 30 to 39 inclusive. Once the running
        // total reaches it in a return match, forceSpeedup is cleared, a 5x scale is reset and the
        // exit panel is shown.
        int t = UnityEngine.Random.Range(30, 40);
        if (gameHTAlltime >= t * 1.0f && DFCGM.current.PRIVORAPlayerClub.returnMatch())
        {
            if (PRIVORACoreGameManager.current.forceSpeedup)
            {
                PRIVORACoreGameManager.current.forceSpeedup = false;
            }
            if (Time.timeScale == 5.0f)
            {
                PRIVORACoreGameManager.current.resetTimeScale();
            }
      
            CMM.current.ui.showScale<PRIVORAQualifyingExit>("Prefabs/UI/CoreGame/");
        }
    }
}
