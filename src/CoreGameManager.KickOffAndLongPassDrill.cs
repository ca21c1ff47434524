using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{

    private IEnumerator trainLongPassBallGameFinish()
    {
        GuideCommonMatchSpeak ui = CMM.current.ui.show<GuideCommonMatchSpeak>();
        ui.loadData(new int[] { 20012 });
        while (true)
        {
            if (ui.isRealClose)
            {
                DestroyImmediate(ui.gameObject);
                break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }
        // The guide task is sent only when the club is not in its reset state.
        if (!GM.current.playerClub.getResetState()) GM.current.SendGuideTaskId("主线任务下底传中训练赛胜利");
        DownPassCenterTrainMatchFinish process = new DownPassCenterTrainMatchFinish();
        yield return StartCoroutine(process.sync());

        // On a server error the coroutine stops, the flag stays set and the scene does not change,
        // so the match end can be run again.
        if (process.hasServerError)
        {
            yield break;
        }
        else
        {
            process.syncToMemory();

            // The training flag is cleared only after the result has been saved to memory, so a
            // failed sync does not mark the match as done.
            GM.current.playerClub.isDownPassCenterGame = false;

            CMM.current.ui.show<LoadingBoard>();
            // The loading board is given 0.7 s to show before the looping sound is stopped and the
            // community scene is loaded.
            yield return new WaitForSeconds(0.7f);
            CMM.current.soundEffectBackup2.loop = false;
            CMM.current.soundEffectBackup2.Stop();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield return new WaitForEndOfFrame();
            yield break;
        }
    }

    private IEnumerator trainLongPassBallFootballTakeDown()
    {
        GuideStepMatchButtonMask buttonMask = CMM.current.ui.show<GuideStepMatchButtonMask>();
        GM.current.playerClub.resetLongPassBallGame();

        GuideCommonMatchSpeak ui = CMM.current.ui.show<GuideCommonMatchSpeak>();
        // State is set before the reset so that play logic treats the match as not started while
        // the dialogue runs.
        matchState = MatchState.TrainGameBeforeStart;
        resetLongPassBallGame();
        ui.loadData(new int[] { 20101, 20102 });
        while (true)
        {
            if (ui.isRealClose)
            {
                DestroyImmediate(ui.gameObject);
                break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }

        matchState = MatchState.TrainLongPassBall;
        DestroyImmediate(buttonMask.gameObject);

        CMM.current.soundEffect.volume = 1;
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");

        yield return new WaitForEndOfFrame();
    }

    private IEnumerator repeatDuringSplash(Action resetBlock)
    {
        // Calls resetBlock on every frame for about two seconds of game time, so whatever it
        // resets stays pinned while the splash is shown.
        float timer = 0;
        while (timer < 2f)
        {
            resetBlock();
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
    }
    private IEnumerator trainLongPassBallFootballTakeDown(int[] ids)
    {
        GM.current.playerClub.resetLongPassBallGame();

        // Velocities of teamA baller 10 and teamB baller 0 are zeroed before the dialogue, so the
        // arrays need at least 11 and 1 ballers.
        teamA.ballers[10].setTempVelocity(Vector3.zero);
        teamB.ballers[0].setTempVelocity(Vector3.zero);

        // The button mask stays up until the match state switches to TrainLongPassBall, which
        // keeps the player from acting during the dialogue and the reset.
        GuideStepMatchButtonMask buttonMask = CMM.current.ui.show<GuideStepMatchButtonMask>();
        GuideCommonMatchSpeak ui = CMM.current.ui.show<GuideCommonMatchSpeak>();

        ui.loadData(ids);

        while (true)
        {
            if (ui.isRealClose)
            {
                DestroyImmediate(ui.gameObject);
                break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }

        // The reset splash is started without waiting for it; the loop below waits the same two
        // seconds so the state change happens after the splash ends.
        StartCoroutine(repeatDuringSplash(() => resetLongPassBallGame()));

        float timer = 0;
        while (timer < 2.0f)
        {
            timer += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        matchState = MatchState.TrainLongPassBall;
        DestroyImmediate(buttonMask.gameObject);
        CMM.current.backgroudMusic.Stop();
        CMM.current.soundEffect.volume = 1;
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");

        yield return new WaitForEndOfFrame();
    }
#if false // lesser copy of resetLongPassBallGame: the built one is in CoreGameManager.DrillResetsAndGameStart.cs
    public void resetLongPassBallGame()
    {
        // Only the first teamA baller and the second teamB baller get the new curve: 0.1, 0, 3, 3,
        // with firstPointOut 0.5 and endPointIn 0.
        teamA.ballers[0].BinitStand = false;
        foreach (Baller baller in teamA.ballers)
        {
            baller.addTempPredictedVelocity(Vector3.zero);
        }
        foreach (Baller baller in teamB.ballers)
        {
            baller.addTempPredictedVelocity(Vector3.zero);
        }
        teamA.ballers[0].progressTimeCurve3 = new CCAnimationCurveData(0.1f, 0f, 3f, 3f);
        teamA.ballers[0].progressTimeCurve3.firstPointOut = 0.5f;
        teamA.ballers[0].progressTimeCurve3.endPointIn = 0;
        teamB.ballers[1].progressTimeCurve3 = new CCAnimationCurveData(0.1f, 0f, 3f, 3f);
        teamB.ballers[1].progressTimeCurve3.firstPointOut = 0.5f;
        teamB.ballers[1].progressTimeCurve3.endPointIn = 0;

    }
#endif

    private IEnumerator longPassTrainMatchFinish()
    {
        GuideCommonMatchSpeak ui = CMM.current.ui.show<GuideCommonMatchSpeak>();
        ui.loadData(new int[] { 20112 });
        while (true)
        {
            if (ui.isRealClose)
            {
                DestroyImmediate(ui.gameObject);
                break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }
        if (!GM.current.playerClub.getResetState()) GM.current.SendGuideTaskId("主线任务长传身后训练赛胜利");
        LongPassTrainMatchFinish process = new LongPassTrainMatchFinish();
        yield return StartCoroutine(process.sync());

        if (process.hasServerError)
        {
            yield break;
        }
        else
        {
            process.syncToMemory();

            GM.current.playerClub.isLongPassBallGame = false;

            CMM.current.ui.show<LoadingBoard>();
            yield return new WaitForSeconds(0.7f);
            CMM.current.soundEffectBackup2.loop = false;
            CMM.current.soundEffectBackup2.Stop();
            CMM.current.LoadSceneLevel(CMSceneLevel.Community);
            yield return new WaitForEndOfFrame();
            yield break;
        }
    }

    private IEnumerator dropFootballToBaller(Baller currentBaller, float factor)
    {
        float frame = 0;
        Football ball = CoreGameManager.current.football;
        float startY = ball.transform.position.y;
        while (frame < 12f)
        {
            // Subtracts startY/12 from the current height each frame, so over 12 frames a ball
            // starting at height 6 drops 0.5 per frame and reaches 0; Min keeps it from rising,
            // Max stops it at its own radius above the ground.
            float y = Mathf.Min(ball.transform.position.y - startY / 12f, ball.transform.position.y);
            y = Mathf.Max(y, ball.realRadius);
            ball.transform.position = new Vector3(ball.transform.position.x, y, ball.transform.position.z);
            frame++;
            yield return new WaitForEndOfFrame();
        }
        // After the drop the ball is placed `factor` units straight ahead of the baller, in the
        // baller's local forward direction.
        ball.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * factor);
    }

    private IEnumerator recoverGoalKeeperEnergy(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Restores the keeper of the team that conceded, the opponent of lastGoalTeam, to full
        // energy after the delay.
        Baller keeper = lastGoalTeam.GKBaller.theOtherTeam.GKBaller;
        keeper.hpValue = keeper.data.energy;
    }

    public IEnumerator OutSideOrGoal() //出界or进球
    {
        // A debug hook, when set, skips all goal handling: the ball is stopped with its collider
        // on and play resumes at once.
        if (DEBUG_OUTSIDE_OR_GOAL != null)
        {
            football.setColliderEnabled(true);
            football.StopRigibodyMove();
            matchState = MatchState.Normal;
            DEBUG_OUTSIDE_OR_GOAL();
            yield break;
        }

        if (matchState == MatchState.HalfTime)
        {
            yield break;
        }
        if (matchState == MatchState.Timeout)
        {
            yield break;
        }

		if (lastShootBaller != null)
		{
            lastShootBaller.ForwardTo(Vector3.zero, lastShootBaller.getMaxVelocity(), CoreGameManager.current.football.transform.position);
            lastShootBaller.TurnTo(Vector3.zero);
        }

        // A goal by the home team only counts when the last shooter belongs to lastGoalTeam; any
        // other case, including a null shooter, takes the away-goal branch.
        if (lastShootBaller && lastShootBaller.team == lastGoalTeam && lastGoalTeam == teamA)     //如果是主队进球
        {
            if (GM.current.playerClub.pvpState == "runasserver")        //如果是pvpgame
            {
                matchState = MatchState.AfterGoal;    //将比赛状态切换为进球后
            }
            else
            {
                if (GM.current.showCelebrateCamera)
                {
                    matchState = MatchState.Celebrate;
                }
                else
                {
                    matchState = MatchState.AfterGoal;    //将比赛状态切换为进球后
                }
            }
        }
        else        //如果是客队进球
        {
            // When an away goal comes at or after full time, the state is left as it is, so the
            // AfterGoal wait below is skipped and kick-off runs at once.
            if (CoreGameManager.current.matchElapsedTime >= CoreGameFirstHalfMatchRealTime + CoreGameSecondHalfMatchRealTime)      //如果此时比赛时间大于等于比赛的总时间
            {
            }
            else
            {
                matchState = MatchState.AfterGoal;    //将比赛状态切换为进球后
            }
        }

        // Polled on fixed steps; the coroutine stays here until other code moves the match out of
        // AfterGoal. Celebrate is never waited on here.
        while (matchState == MatchState.AfterGoal)        //比赛状态为进球后时等待
        {
            yield return new WaitForFixedUpdate();
        }

        // The team that conceded kicks off, and its baller at index 9 becomes the last holder; the
        // team arrays must have at least ten ballers.
        lastHoldingBaller = (lastGoalTeam == teamA ? teamB : teamA).ballers[9];
        if (lastGoalTeam == teamB)
        {
            yield return new WaitForSeconds(1f);
        }

        yield return StartCoroutine(kickOff((lastGoalTeam == teamA ? teamB : teamA)));
    }

    public IEnumerator kickOff(Team kickOffTeam) //开球
    {
        if (matchState == MatchState.Timeout)
        {
            yield break;
        }

        if (GM.current.playerClub.pvpState == "runasclient" || GM.current.playerClub.pvpState == "runasserver")
        {
            // In a PvP match the first kick-off only records the team and a wait state and then
            // returns; a later call, once pvp_waitstate is set or the game has started, goes on
            // with the real kick-off.
            if (GM.current.playerClub.pvp_waitstate == "" && !GM.current.playerClub.pvp_gamestart)
            {
                GM.current.playerClub.pvp_waitstate = "waitkickoff";
                GM.current.playerClub.pvp_kickoffteam = kickOffTeam;

                yield return new WaitForSeconds(0f);
                yield break;
            }
        }

        // Clearing the wait state and marking the game started here means every later kick-off in
        // PvP skips the waiting branch.
        GM.current.playerClub.pvp_waitstate = "";
        GM.current.playerClub.pvp_gamestart = true;

        initpvpballerpos();
        matchState = MatchState.KickOff;
        mainCameraBeforeFarToNear = true;
        CoreGameManager.current.stopKinetic();
        // Kick-off waits until kinetic updates have stopped after stopKinetic, and logs an error
        // on every fixed step that they have not.
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }

        // After half time, and after any goal, the reset runs every frame for two seconds so a
        // pending baller change is applied and positions hold steady. The 0:0 opening kick-off
        // resets only once.
        if (CoreGameManager.current.hasEnterHalfTime)
        {
            yield return StartCoroutine(repeatDuringSplash(() => {
                if (GM.current.playerClub.isChangeBaller)
                {
                    GM.current.playerClub.isChangeBaller = false;
                    changeTeamBaller();
                    ShowChangeTeamBallerBoard();
                }
                resetBallersAndBall(kickOffTeam);
            }));
        }
        else
		{
            if (teamA.score == 0 && teamB.score == 0)
			{
                resetBallersAndBall(kickOffTeam);
            }
            else
			{
                yield return StartCoroutine(repeatDuringSplash(() => {
                    if (GM.current.playerClub.isChangeBaller)
                    {
                        GM.current.playerClub.isChangeBaller = false;
                        changeTeamBaller();
                        ShowChangeTeamBallerBoard();
                    }
                    resetBallersAndBall(kickOffTeam);
                }));
            }
        }
        mainCameraBeforeFarToNear = false;
        mainCameraFarToNear = true;
        yield return new WaitForSeconds(2f);

        mainCameraFarToNear = false;
        // The client moves straight to Normal, while the host and single-player stay in KickStart.
        matchState = MatchState.KickStart;
        if (GM.current.playerClub.pvpState == "runasclient")
        {
            matchState = MatchState.Normal;
        }
    }
#if false // lesser copy of initpvpballerpos: the built one is in CoreGameManager.AIAndCameras.cs
    public void initpvpballerpos()
    {
        if (GM.current.playerClub.pvpState == "runasclient")
        {
            foreach (CorePlayer a in playerAs)
            {
                // Team A offsets are measured from the baller's maxAX/maxAY. The other groups use
                // playerData.Bx/By and are placed at A coordinates, not B.
                a.Bx = -(a.obj.GetComponentInParent<Baller>().maxAX - a.Ax);
                a.By = -(a.obj.GetComponentInParent<Baller>().maxAY - a.Ay);

                a.obj.transform.position = new Vector3(a.Bx * CMConstant763.TrainingScreenWidthRate, 1, a.By * CMConstant763.TrainingScreenLengthRate);
            }

            foreach (CorePlayer b in playerBs)
            {
                b.Bx = -(b.obj.GetComponentInParent<Baller>().playerData.Bx - b.Ax);
                b.By = -(b.obj.GetComponentInParent<Baller>().playerData.By - b.Ay);

                b.obj.transform.position = new Vector3(b.Ax * CMConstant763.TrainingScreenWidthRate, 1, b.Ay * CMConstant763.TrainingScreenLengthRate);
            }

            foreach (CorePlayer c in playerCs)
            {
                c.Bx = -(c.obj.GetComponentInParent<Baller>().playerData.Bx - c.Ax);
                c.By = -(c.obj.GetComponentInParent<Baller>().playerData.By - c.Ay);

                c.obj.transform.position = new Vector3(c.Ax * CMConstant763.TrainingScreenWidthRate, 1, c.Ay * CMConstant763.TrainingScreenLengthRate);
            }

            foreach (CorePlayer d in playerDs)
            {
                d.Bx = -(d.obj.GetComponentInParent<Baller>().playerData.Bx - d.Ax);
                d.By = -(d.obj.GetComponentInParent<Baller>().playerData.By - d.Ay);

                d.obj.transform.position = new Vector3(d.Ax * CMConstant763.TrainingScreenWidthRate, 1, d.Ay * CMConstant763.TrainingScreenLengthRate);
            }
        }
    }
#endif

    private IEnumerator secondHalfStart()
    {
        firstHalfMatchElapsedTime = CoreGameFirstHalfMatchRealTime;
        // Game clock set to 45 minutes (90 * 60 / 2 = 2700 seconds) at the start of the second
        // half.
        matchElapsedTimeByGame = 90 * 60 / 2;
        for (int i = 0; i < teamA.ballers.Length; i++)
        {
            teamA.ballers[i].StopRigibodyMove();
            teamA.ballers[i].tryInvokingReceiveAI<HalfTimeUnionReceiveAI>(null);
        }
        for (int j = 0; j< teamB.ballers.Length; j++)
        {
            teamB.ballers[j].StopRigibodyMove();
            teamB.ballers[j].tryInvokingReceiveAI<HalfTimeUnionReceiveAI>(null);
        }
        CMM.current.backgroudMusic.Stop();

        CMM.current.soundEffect.volume = 1;
        CMM.current.playSoundEffect("Audio/firstHalfEnd");
        CMM.current.StopCommentary();
        // Picks one of three midfield lines at 30%, 30% and 40%, then always queues the kick-off
        // line.
        int type = UnityEngine.Random.Range(0, 100);
        if (type < 30)
        {
           CMM.current.playCommentary("1_midfield_2", 1);
        }
        else if(type<60){
            CMM.current.playCommentary("2_midfield_1", 1);
        }else{
            CMM.current.playCommentary("3_midfield_2", 1);
        }
        CMM.current.playCommentary("2_kickoff_1", 1);

        CMM.current.ui.show<FirstHalfEnd>();

        yield return new WaitForSeconds(2);

        // Field data is changed for the second half only after the 2 s half-time board.
        modifyTeamFieldDatas(MatchTimeState.SecondHalf);
        CoreGameManager.current.StartGame(MatchTimeState.SecondHalf);
    }
}
