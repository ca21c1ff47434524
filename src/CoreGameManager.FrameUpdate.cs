/*
 * Runs CoreGameManager's per-frame match logic from Unity's Update. It drains the commentary
 * queue, limits how often a best defender is re-chosen, advances the two half clocks and derives a
 * game-scaled clock from them. It then turns those clocks into half-time and match-end
 * transitions. Around that it handles the offside display, tutorial guides that call
 * setTimeScale(0) and set guideLock, and the per-frame success, failure and reset checks of
 * several training drills keyed on matchState. The steps share fields of the partial class, so
 * their order matters: the clocks are updated before the time-state checks that read them, and an
 * early return while the player defends with no defending team skips every step after it.
 */
using DG.Tweening;
using System.IO;
using UnityEngine;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
    /// <summary>
    /// Runs once per rendered frame. The steps below run in order, and several of them change
    /// matchState, which later steps in the same frame then see.
    /// </summary>
    private void Update()
    {
        // Queued commentary plays one name at a time, and only once commentary.isPlaying is false,
        // so names play in queue order without overlapping.
        if(GM.current && CMM.current.commentary && CMM.current.AudioNameList != null && !CMM.current.commentary.isPlaying)
        {
            if(current.matchState == MatchState.Timeout)
            {
                // During Timeout the whole queue is emptied, working from the back, so the Count
                // check below finds nothing and no queued name plays after the match has timed
                // out.
                for(int t = CMM.current.AudioNameList.Count - 1; t >= 0; t--)
                {
                    CMM.current.AudioNameList.RemoveAt(t);
                }
            }
            if(CMM.current.AudioNameList.Count > 0)
            {
                // Index 0 is the oldest entry. It is read, played and then removed. For example, a
                // queue of [a, b] plays a now and plays b on the first later frame where
                // commentary has stopped.
                tmpAudioName = CMM.current.AudioNameList[0].ToString();
                CMM.current.playCommentaryWithName(tmpAudioName);
                CMM.current.AudioNameList.RemoveAt(0);
            }
        }
        if(current.matchState == MatchState.Normal)
        {
            // In AutoPlay, or whenever teamB defends, the defending side's best defender is
            // re-chosen at most once every 0.25 s of scaled time, measured from
            // lastAutoSelectDefenderTime_.
            if(current.playMode == PlayMode.AutoPlay || current.currentDefensingTeam == current.teamB)
            {
                if(lastHoldingBaller && Time.time - lastAutoSelectDefenderTime_ > 0.25f)
                {
                    lastAutoSelectDefenderTime_ = Time.time;
                    lastHoldingBaller.theOtherTeam.myTeamBestDefender = null;
                    lastHoldingBaller.theOtherTeam.findBestDefenderBaller(lastHoldingBaller, false);
                }
            }
        }
        // In HalfAutoPlay with teamA defending, the same re-selection runs more often, every 0.15
        // s. It shares lastAutoSelectDefenderTime_ with the branch above, and whichever branch
        // fires resets that stamp, so at most one re-selection happens per frame.
        if(current.matchState == MatchState.Normal && current.playMode == PlayMode.HalfAutoPlay && current.currentDefensingTeam == current.teamA && lastHoldingBaller && Time.time - lastAutoSelectDefenderTime_ > 0.15f)
        {
            lastAutoSelectDefenderTime_ = Time.time;
            lastHoldingBaller.theOtherTeam.myTeamBestDefender = null;
            lastHoldingBaller.theOtherTeam.findBestDefenderBaller(lastHoldingBaller, false);
        }
        // playerDefense follows possession: it turns false when teamA attacks and true when teamA
        // defends. If teamA is neither, it keeps its last value.
        if(playerDefense && current.currentAttackingTeam == current.teamA) {
            playerDefense = false;
        } else if(!playerDefense && current.currentDefensingTeam == current.teamA) {
            playerDefense = true;
        }
        // realMatchElapsedTime grows every frame in every state, unlike the half clocks below,
        // which advance only in Normal play while pauseAI is false.
        realMatchElapsedTime += Time.deltaTime;
        // Each flag latches on the first frame past its threshold on the game-scaled clock, so the
        // injury-time commentary is triggered only once while the flag stays set.
        if(!isGameEnter85Min && current.matchElapsedTimeByGame > 5100f) {
            isGameEnter85Min = true;
            CMM.current.playCommentary("_50injury_time", 2);
        }
        if(!isGameEnter40Min && current.matchElapsedTimeByGame > 2400f) {
            isGameEnter40Min = true;
        }
        // The half clocks advance by scaled delta time multiplied by animSpeedMultiplier; for
        // example, a 0.02 s frame at a multiplier of 1.5 adds 0.03 s. hasEnterHalfTime picks which
        // half moves.
        if(matchState == MatchState.Normal && !pauseAI) {
            if(GM.current.playerClub.pvpState != "runasclient") {
                if(!hasEnterHalfTime) {
                    firstHalfMatchElapsedTime += Time.deltaTime * animSpeedMultiplier;
                } else {
                    secondHalfMatchElapsedTime += Time.deltaTime * animSpeedMultiplier;
                }
            } else {
                // When pvpState is "runasclient", the local clock follows the pvp_ values. It
                // advances locally while it is behind, and on the next frame after it reaches or
                // passes the target it is set equal to it. It can therefore run ahead by at most
                // one frame's step, for one frame.
                if(!hasEnterHalfTime) {
                    if(firstHalfMatchElapsedTime < pvp_firstHalfMatchElapsedTime) {
                        firstHalfMatchElapsedTime += Time.deltaTime * animSpeedMultiplier;
                    } else {
                        firstHalfMatchElapsedTime = pvp_firstHalfMatchElapsedTime;
                    }
                } else {
                    if(secondHalfMatchElapsedTime < pvp_secondHalfMatchElapsedTime) {
                        secondHalfMatchElapsedTime += Time.deltaTime * animSpeedMultiplier;
                    } else {
                        secondHalfMatchElapsedTime = pvp_secondHalfMatchElapsedTime;
                    }
                }
            }
            // Each half has its own real-to-game factor; for example, 20 s in the first half with
            // a factor of 90 would give 1800 on the game clock. matchElapsedTime is the sum of the
            // real half times and drives the half-time and end checks below.
            firstHalfMatchElapsedTimeByGame = firstHalfMatchElapsedTime * firstHalfGameAndRealTimeFactor_;
            secondHalfMatchElapsedTimeByGame = secondHalfMatchElapsedTime * secondHalfGameAndRealTimeFactor_;
            matchElapsedTime = firstHalfMatchElapsedTime + secondHalfMatchElapsedTime;
            matchElapsedTimeByGame = firstHalfMatchElapsedTimeByGame + secondHalfMatchElapsedTimeByGame;
        }
        // The offside call runs on a frame where nextBaller and isOffLineAction are both set.
        // Clearing isOffLineAction here keeps it from repeating on the following frames.
        if(nextBaller && isOffLineAction)
        {
            receivingBaller = null;
            isOffLineAction = false;
            isShowAnyLine = true;
            showAnyLineTime = 0f;
            CMM.current.playSoundEffect("Audio/_12RefereeShortWhistle");
            football.closeGoalCheck();
            CMM.current.playCommentary("_25offside", 1);
            // The sign of the opposing defense line's z decides which of the two line objects is
            // placed. The line goes at that line's x and z, at height 0.1.
            if(nextBaller.theOtherTeam.defenseLine.z > 0f)
            {
                offsideLine.transform.position = new Vector3(nextBaller.theOtherTeam.defenseLine.x, 0.1f, nextBaller.theOtherTeam.defenseLine.z);
                offsideLine.gameObject.SetActive(true);
            }
            else
            {
                offsideLineMinusX.transform.position = new Vector3(nextBaller.theOtherTeam.defenseLine.x, 0.1f, nextBaller.theOtherTeam.defenseLine.z);
                offsideLineMinusX.gameObject.SetActive(true);
            }
            attackLine.gameObject.SetActive(true);
            // The foul for nextBaller is raised only when matchState is not Goal.
            if(current.matchState != MatchState.Goal)
            {
                current.foul(nextBaller, null, false, false);
            }
        }
        // The lines stay visible for 2 s of unscaled time, so this countdown does not depend on
        // Time.timeScale.
        if(isShowAnyLine)
        {
            showAnyLineTime += Time.unscaledDeltaTime;
            if(showAnyLineTime > 2f)
            {
                isShowAnyLine = false;
                showAnyLineTime = 0f;
                offsideLine.gameObject.SetActive(false);
                offsideLineMinusX.gameObject.SetActive(false);
                attackLine.gameObject.SetActive(false);
            }
        }
        // In Normal play and the listed training states, isTapShootButton is reset on any frame
        // where it is found set.
        if(matchState == MatchState.Normal || matchState == MatchState.TrainLongPassBall || matchState == MatchState.TrainGameDownPassCenter || matchState == MatchState.TrainGameBeforeStart || matchState == MatchState.TrainGame2PersonPass || matchState == MatchState.TrainGame3PersonPass)
        {
            if(football.isTapShootButton)
            {
                football.isTapShootButton = false;
            }
        }
        // In each guide check below, guideLock must be false, and the check sets guideLock when it
        // opens its panel. At most one guide therefore opens per frame, and no further one opens
        // while the lock stays set.
        if(guideState && !guideLock)
        {
            // This guide fires for a teamA holder with one of the listed ids, with both shoot
            // permissions set, standing within 17.5 units of (0, 0, 52) on the ground plane with
            // height dropped. For example, a holder at (10, 3, 40) is about 15.6 away and
            // qualifies. The panel then opens only if shootButtonColor is GREEN.
            if(!guideLock && !GM.current.playerClub.needGuide(106) && possessingBaller && possessingBaller.team == current.teamA && (possessingBaller.data.id == 40006 || possessingBaller.data.id == 40007 || possessingBaller.data.id == 40008 || possessingBaller.data.id == 40009 || possessingBaller.data.id == 40010 || possessingBaller.data.id == 40011 || possessingBaller.data.id == 40066 || possessingBaller.data.id == 40067 || possessingBaller.data.id == 40068 || possessingBaller.data.id == 40069 || possessingBaller.data.id == 40070 || possessingBaller.data.id == 40071) && canPressShoot && canPressSkillShoot && Vector3.Distance(new Vector3(possessingBaller.transform.position.x, 0f, possessingBaller.transform.position.z), new Vector3(0f, 0f, 52f)) <= 17.5f && matchState == MatchState.Normal)
            {
                if(shootButtonColor == ShootButtonColors.GREEN)
                {
                    guideLock = true;
                    current.setTimeScale(0f);
                    CMM.current.ui.show<GuideStep1_6>();
                }
            }
            // Multiplying z by attackForward.z measures depth in the holder's own attacking
            // direction, so a teamB holder at z −20 attacking toward −z reads 20, inside the 5 to
            // 30 window. teamA's selected defender must also be within 2 units, and
            // lastCantCatchUpTime must be more than 1 s old.
            if(!guideLock && !GM.current.playerClub.needGuide(110) && !guideLock && possessingBaller && possessingBaller.team == current.teamB && possessingBaller.transform.position.z * possessingBaller.team.attackForward.z > 5f && matchState == MatchState.Normal && teamA.selectedDefinder && possessingBaller.transform.position.z * possessingBaller.team.attackForward.z < 30f && Vector3.Distance(teamA.selectedDefinder.transform.position, possessingBaller.transform.position) < 2f && current.teamA.lastCantCatchUpTime + 1f < Time.time)
            {
                // The button is looked up by name each frame the condition holds. If it is missing
                // or logicEnable is false, nothing opens and the check repeats on the next frame.
                RightButton rightButton = CMM.current.ui.gameObject.transform.Find("JoystickButtons").gameObject.GetComponentInChildren<RightButton>();
                if(rightButton && rightButton.logicEnable)
                {
                    guideLock = true;
                    current.setTimeScale(0f);
                    CMM.current.ui.show<GuideStep1_10>();
                }
            }
            // The skill must be off cooldown, meaning the time since lastTapSkillTime exceeds
            // SkillCountDownTime. Its activeSkillPoints cost must not exceed the team's points,
            // the holder must be at least 25 deep in the attacking direction, and the first
            // skill's tapAICondition must report ready.
            if(!guideLock && !GM.current.playerClub.needGuide(114) && !guideLock && possessingBaller && possessingBaller.team == current.teamA && possessingBaller.data.id == 40071 && Time.time - possessingBaller.lastTapSkillTime > possessingBaller.SkillCountDownTime && possessingBaller.data.activeSkillPoints <= possessingBaller.team.data.points && possessingBaller.transform.position.z * possessingBaller.team.attackForward.z >= 25f && possessingBaller.lastDefenseBaller && canPressShoot && canPressSkillShoot && current.joystickButtons && current.joystickButtons.isSkillButtonOK() && possessingBaller.data.skills[0].tapAICondition.ready(possessingBaller, possessingBaller.findSkillAI(), null) && matchState == MatchState.Normal)
            {
                SkillButton skillButton = CMM.current.ui.gameObject.transform.Find("JoystickButtons").gameObject.GetComponentInChildren<SkillButton>();
                if(skillButton && skillButton.logicEnable)
                {
                    guideLock = true;
                    current.setTimeScale(0f);
                    current.joystickButtons.resumeZhangYuNingSkillButton();
                    CMM.current.ui.show<GuideStep1_14>().showName(possessingBaller);
                }
            }
            // These are the same cooldown, points and readiness checks for four ids. Here the
            // holder must be in the −10 to 25 depth band, with the last defender within 3 units.
            if(!guideLock && !GM.current.playerClub.needGuide(112) && !guideLock && possessingBaller && possessingBaller.team == current.teamA && (possessingBaller.data.id == 40069 || possessingBaller.data.id == 40010 || possessingBaller.data.id == 40009 || possessingBaller.data.id == 40070) && Time.time - possessingBaller.lastTapSkillTime > possessingBaller.SkillCountDownTime && possessingBaller.data.activeSkillPoints <= possessingBaller.team.data.points && possessingBaller.transform.position.z * possessingBaller.team.attackForward.z > -10f && possessingBaller.transform.position.z * possessingBaller.team.attackForward.z < 25f && possessingBaller.lastDefenseBaller && canPressShoot && canPressSkillShoot && current.joystickButtons && current.joystickButtons.isSkillButtonOK() && Vector3.Distance(possessingBaller.lastDefenseBaller.transform.position, possessingBaller.transform.position) < 3f && possessingBaller.data.skills[0].tapAICondition.ready(possessingBaller, possessingBaller.findSkillAI(), null) && matchState == MatchState.Normal)
            {
                SkillButton skillButton = CMM.current.ui.gameObject.transform.Find("JoystickButtons").gameObject.GetComponentInChildren<SkillButton>();
                if(skillButton && skillButton.logicEnable)
                {
                    guideLock = true;
                    current.setTimeScale(0f);
                    current.joystickButtons.resumeZhangYuNingSkillButton();
                    CMM.current.ui.show<GuideStep1_12>().showName(possessingBaller);
                }
            }
            // This defensive guide runs while teamB holds the ball. Either the last defender's id
            // is 40066 or 40006, or the holder's own id is 40062. The points and readiness checks
            // use the last defender, and that is the baller whose name the panel shows.
            if(!guideLock && !GM.current.playerClub.needGuide(20601) && !guideLock && possessingBaller && possessingBaller.team == current.teamB && possessingBaller.lastDefenseBaller && (possessingBaller.lastDefenseBaller.data.id == 40066 || possessingBaller.lastDefenseBaller.data.id == 40006 || possessingBaller.data.id == 40062) && possessingBaller.lastDefenseBaller.data.activeSkillPoints <= possessingBaller.lastDefenseBaller.team.data.points && canPressShoot && canPressSkillShoot && current.joystickButtons && current.joystickButtons.isSkillButtonOK() && possessingBaller.lastDefenseBaller.data.skills[0].tapAICondition.ready(possessingBaller.lastDefenseBaller, possessingBaller.lastDefenseBaller.findSkillAI(), null) && matchState == MatchState.Normal)
            {
                SkillButton skillButton = CMM.current.ui.gameObject.transform.Find("JoystickButtons").gameObject.GetComponentInChildren<SkillButton>();
                if(skillButton && skillButton.logicEnable)
                {
                    guideLock = true;
                    current.setTimeScale(0f);
                    current.joystickButtons.resumeZhangYuNingSkillButton();
                    CMM.current.ui.show<GuideStepChanQiuJiNeng>().showName(possessingBaller.lastDefenseBaller);
                }
            }
            // This is a one-shot countdown. showShootFailedTime drops by unscaled time, and the
            // panel opens on the first frame it goes below zero. isExeShowShooting then stops it
            // from opening again.
            if(!isExeShowShooting && GM.current.playerClub.isHuangMaVSBaSaGame && GM.current.playerClub.needGuide(20301) && !GM.current.playerClub.needGuide(20302))
            {
                showShootFailedTime -= Time.unscaledDeltaTime;
                if(showShootFailedTime < 0f)
                {
                    isExeShowShooting = true;
                    current.setTimeScale(0f);
                    CMM.current.ui.show<GuideStepShootingFailed>();
                }
            }
        }
        // The first block needs KickStart or Normal play in HalfAutoPlay and sets guideLock. The
        // countdown block below calls setTimeScale(0) without setting guideLock.
        if(yongCupGuideState && GM.current.playerClub.cupYoung == 0)
        {
            if((current.matchState == MatchState.KickStart || current.matchState == MatchState.Normal) && playMode == PlayMode.HalfAutoPlay && !GM.current.playerClub.needGuide(20201))
            {
                GM.current.playerClub.closeGuide(20201);
                guideLock = true;
                current.setTimeScale(0f);
                CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 20202 });
            }
            if(GM.current.playerClub.needGuide(20203) && !GM.current.playerClub.needGuide(20401) && matchState == MatchState.Normal)
            {
                // Like the countdown above, this one uses unscaled time, and its speech panel
                // opens on the first frame showZhanShuTime is below zero.
                showZhanShuTime -= Time.unscaledDeltaTime;
                if(showZhanShuTime < 0f)
                {
                    GM.current.playerClub.closeGuide(20401);
                    current.setTimeScale(0f);
                    CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 20401 });
                }
            }
        }
        // While the player defends, the skill marker goes under the defending side's best
        // defender. If a marker is already up for a baller who is no longer the best defender,
        // that marker is closed this frame. When the player is not defending, the last marker is
        // closed.
        if(current.playerDefense)
        {
            if(!current.currentDefensingTeam)
            {
                // Returning here ends Update for this frame. The time-state transitions, drill
                // checks and match-info submission below are all skipped while the player defends
                // and currentDefensingTeam is null.
                return;
            }
            if(!isShowSkill_) {
                showSkillUnderRoot(current.currentDefensingTeam.myTeamBestDefender);
            } else if(lastSkillBaller_ != current.currentDefensingTeam.myTeamBestDefender) {
                closeSkillUnderRoot(lastSkillBaller_);
            }
        } else {
            closeSkillUnderRoot(lastSkillBaller_);
        }
        // The match lengths come from the two real half lengths plus 20 s of grace. For example,
        // halves of 150 s give 300 for the whole match and a hard end at 320.
        allMatchElapsedTime = CoreGameFirstHalfMatchRealTime + CoreGameSecondHalfMatchRealTime;
        firstHalffinishMatchElapsedTime = CoreGameFirstHalfMatchRealTime + 20f;
        finishMatchElapsedTime = allMatchElapsedTime + 20f;
        // In the BaSaTime and HuangMaTime states, play ends once matchElapsedTime reaches the
        // first-half length. This happens only when no shot is starting and no trajectory is
        // enabled, so a shot under way is not cut off.
        if(timeState == MatchTimeState.BaSaTime || timeState == MatchTimeState.HuangMaTime) {
            if(matchState == MatchState.Normal && matchElapsedTime >= CoreGameFirstHalfMatchRealTime && !football.shootStarting && !football.trajectory.enable) {
                timeState = MatchTimeState.MatchEnd;
                matchState = MatchState.Timeout;
                timeOut();
            }
        }
        if(timeState == MatchTimeState.FirstHalf) {
            // Half time waits for the current attack to finish. Once the clock passes the
            // first-half length, the attacking team and the defending goal point (at height 1.2)
            // are recorded on the first frame the last holder is not a GK. HalfTime begins only
            // when isAttacking() turns false.
            if(matchState == MatchState.Normal && matchElapsedTime >= CoreGameFirstHalfMatchRealTime) {
                if(!lockFirstHalfAttackingTeam && lastHoldingBaller && lastHoldingBaller.positionType != CardPostionMini.GK) {
                    lockFirstHalfAttackingTeam = true;
                    lastAttackingTeam = currentAttackingTeam;
                    defensingGoalmouthCenterPoint = new Vector3(0f, 1.2f, currentDefensingTeam.goalmouthCenterPoint.z);
                }
                if(lockFirstHalfAttackingTeam && !isAttacking()) {
                    timeState = MatchTimeState.SecondHalf;
                    hasEnterHalfTime = true;
                    matchState = MatchState.HalfTime;
                    halfTime();
                }
            }
        } else if(timeState == MatchTimeState.SecondHalf && matchElapsedTime >= allMatchElapsedTime) {
            if(!lockSecondHalfAttackingTeam && lastHoldingBaller && lastHoldingBaller.positionType != CardPostionMini.GK) {
                lockSecondHalfAttackingTeam = true;
                lastAttackingTeam = currentAttackingTeam;
                defensingGoalmouthCenterPoint = new Vector3(0f, 1.2f, currentDefensingTeam.goalmouthCenterPoint.z);
            }
            if(lockSecondHalfAttackingTeam && !isAttacking()) {
                timeState = MatchTimeState.MatchEnd;
                matchState = MatchState.Timeout;
                timeOut();
            }
            if(matchElapsedTime >= finishMatchElapsedTime) {
                timeState = MatchTimeState.MatchEnd;
                matchState = MatchState.Timeout;
                timeOut();
            }
        }
        // In the two-person drill, ballers[10] coming within 2 units of the ball shows dialogue 53
        // and moves the highlight to ballers[9]. When ballers[9] then reaches the ball, the
        // three-person drill starts. Each lock makes its step run only once.
        if(matchState == MatchState.TrainGame2PersonPass) {
            if(!trainLockMeiXi && !GM.current.playerClub.is2PersonPassMeiXiPassToSuYaLeiSi() && Vector3.Distance(teamA.ballers[10].transform.position, football.transform.position) < 2f) {
                CMM.current.ui.show<GuideCommonMatchSpeak>().loadData(new int[] { 53 });
                showSkillEffect(teamA.ballers[9].transform, 401);
                removeSkillEffect(teamA.ballers[10].transform);
                trainLockMeiXi = true;
                LockEightDirection = false;
            }
            if(!trainLockSuYaLeiSi && !GM.current.playerClub.is2PersonPassMeiXiPassToSuYaLeiSi() && !GM.current.playerClub.is2PersonPassSuYaLeiSiPassToMeiXi() && Vector3.Distance(teamA.ballers[9].transform.position, football.transform.position) < 2f) {
                removeSkillEffect(teamA.ballers[9].transform);
                startTrainGame3Person();
                trainLockSuYaLeiSi = true;
            }
            // Until both steps are done, the ball leaving the box of |z| ≤ 10 and |x| ≤ 16 resets
            // the drill; a ball at x = 17, for example, resets it.
            if((!trainLockMeiXi || !trainLockSuYaLeiSi) && (Mathf.Abs(football.transform.position.z) > 10f || Mathf.Abs(football.transform.position.x) > 16f)) {
                matchState = MatchState.TrainGameBeforeStart;
                resetTrainGame2Person();
            }
        } else if(!passSuccesCount3 && matchState == MatchState.TrainGame3PersonPass) {
            // In the three-person drill, whichever of ballers[8], [9] and [10] holds the ball
            // loses its highlight and the other two gain one. The locks let each change run once,
            // and they reopen when the ball moves to another of the three.
            if(!trainLockAToB && possessingBaller == teamA.ballers[8]) {
                showSkillEffect(teamA.ballers[9].transform, 401);
                showSkillEffect(teamA.ballers[10].transform, 401);
                removeSkillEffect(teamA.ballers[8].transform);
                trainLockAToB = true;
                trainLockCToA = false;
                trainLockBToC = false;
            } else if(!trainLockBToC && possessingBaller == teamA.ballers[9]) {
                showSkillEffect(teamA.ballers[8].transform, 401);
                showSkillEffect(teamA.ballers[10].transform, 401);
                removeSkillEffect(teamA.ballers[9].transform);
                trainLockBToC = true;
                trainLockAToB = false;
                trainLockCToA = false;
            } else if(!trainLockCToA && possessingBaller == teamA.ballers[10]) {
                showSkillEffect(teamA.ballers[9].transform, 401);
                showSkillEffect(teamA.ballers[8].transform, 401);
                removeSkillEffect(teamA.ballers[10].transform);
                trainLockCToA = true;
                trainLockBToC = false;
                trainLockAToB = false;
            }
            // The drill resets with dialogue 66 if any of the three players or the ball reaches
            // offsideLineJinQu's z, or if the ball reaches |x| ≥ 34.
            if(teamA.ballers[8].transform.position.z >= offsideLineJinQu.transform.position.z || teamA.ballers[9].transform.position.z >= offsideLineJinQu.transform.position.z || teamA.ballers[10].transform.position.z >= offsideLineJinQu.transform.position.z || football.transform.position.z >= offsideLineJinQu.transform.position.z || Mathf.Abs(football.transform.position.x) >= 34f) {
                matchState = MatchState.TrainGameBeforeStart;
                resetTrainGame3Person(new int[] { 66 });
            }
            // Three successful passes end the drill. passSuccesCount3 keeps this whole branch from
            // running on later frames.
            if(current.passSuccesCount >= 3) {
                passSuccesCount3 = true;
                removeSkillEffect(teamA.ballers[8].transform);
                removeSkillEffect(teamA.ballers[9].transform);
                removeSkillEffect(teamA.ballers[10].transform);
                closeTrainGame3Person();
            }
            // The drill resets with dialogue 64 if the ball goes below z −5 or beyond |x| 10.
            if(football.transform.position.z < -5f || Mathf.Abs(football.transform.position.x) > 10f) {
                matchState = MatchState.TrainGameBeforeStart;
                resetTrainGame3Person(new int[] { 64 });
            }
        }
        // The else-if chain takes the first outcome that applies. Guide completion is tested
        // before loss of possession, and loss of possession before the failure cases for
        // ballers[7].
        if(matchState == MatchState.TrainGameDownPassCenter) {
            if(GM.current.playerClub.needGuide(20011)) {
                matchState = MatchState.TrainGameBeforeStart;
                closeDownPassCenterGame();
            } else if(GM.current.playerClub.needGuide(20015)) {
                matchState = MatchState.TrainGameBeforeStart;
                closeDownPassCenterGame();
            } else if(teamA != current.currentAttackingTeam) {
                matchState = MatchState.TrainGameBeforeStart;
                doDownPassCenterGameFailed(new int[] { 20003 });
            } else if(possessingBaller == teamA.ballers[7] && teamA.ballers[7].transform.position.z >= 52f) {
                matchState = MatchState.TrainGameBeforeStart;
                doDownPassCenterGameFailed(new int[] { 20007, 20008 });
            } else if(GM.current.playerClub.needGuide(20004) && teamA.ballers[7].transform.position.z < 35f) {
                matchState = MatchState.TrainGameBeforeStart;
                doDownPassCenterGameFailed(new int[] { 20009 });
            } else if(GM.current.playerClub.needGuide(20005) && teamA.ballers[7] == lastShootBaller) {
                lastShootBaller = null;
                matchState = MatchState.TrainGameBeforeStart;
                doDownPassCenterGameFailed(new int[] { 20010 });
            }
            // The skill effect shows while ballers[7] holds the ball and the opposing ballers[7]
            // is ahead by less than 10 in z. For example, z values of 30 and 36 differ by 6, so it
            // shows.
            if(joystickButtons.isSkillButtonOK() && possessingBaller == teamA.ballers[7] && teamB.ballers[7].transform.position.z > teamA.ballers[7].transform.position.z && teamB.ballers[7].transform.position.z - teamA.ballers[7].transform.position.z < 10f) {
                joystickButtons.showTrainGameDownPassCenterFX();
            } else {
                joystickButtons.closeTrainGameDownPassCenterFX();
            }
            // The pass effect shows once the holder ballers[7] reaches z 35, the same depth below
            // which the 20009 failure applies.
            if(possessingBaller == teamA.ballers[7] && teamA.ballers[7].transform.position.z >= 35f) {
                joystickButtons.showTrainGameDownPassCenterPassFX();
            } else {
                joystickButtons.closeTrainGameDownPassCenterPassFX();
            }
        }
        // This drill uses the same first-match-wins chain, with its checks centred on ballers[1]
        // and the last kicker.
        if(matchState == MatchState.TrainLongPassBall) {
            if(GM.current.playerClub.needGuide(20111)) {
                matchState = MatchState.TrainGameBeforeStart;
                closeLongPassBallGame();
            } else if(GM.current.playerClub.needGuide(20113)) {
                matchState = MatchState.TrainGameBeforeStart;
                doLongPassBallGameFailed(new int[] { 20110 });
            } else if(teamA != current.currentAttackingTeam) {
                matchState = MatchState.TrainGameBeforeStart;
                doLongPassBallGameFailed(new int[] { 20103 });
            } else if(GM.current.playerClub.needGuide(20104) && teamA.ballers[1] == lastKickedBaller) {
                matchState = MatchState.TrainGameBeforeStart;
                doLongPassBallGameFailed(new int[] { 20108 });
            } else if(GM.current.field.isOutSide(current.football) || GM.current.field.isOutBottom(current.football) && (current.football.transform.position.x > 4f || current.football.transform.position.x < -4f)) {
                matchState = MatchState.TrainGameBeforeStart;
                doLongPassBallGameFailed(new int[] { 20109 });
            } else if(!GM.current.playerClub.needGuide(20106) && !joystickButtons.isSkillButtonOK() && possessingBaller == teamA.ballers[1]) {
                matchState = MatchState.TrainGameBeforeStart;
                doLongPassBallGameFailed(new int[] { 20107 });
            }
            // The skill effect is shown only while the skill button is OK and ballers[1] holds the
            // ball.
            if(joystickButtons.isSkillButtonOK() && possessingBaller == teamA.ballers[1]) {
                joystickButtons.showTrainGameDownPassCenterFX();
            } else {
                joystickButtons.closeTrainGameDownPassCenterFX();
            }
        }
        // Match info is submitted in 20-step intervals of the rounded real clock. With
        // submitLeagueMatchCount at 20, a clock of 20.6 rounds to 21, which triggers one submit
        // and moves the threshold to 40. While the lock flag is set, no further submit starts from
        // here, and the League and Arena checks share one counter.
        if(!lockEnterLeagueMatchState && currentMatchType == MatchType.League && Mathf.RoundToInt(matchElapsedTime) > submitLeagueMatchCount && matchState != MatchState.PreStart && matchState != MatchState.KickStart) {
            lockEnterLeagueMatchState = true;
            submitLeagueMatchCount += 20;
            submitLeagueMatchInfo();
        }
        if(!lockEnterArenaMatchState && currentMatchType == MatchType.Arena && Mathf.RoundToInt(matchElapsedTime) > submitLeagueMatchCount && matchState != MatchState.PreStart && matchState != MatchState.KickStart) {
            lockEnterArenaMatchState = true;
            submitLeagueMatchCount += 20;
            submitArenaMatchInfo();
        }
    }
    /// <summary>
    /// This starts the state coroutine, so the work can span several frames instead of completing
    /// inside Update.
    /// </summary>
    private void submitLeagueMatchInfo()
    {
        StartCoroutine(enterLeagueMatchState());
    }
    public void submitArenaMatchInfo()
    {
        StartCoroutine(enterArenaMatchState());
    }
    /// <summary>
    /// This starts the two-person drill's setup coroutine.
    /// </summary>
    public void startTrainGame2Person()
    {
        StartCoroutine(initTrainGame2PersonPass());
    }
    /// <summary>
    /// Update calls this once ballers[9] reaches the ball in the two-person drill.
    /// </summary>
    private void startTrainGame3Person()
    {
        StartCoroutine(initTrainGame3PersonPass());
    }
    /// <summary>
    /// Both coroutines start in the same frame and then run side by side rather than one after the
    /// other. Each runs until its first yield before its StartCoroutine call returns.
    /// </summary>
    private void closeTrainGame3Person()
    {
        StartCoroutine(closeTrainGame3PersonNow());
        // The drill's end: its closing dialogue, the guides and the finish reported, then back to the menu.
        StartCoroutine(finishTrainGame3PersonPass());
    }
}
