/*
 * Runs the per-frame match loop for the game manager and sets up the training drills. Update
 * empties the queued commentary, reselects the best defender on a timer, and advances the two half
 * clocks, converting them to game time. It also shows offside lines, tutorial guide popups and
 * skill markers, and moves the match through half time and full time. Half time and full time wait
 * for the current attack to end, with a 20-second hard limit at full time. Other methods switch
 * between real shadows and shadow meshes, and place players and ball for the pass and
 * down-pass-center drills, setting matchState after the layout is done.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
    /// <summary>
    /// With showLight on, Shader.globalMaximumLOD 800 keeps heavier subshaders and every baller and
    /// the referee cast real shadows, with the shadow mesh closed. With it off, LOD 300 drops those
    /// subshaders, real shadows go off and the shadow mesh is opened instead. The loop indexes
    /// teamB.ballers by teamA's length, so both teams need the same number of ballers.
    /// </summary>
    public void settingLight()
    {
        if (DFCGM.current.showLight)
        {
            Shader.globalMaximumLOD = 800;
            ballerShadowDirectionController.closeShadowMesh();
            for (int i = 0; i < teamA.ballers.Length; i++)
            {
                teamA.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                teamA.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                teamB.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                teamB.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            if (refereeBaller != null)
            {
                refereeBaller.bodySkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                refereeBaller.headSkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
        }
        else
        {
            Shader.globalMaximumLOD = 300;
            ballerShadowDirectionController.openShadowMesh();
            for (int i = 0; i < teamA.ballers.Length; i++)
            {
                teamA.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                teamA.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                teamB.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                teamB.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            if (refereeBaller != null)
            {
                refereeBaller.bodySkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                refereeBaller.headSkinnedMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }
    }

    public void saveMatchSaveRate(PRIVORACheckShootType checkType, PRIVORABaller baller, PRIVORABaller goalKeeper, float rand, bool isGKLost,  float saveRate, float pushRate, PRIVORASaveType saveType){

    }

    public void saveGoalKeeperHPInfo(PRIVORABaller goalKeeper){

    }



    public void saveMatchResultInfo(){

    }

    private void repeateCheckIfAutoPlay(){
        PRIVORAPlayMode currentPlayMode = current.playMode;
    }


    /// <summary>
    /// Waits one frame before running startGameRuntime, so every object has run Awake first.
    /// </summary>
    private IEnumerator Start()
    {
    
        yield return null;
        // The match data is ready once every object has woken; PRIVORAGameStart waits for this.
        yield return StartCoroutine(startGameRuntime());
       
    }

    private void Update()
    {
        // Plays queued commentary one name at a time, first in first out. A new clip starts only
        // when the commentary source has stopped, so clips never overlap.
        if (DFCGM.current != null && CMM.current.commentary != null && CMM.current.AudioNameList!=null && !CMM.current.commentary.isPlaying)
        {
            // On Timeout the queue is cleared before the play step below, so nothing queued is
            // spoken after the match ends.
            if (current.matchState == PRIVORAMatchState.Timeout)
            {
                for (int i = CMM.current.AudioNameList.Count - 1; i >= 0; i--)
                {
                    CMM.current.AudioNameList.RemoveAt(i);
                }
            }
            if (CMM.current.AudioNameList.Count > 0)
            {
                tmpAudioName = CMM.current.AudioNameList[0].ToString();
                CMM.current.playCommentaryWithName(tmpAudioName);
                CMM.current.AudioNameList.RemoveAt(0);
            }
        }
        if (current.matchState == PRIVORAMatchState.Normal)
        {
            // In auto play, or whenever teamB defends, the defending side's best defender is
            // cleared and found again against the current ball holder at most every 0.25 s. For
            // example, with the last pick at Time.time 9.7, a frame at 10.0 gives 0.3 > 0.25 and
            // reselects.
            if (current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || current.currentDefensingTeam == current.teamB)
            {
                if (lastHoldingBaller != null && Time.time - lastAutoSelectDefenderTime_ > 0.25f)
                {
                    lastAutoSelectDefenderTime_ = Time.time;
                    lastHoldingBaller.theOtherTeam.myTeamBestDefender = null;
                    lastHoldingBaller.theOtherTeam.findBestDefenderBaller(lastHoldingBaller, false);
                }
            }
        
        }

        if (current.matchState == PRIVORAMatchState.Normal)
        {
            // In HalfAutoPlay with teamA defending, the reselection interval is 0.15 s. It shares
            // lastAutoSelectDefenderTime_ with the block above, so a pick in either block restarts
            // both timers.
            if (current.playMode == PRIVORAPlayMode.HalfAutoPlay)
            {
                if (current.currentDefensingTeam == current.teamA)
                {
                    if (lastHoldingBaller != null && Time.time - lastAutoSelectDefenderTime_ > 0.15f)
                    {
                        lastAutoSelectDefenderTime_ = Time.time;
                        lastHoldingBaller.theOtherTeam.myTeamBestDefender = null;
                        lastHoldingBaller.theOtherTeam.findBestDefenderBaller(lastHoldingBaller, false);
                    }
                }
            }
        }

    

        // playerDefense goes true once teamA is defending and false once teamA is attacking. In
        // any other frame it keeps its value.
        if (playerDefense)
        {
            if (current.currentAttackingTeam == current.teamA)
            {
                playerDefense = false;
            }
        }
        else
        {
            if (current.currentDefensingTeam == current.teamA)
            {
                playerDefense = true;
            }
        }


        realMatchElapsedTime += CMM.current.deltaTime;
        // 5100 game seconds is 85 minutes and 2400 is 40. Each flag latches, so the injury-time
        // commentary plays once per match.
        if (!isGameEnter85Min && current.matchElapsedTimeByGame > 5100)
        {
            isGameEnter85Min = true;
            CMM.current.playCommentary("_50injury_time", 2);

        }
        if (!isGameEnter40Min && current.matchElapsedTimeByGame > 2400)
        {
            isGameEnter40Min = true;
        }


        // The half clocks advance only after realGameStart and while AI is not paused. They use
        // unscaled time, so slow motion does not slow the clock, except in Novice matches, which
        // follow the scaled time. Both are multiplied by animSpeedMultiplier.
        if (realGameStart && !pauseAI)
        {
            float deltaTime = CMM.current.unscaledDeltaTime;
            if(DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.Novice){
                deltaTime = CMM.current.deltaTime;
            }

            if (DFCGM.current.PRIVORAPlayerClub.pvpState != "runasclient")
            {
                if(!hasEnterHalfTime)
                {
                    firstHalfMatchElapsedTime += deltaTime * animSpeedMultiplier;
                }
                else
                {
                    secondHalfMatchElapsedTime += deltaTime * animSpeedMultiplier;
                }
            }else{

                // A PvP client advances its clock locally but never past the values received as
                // pvp_*Elapsed. For example, with pvp_firstHalfMatchElapsedTime 30 and a clock at
                // 29.99, a 0.02 step gives 30.01 for one frame, and the next frame snaps it back
                // to 30.
                if(!hasEnterHalfTime)
                {
                    if(firstHalfMatchElapsedTime < pvp_firstHalfMatchElapsedTime){
                        firstHalfMatchElapsedTime += deltaTime * animSpeedMultiplier;
                    }else{
                        firstHalfMatchElapsedTime = pvp_firstHalfMatchElapsedTime;
                    }
                }
                else
                {
                    if(secondHalfMatchElapsedTime < pvp_secondHalfMatchElapsedTime){
                        secondHalfMatchElapsedTime += deltaTime * animSpeedMultiplier;
                    }else{
                        secondHalfMatchElapsedTime = pvp_secondHalfMatchElapsedTime;
                    }
                }
            }



            // Each half has its own real-to-game time factor. The match totals are the sums of
            // both halves, so the second-half values add onto a first half that no longer grows.
            firstHalfMatchElapsedTimeByGame = firstHalfMatchElapsedTime * firstHalfGameAndRealTimeFactor_;
            secondHalfMatchElapsedTimeByGame = secondHalfMatchElapsedTime * secondHalfGameAndRealTimeFactor_;

            matchElapsedTime = firstHalfMatchElapsedTime+secondHalfMatchElapsedTime;
            matchElapsedTimeByGame = firstHalfMatchElapsedTimeByGame+secondHalfMatchElapsedTimeByGame;

        }


        // isOffLineAction is cleared at once, so the whistle, commentary, line display and foul
        // run in one frame only. The line goes on the offside line object that matches the sign of
        // the defence line's z.
        if (nextBaller!=null && isOffLineAction)
        {
            receivingBaller = null;
            isOffLineAction = false;
            isShowAnyLine = true;
            showAnyLineTime = 0f;
            CMM.current.playSoundEffect("Audio/_12RefereeShortWhistle");
            football.closeGoalCheck();
            CMM.current.playCommentary("_25offside", 1);
            if (nextBaller.theOtherTeam.defenseLine.z > 0f)
            {
                // 右半场
                offsideLine.transform.position = new Vector3(nextBaller.theOtherTeam.defenseLine.x, 0.1f, nextBaller.theOtherTeam.defenseLine.z);
                offsideLine.gameObject.SetActive(true);
            }
            else
            {
                // 左半场
                offsideLineMinusX.transform.position = new Vector3(nextBaller.theOtherTeam.defenseLine.x, 0.1f, nextBaller.theOtherTeam.defenseLine.z);
                offsideLineMinusX.gameObject.SetActive(true);
            }
            attackLine.gameObject.SetActive(true);
            // During a goal celebration the offside is shown but no foul is called.
            if (current.matchState != PRIVORAMatchState.Goal)
            {

                current.foul(nextBaller, null, false, false);

            }

        }


        // Counts in unscaled time, so the lines still hide after 2 s while the game is paused with
        // time scale 0.
        if (isShowAnyLine)
        {
            showAnyLineTime += Time.unscaledDeltaTime;
            if (showAnyLineTime > 2)
            {
                isShowAnyLine = false;
                showAnyLineTime = 0f;
                offsideLine.gameObject.SetActive(false);
                offsideLineMinusX.gameObject.SetActive(false);
                attackLine.gameObject.SetActive(false);
            }

        }

        if (matchState == PRIVORAMatchState.Normal || 
            matchState == PRIVORAMatchState.TrainLongPassBall ||
            matchState == PRIVORAMatchState.TrainGameDownPassCenter ||
            matchState == PRIVORAMatchState.TrainGameBeforeStart || 
            matchState == PRIVORAMatchState.TrainGame2PersonPass ||
            matchState == PRIVORAMatchState.TrainGame3PersonPass)
        {
            // In open play and the listed training states, a shoot tap left set is dropped every
            // frame, so it does not carry over.
            if (football.isTapShootButton)
            {
                football.isTapShootButton = false;
            }
        }

        // This runs while guide 10000 is not passed and 10005 is passed. Guide 10000 is closed
        // before time is frozen and the match speech popup is shown.
        if (yongCupGuideState && !DFCGM.current.PRIVORAPlayerClub.passGuide(10000) && DFCGM.current.PRIVORAPlayerClub.passGuide(10005) && matchState == PRIVORAMatchState.Normal)
        {
            showZhanShuTime = -1f;
            if (showZhanShuTime < 0)
            {
                DFCGM.current.PRIVORAPlayerClub.closeGuide(10000);
                current.setTimeScale(0);
                CMM.current.ui.show<PRIVORAGuideCommonMatchSpeak>("Prefabs/UI/Guide/").loadData(new int[] { 10000 });
            }
        }

        if (DFCGM.current.PRIVORAPlayerClub.matchType == PRIVORAGameMatchType.FetterGuide)
        {
           
            // Once guide 10401 is passed and 10402 is not, fetterGuideDelayTime counts down in
            // unscaled time. When it goes below zero, 10402 is closed, motion and time stop, and
            // speeches 10403 and 10404 are shown.
            if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10401) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10402) && matchState == PRIVORAMatchState.Normal)
            {    
                fetterGuideDelayTime -= Time.unscaledDeltaTime;
                if (fetterGuideDelayTime < 0f)
                {
                    DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10402);
                    current.stopKinetic();
                    current.setTimeScale(0);
                    CMM.current.ui.show<PRIVORAGuideCommonMatchSpeak>("Prefabs/UI/Guide/").loadData(new int[] { 10403, 10404 });
                }
            }
            // Between guides 10418 and 10419, fetterGuideTime counts down in unscaled time.
            // Closing 10419 when it runs out stops this block, and skipTimeOut is called.
            if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10418) && !DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10419))
            {    
                fetterGuideTime -= Time.unscaledDeltaTime;
                if (fetterGuideTime < 0f)
                {
                    DFCGM.current.PRIVORAPlayerClub.closeGuide(PRIVORAGuideStateType.GuideFetter10419);
                    skipTimeOut();
                }
            }
        }

        if (current.playerDefense)
        {
            // With player defense on but no defending team, this return skips the rest of Update
            // for that frame, including the half-time, full-time and match-info checks.
            if (!current.currentDefensingTeam)
            {
                return;
            }
            // Puts the skill marker under the best defender. When the defender changes, the marker
            // on the old one is closed.
            if (!isShowSkill_)
            {
                showSkillUnderRoot(current.currentDefensingTeam.myTeamBestDefender);
            }
            else if (lastSkillBaller_ != current.currentDefensingTeam.myTeamBestDefender)
            {
                closeSkillUnderRoot(lastSkillBaller_);
            }
        }
        else
        {
            closeSkillUnderRoot(lastSkillBaller_);
        }

        // Recomputed every frame from the configured half lengths, each plus a 20 s grace. For
        // example, halves of 150 and 150 give allMatchElapsedTime 300,
        // firstHalffinishMatchElapsedTime 170 and finishMatchElapsedTime 320.
        allMatchElapsedTime = CoreGameFirstHalfMatchRealTime + CoreGameSecondHalfMatchRealTime;
        firstHalffinishMatchElapsedTime = CoreGameFirstHalfMatchRealTime + 20f;
        finishMatchElapsedTime = allMatchElapsedTime + 20f;
        if (timeState == PRIVORAMatchTimeState.BaSaTime || timeState == PRIVORAMatchTimeState.HuangMaTime)
        {
            // In these two time states the match ends at the first-half length, but only in open
            // play with no shot starting and no ball trajectory running.
            if (matchState == PRIVORAMatchState.Normal && matchElapsedTime >= CoreGameFirstHalfMatchRealTime && !football.shootStarting && !football.trajectory.enable)
            {
                timeState = PRIVORAMatchTimeState.MatchEnd;
                matchState = PRIVORAMatchState.Timeout;
                timeOut();
            }
        }
        if (timeState == PRIVORAMatchTimeState.FirstHalf)
        {
            if (matchState == PRIVORAMatchState.Normal && matchElapsedTime >= CoreGameFirstHalfMatchRealTime)
            {

                // When the first half's time is up, the attacking team is recorded once, but only
                // while an outfield player holds the ball, and the defended goal centre is stored
                // at height 1.2. Half time starts once that attack is over, so an attack in
                // progress is never cut off.
                if (!lockFirstHalfAttackingTeam && lastHoldingBaller != null && lastHoldingBaller.positionType != PRIVORACardPostionMini.GK)
                {
                    lockFirstHalfAttackingTeam = true;
                    lastAttackingTeam = currentAttackingTeam;
                    defensingGoalmouthCenterPoint = new Vector3(0f, 1.2f, currentDefensingTeam.goalmouthCenterPoint.z);
                }

                if (lockFirstHalfAttackingTeam && !isAttacking())
                {
                    timeState = PRIVORAMatchTimeState.SecondHalf;
                    hasEnterHalfTime = true;
                    matchState = PRIVORAMatchState.HalfTime;
                    halfTime();
                }
            }


        }
        else if (timeState == PRIVORAMatchTimeState.SecondHalf && matchElapsedTime >= allMatchElapsedTime)
        {
            // Works like the first-half check. On top of it, finishMatchElapsedTime ends the match
            // even if the attack has not ended.
            if (!lockSecondHalfAttackingTeam && lastHoldingBaller != null && lastHoldingBaller.positionType != PRIVORACardPostionMini.GK)
            {
                lockSecondHalfAttackingTeam = true;
                lastAttackingTeam = currentAttackingTeam;
                defensingGoalmouthCenterPoint = new Vector3(0f, 1.2f, currentDefensingTeam.goalmouthCenterPoint.z);
            }
            if (lockSecondHalfAttackingTeam && !isAttacking())
            {
                timeState = PRIVORAMatchTimeState.MatchEnd;
                matchState = PRIVORAMatchState.Timeout;
                timeOut();
            }
            if (matchElapsedTime >= finishMatchElapsedTime)
            {
                timeState = PRIVORAMatchTimeState.MatchEnd;
                matchState = PRIVORAMatchState.Timeout;
                timeOut();
            }
        }

        // When rounded elapsed time passes submitLeagueMatchCount outside PreStart and KickStart,
        // the lock is set, the threshold rises by 20 and match info is submitted. For example,
        // with the count at 0, an elapsed 0.6 rounds to 1 and triggers it. The lock keeps it from
        // firing again until something clears lockEnterLeagueMatchState.
        if (!lockEnterLeagueMatchState && currentMatchType == PRIVORAMatchType.League && Mathf.RoundToInt(matchElapsedTime) > submitLeagueMatchCount && matchState != PRIVORAMatchState.PreStart && matchState != PRIVORAMatchState.KickStart)
        {
            lockEnterLeagueMatchState = true;
            submitLeagueMatchCount += 20;
            submitLeagueMatchInfo();
        }

        // Same pattern for arena matches, with a lock of its own. The threshold is the same
        // submitLeagueMatchCount counter.
        if (!lockEnterArenaMatchState && currentMatchType == PRIVORAMatchType.Arena && Mathf.RoundToInt(matchElapsedTime) > submitLeagueMatchCount && matchState != PRIVORAMatchState.PreStart && matchState != PRIVORAMatchState.KickStart)
        {
            lockEnterArenaMatchState = true;
            submitLeagueMatchCount += 20;
            submitArenaMatchInfo();
        }
    }

    private void submitLeagueMatchInfo()
    {
        StartCoroutine(doSubmitLeagueMatchInfo());
    }

    private IEnumerator doSubmitLeagueMatchInfo()
    {
        yield return null;
    }



    public void submitArenaMatchInfo()
    {
      StartCoroutine(doSubmitArenaMatchInfo());
    }

    private IEnumerator doSubmitArenaMatchInfo()
    {
        yield return null;
    }

    public void startTrainGame2Person()
    {
        StartCoroutine(startTrainGame2PersonNow());

    }

    private IEnumerator startTrainGame2PersonNow()
    {
        yield return null;
    }

    private void startTrainGame3Person()
    {
        StartCoroutine(startTrainGame3PersonNow());

    }

    private IEnumerator startTrainGame3PersonNow()
    {
        yield return null;
    }

    private void closeTrainGame3Person()
    {
        StartCoroutine(closeTrainGame3PersonNow());

    }

    private IEnumerator closeTrainGame3PersonNow()
    {


        football.setColliderEnabled(true);
        football.StopRigibodyMove();

        teamA.data.points = 30;

        // Baller 8 stands at x = -31 turned -31 degrees. The ball goes to the other side at x =
        // 31.
        teamA.ballers[8].transform.rotation = Quaternion.Euler(new Vector3(0, -31, 0));
        teamA.ballers[8].transform.position = new Vector3(-31f, 0.0f, 0f);


        // The ball's z is the keeper's z minus 31 × tan of baller 8's yaw. eulerAngles reads the
        // yaw as 329 degrees, and tan(329°) ≈ -0.601, so the ball sits about 18.6 units past the
        // keeper's z.
        football.transform.position = new Vector3(31f, 0.145f, teamA.ballers[8].theOtherTeam.GKBaller.transform.position.z - 31f * Mathf.Tan(Mathf.Deg2Rad * teamA.ballers[8].transform.eulerAngles.y));

        if (FollowPlayerAndVerticalLine.current != null)
        {
            FollowPlayerAndVerticalLine.current.followPlayer(football.transform, 2f);
        }

        // The drill state is set before the wait, so Update already treats the match as this drill
        // while the kick is delayed.
        matchState = PRIVORAMatchState.TrainGame3PersonPass;


        // WaitForSeconds uses scaled time, so a time scale of 0 holds this coroutine until time
        // runs again. After that a kick with no kicker is played, and forceMoveForwardTimer drives
        // the ball forward for 1.
        yield return new WaitForSeconds(0.4f);

        CMM.current.playSoundEffect("Audio/_8FootballKick");
        football.kickedBy(null);
        football.forceMoveForwardTimer = 1f;

    }

    private void resetTrainGame2Person()
    {
        StartCoroutine(resetTrainGame2PersonNow());
    }
    private void resetTrainGame3Person(int[] ids)
    {
        StartCoroutine(resetTrainGame3PersonNow(ids));
    }

    private IEnumerator resetTrainGame2PersonNow()
    {
        yield return null;
    }

    private IEnumerator resetTrainGame3PersonNow(int[] ids){
        yield return null;
    }

    /// <summary>
    /// Sets up the two-person pass drill. Baller 9 at z -5.5 faces +z and baller 10 at z 3.5 faces
    /// -z, so they face each other across the centre. The ball sits at z -4.92, 0.58 in front of
    /// baller 9.
    /// </summary>
    private void resetTrainGame2PersonPass()
    {
        football.setColliderEnabled(true);
        stopKinetic();
		football.transform.position = new Vector3(0.4f, 0.145f, -4.92f);
        if (refereeBaller != null)
        {
            refereeBaller.gameObject.SetActive(false);
        }
        teamA.ballers[9].gameObject.SetActive(true);
        teamA.ballers[10].gameObject.SetActive(true);
		// stopTickMoveTo keeps both ballers from being moved while the drill is laid out.
		teamA.ballers[9].stopTickMoveTo = true;
        teamA.ballers[10].stopTickMoveTo = true;
        teamA.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        teamA.ballers[9].transform.position = new Vector3(0f, 0f, -5.5f);
        teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        teamA.ballers[10].transform.position = new Vector3(0f, 0f, 3.5f);

        // The 401 effect marks baller 10 as the pass target. It is removed from baller 9, who
        // holds the ball and is selected.
        removeSkillEffect(teamA.ballers[9].transform);
        showSkillEffect(teamA.ballers[10].transform, 401);

        lastHoldingBaller = teamA.ballers[9];
        selectedBaller = teamA.ballers[9];

		// The ball collider is enabled while the ball is placed and then disabled. It stays off
		// until something else turns it back on.
		football.setColliderEnabled(false);

        if (switchCameras != null)
        {
            switchCameras.correctCurrentCamera();
        }
        CMM.current.backgroudMusic.Stop();
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");

        // The drill state is set last, after ball, players, camera and whistle are ready.
        matchState = PRIVORAMatchState.TrainGame2PersonPass;
    }

    /// <summary>
    /// Sets up the three-person pass drill. Baller 8 starts at z -4.16 facing +z with the ball 0.56
    /// ahead of him. Baller 10 faces him from z 4.2, and baller 9 stands at x 5.92 facing -x toward
    /// the middle. Here the ball collider stays enabled.
    /// </summary>
    private void resetTrainGame3PersonPass(){
        stopKinetic();
        football.setColliderEnabled(true);
        football.StopRigibodyMove();

        football.transform.position = new Vector3(-2.44f, 0.145f, -3.6f);

        if (refereeBaller != null)
        {
            refereeBaller.gameObject.SetActive(false);
        }

        teamA.ballers[8].gameObject.SetActive(true);
        teamA.ballers[9].gameObject.SetActive(true);
        teamA.ballers[10].gameObject.SetActive(true);
        teamA.ballers[8].stopTickMoveTo = true;
        teamA.ballers[9].stopTickMoveTo = true;
        teamA.ballers[10].stopTickMoveTo = true;

        teamA.ballers[8].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        teamA.ballers[8].transform.position = new Vector3(-2.62f, 0f, -4.16f);

        teamA.ballers[9].transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
        teamA.ballers[9].transform.position = new Vector3(5.92f, 0f, 0f);

        teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        teamA.ballers[10].transform.position = new Vector3(-2.62f, 0f, 4.2f);

        removeSkillEffect(teamA.ballers[8].transform);
        // Both receivers get the 401 target effect, and the passer, baller 8, has his removed.
        showSkillEffect(teamA.ballers[9].transform, 401);
        showSkillEffect(teamA.ballers[10].transform, 401);

        lastHoldingBaller = teamA.ballers[8];
        selectedBaller = teamA.ballers[8];

        if (switchCameras != null)
        {
            switchCameras.correctCurrentCamera();
        }
        CMM.current.backgroudMusic.Stop();
        CMM.current.playSoundEffect("Audio/_11RefereeLongWhistle");

       matchState = PRIVORAMatchState.TrainGame3PersonPass;
    }


    public void startDownPassCenterGame()
    {

        StartCoroutine(startDownPassCenterGameNow());


    }

    private IEnumerator startDownPassCenterGameNow()
    {
        yield return null;
    }

    /// <summary>
    /// Sets up the down-pass-center drill. teamA baller 7 and the ball both start at (-31, 0, 0) on
    /// the left touchline area, with teamA baller 10 at the pitch centre.
    /// </summary>
    private void resetDownPassCenterGame()
    {
        football.setColliderEnabled(true);
        stopKinetic();
        football.transform.position = new Vector3(-31f, 0.11f, 0f);
        if (refereeBaller != null)
        {
            refereeBaller.gameObject.SetActive(false);
        }
        teamA.ballers[7].gameObject.SetActive(true);
        teamA.ballers[10].gameObject.SetActive(true);

        teamA.data.points = 30;
        teamA.ballers[7].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        teamA.ballers[7].transform.position = new Vector3(-31f, 0f, 0f);
        teamA.ballers[10].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        teamA.ballers[10].transform.position = new Vector3(0f, 0f, 0f);

        // Clearing the temporary velocity keeps baller 7 from carrying motion from earlier play
        // into the drill.
        teamA.ballers[7].setTempVelocity(Vector3.zero, 0f, 0f);

        lastHoldingBaller = teamA.ballers[7];
        selectedBaller = teamA.ballers[7];

        // The ball collider is switched off again after the ball is positioned.
        football.setColliderEnabled(false);

        // Two teamB ballers face -z. Baller 7 is at (-31, 0.1, 30), up the same flank, and baller
        // 0 is at (0, 0, 50) in the middle of that end.
        teamB.ballers[7].gameObject.SetActive(true);
        teamB.ballers[0].gameObject.SetActive(true);
        teamB.ballers[7].setTempVelocity(Vector3.zero, 0f, 0f);
        teamB.ballers[7].transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        teamB.ballers[7].transform.position = new Vector3(-31f, 0.1f, 30f);
        teamB.ballers[0].transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        teamB.ballers[0].transform.position = new Vector3(0f, 0f, 50f);

        if (switchCameras != null)
        {
            switchCameras.correctCurrentCamera();
        }


    }


    private void doDownPassCenterGameFailed(int[] ids)
    {
        StartCoroutine(doDownPassCenterGameFailedNow(ids));
    }

    private IEnumerator doDownPassCenterGameFailedNow(int[] ids)
    {
        yield return null;
    }

    private void closeDownPassCenterGame()
    {
        StartCoroutine(closeDownPassCenterGameNow());
    }

}
