/*
 * Runs a free kick as a pass for the team that was fouled. The kick is ready only in the FreeKick
 * match state, when the AI is enabled and waiting and the target is not busy, and only the team's
 * designated free-kick taker is chosen. The execute coroutine opens a splash (which may swap a
 * baller and stop), freezes both teams, lays out the set piece, closes the splash with any card
 * display, and may hand control to an active skill. Otherwise it walks the taker to the ball,
 * passes to the teammate with the best hold grade and unfreezes everyone. All match state is read
 * from and written to the CoreGameManager.current singleton.
 */
using System;
using System.Collections;
using UniLinq;
using UnityEngine;

public class FarFreeKickAI : SingleMatchNoramlAI
{
    private Baller[] defenceWallBallers_;

    /// <summary>
    /// Raises the inherited level by one rather than setting it. The Pass animator parameter
    /// supplies the start and end values, the hit delay and the ending wait that execute uses.
    /// </summary>
    public FarFreeKickAI()
    {
        this.priority = AIPriority.Higher;
        this.level++;
        this.ratio = 0.36f;
        this.param = AnimatorParam.Pass;
    }

    protected override bool ready(Baller currentBaller)
    {
        return CoreGameManager.current.matchState == MatchState.FreeKick && this.aiEnabled && this.executeState == AIExecuteState.ReadyForExecuting && !base.isTargetBusy(currentBaller);
    }

    /// <summary>
    /// Matches only when this baller is the freeKickBaller of the team of lastHoldingBaller, which
    /// execute sets to the taker.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        return currentBaller == CoreGameManager.current.lastHoldingBaller.team.freeKickBaller;
    }

    /// <summary>
    /// Refreshes every teammate's attack grade data first so that holdGrade is current. It then
    /// keeps the non-offline teammates other than the taker, sorts them by holdGrade in ascending
    /// order and takes the last one, the highest grade. The call expects at least one such
    /// teammate.
    /// </summary>
    protected Baller findPassedBaller(Baller currentBaller)
    {
        Baller[] ballers = currentBaller.team.ballers;
        foreach (Baller baller in ballers)
        {
            baller.TickAttackGradData();
        }
        Baller bestHolder = (from a in CoreGameManager.current.getNoneOffLineBallers(currentBaller.team.ballers, currentBaller)
            where a != currentBaller
            orderby a.gradeData.holdGrade
            select a).Last<Baller>();
        return bestHolder;
    }

    /// <summary>
    /// Builds the set-piece layout around foulPlace. The order matters: the opponent push and the
    /// formation use the taker's new position, and the last-defender check runs after the formation
    /// has been applied.
    /// </summary>
    private void resetPosition(Baller currentBaller)
    {
        Football football = CoreGameManager.current.football;
        Baller gkBaller = currentBaller.theOtherTeam.GKBaller;
        RefereeBaller refereeBaller = CoreGameManager.current.refereeBaller;
        Vector3 foulPlace = CoreGameManager.current.foulPlace;
        football.setColliderEnabled(true);
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        football.transform.position = foulPlace + Vector3.up * 0.145f;
        // Each keeper stands half a unit from its goalmouth centre along its own attackForward, at
        // ground height.
        Vector3 position = currentBaller.theOtherTeam.goalmouthCenterPoint + currentBaller.theOtherTeam.attackForward * 0.5f;
        position.y = 0f;
        gkBaller.transform.position = position;
        gkBaller.TurnToAtOnce(football.transform.position);
        Vector3 ownKeeperPosition = currentBaller.team.goalmouthCenterPoint + currentBaller.team.attackForward * 0.5f;
        ownKeeperPosition.y = 0f;
        currentBaller.team.GKBaller.transform.position = ownKeeperPosition;
        currentBaller.team.GKBaller.TurnToAtOnce(football.transform.position);
        currentBaller.StopRigibodyMove();
        // The taker stands one unit behind the ball, against the direction of attack.
        currentBaller.transform.position = foulPlace - currentBaller.team.attackForward * 1f;
        currentBaller.TurnToAtOnce(football.transform.position);
        // Distance is measured from the taker's position just set above, not from where the taker
        // stood before.
        Baller[] nearbyOpponents = (from a in currentBaller.theOtherTeam.ballers
            where currentBaller.disBetweenTwoPoints(currentBaller.transform.position, a.transform.position) < 5f
            select a).ToArray<Baller>();
        if (nearbyOpponents.Length > 0)
        {
            foreach (Baller baller in nearbyOpponents)
            {
                // Opponents within 5 units are pushed 5 along z, toward +z when teamA takes the
                // kick and toward -z otherwise.
                int pushZ = (currentBaller.team != CoreGameManager.current.teamA) ? -5 : 5;
                baller.transform.position += new Vector3(0f, 0f, pushZ);
            }
        }
        refereeBaller.StopRigibodyMove();
        // The referee stands 3 units behind the spot and 10 units sideways toward the centre line
        // in x. For example, a foul at x = 12 puts the referee at x = 2. Mathf.Sign returns 1 for
        // zero, so a foul at x = 0 gives x = -10.
        refereeBaller.transform.position = foulPlace - currentBaller.team.attackForward * 3f + Vector3.right * 10f * -Mathf.Sign(foulPlace.x);
        refereeBaller.TurnToAtOnce(football.transform.position);
        CoreGameManager.current.displayFreeKickAllBallersFormation(currentBaller);
        Baller frontestBaller = currentBaller.team.frontestBaller;
        Baller backestBaller = gkBaller.team.backestBaller;
        // Keeps the opponents' backmost baller at least 2 units beyond the taker's frontmost
        // teammate. For example, for teamA with frontest z = 20, a backest baller at z = 21
        // satisfies 21 <= 22 and is moved to z = 25. teamB uses the mirrored test.
        if (currentBaller.team == CoreGameManager.current.teamA)
        {
            if (backestBaller.transform.position.z <= frontestBaller.transform.position.z + 2f)
            {
                backestBaller.transform.position = new Vector3(backestBaller.transform.position.x, backestBaller.transform.position.y, frontestBaller.transform.position.z + 5f);
            }
        }
        else if (currentBaller.team == CoreGameManager.current.teamB && backestBaller.transform.position.z >= frontestBaller.transform.position.z - 2f)
        {
            backestBaller.transform.position = new Vector3(backestBaller.transform.position.x, backestBaller.transform.position.y, frontestBaller.transform.position.z - 5f);
        }
    }

    /// <summary>
    /// Waits one frame and then ends. It does not move any baller.
    /// </summary>
    private IEnumerator exeDefenceBallers()
    {
        yield return new WaitForEndOfFrame();
        yield break;
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // Set inside the opening splash callback. When a baller change is pending, the coroutine
        // ends before anything is frozen or moved.
        bool isNeedChhangeBaller = false;
        yield return base.StartCoroutine(CoreGameManager.current.openDisplaySplash(delegate ()
        {
            if (GM.current.playerClub.isChangeBaller)
            {
                GM.current.playerClub.isChangeBaller = false;
                CoreGameManager.current.changeTeamBaller();
                CoreGameManager.current.isYellowCardNeedShow = true;
                isNeedChhangeBaller = true;
            }
        }));
        if (isNeedChhangeBaller)
        {
            yield break;
        }
        // From here on both teams are frozen. Each later exit unfreezes them, either directly at
        // the end or through stopThisAi.
        CoreGameManager.current.canPress = true;
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, true);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, true);
        currentBaller.resetTempVelocity(0f, 0f);
        Football football = CoreGameManager.current.football;
        football.setCollosionEnabled(true);
        CoreGameManager.current.lastHoldingBaller = currentBaller;
        football.setColliderEnabled(true);
        CoreGameManager.current.stopKinetic();
        this.resetPosition(currentBaller);
        CoreGameManager.current.switchCameras.correctCurrentCamera();
        // The callback shows the substitution board when a baller change flagged a yellow card.
        // Otherwise it shows the pending second-yellow panel for the fouling baller and marks that
        // card as shown.
        yield return base.StartCoroutine(CoreGameManager.current.closeDisplaySplash(delegate ()
        {
            if (CoreGameManager.current.isYellowCardNeedShow)
            {
                CoreGameManager.current.ShowChangeTeamBallerBoard();
                return;
            }
            if (CoreGameManager.current.foulBaller != null && CoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(CoreGameManager.current.foulBaller))
            {
                CoreGameManager.current.foulBaller.team.closeYellowShow(CoreGameManager.current.foulBaller);
                YellowCardSecond yellowCardSecond = CMM.current.ui.show<YellowCardSecond>();
                yellowCardSecond.loadData(CoreGameManager.current.foulBaller);
                yellowCardSecond.autoClose();
            }
        }));
        yield return new WaitForSeconds(0.05f);
        float delta = 0f;
        Vector3 foulPlace = CoreGameManager.current.foulPlace;
        // Locks rotation and disables the body collider for the run-up. Both are restored in
        // stopThisAi or after the kick.
        currentBaller.animator.GetComponent<Rigidbody>().constraints = (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
        currentBaller.setBodyColliderEnabled(false);
        delta = 0f;
        // An active skill is considered only when skill slot 0 has a runnable behaviour and its
        // skillType equals 6.
        if (currentBaller.data.skills[0] != null && currentBaller.data.skills[0].currentExeBehavior != null && currentBaller.data.skills[0].currentExeBehavior.behavior != null && currentBaller.data.skills[0].skillType == 6)
        {
            // In AutoPlay, or when teamB takes the kick, the skill fires from a random roll. A
            // human-controlled teamA taker gets a tap window instead.
            if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
            {
                BallerAICondition triggerAICondition = currentBaller.data.skills[0].triggerAICondition;
                if (triggerAICondition != null)
                {
                    AI<Baller> ai = currentBaller.findSkillAI();
                    bool skillRollPassed = false;
                    // randomSkillRate is compared with MatchSkillHomeOdds for teamA and with
                    // skillGuestOdds for teamB.
                    if (currentBaller.team == CoreGameManager.current.teamA && currentBaller.randomSkillRate < currentBaller.MatchSkillHomeOdds)
                    {
                        skillRollPassed = true;
                    }
                    else if (currentBaller.team == CoreGameManager.current.teamB && currentBaller.randomSkillRate < (float)currentBaller.data.skillGuestOdds)
                    {
                        skillRollPassed = true;
                    }
                    // The team must have at least activeSkillPoints left. When the skill fires,
                    // the free kick is stopped and the skill's behaviour AI, looked up by class
                    // name, takes over.
                    if (skillRollPassed && triggerAICondition.ready(currentBaller, ai, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                    {
                        this.stopThisAi(currentBaller);
                        this.exeActiveSkill(currentBaller);
                        this.exeActionAI(currentBaller, currentBaller.data.skills[0].currentExeBehavior.behavior.className);
                        yield break;
                    }
                }
            }
            else
            {
                // time stays 0 unless the tap conditions hold, in which case the loop below is
                // skipped.
                float time = 0f;
                BallerAICondition tapAICondition = currentBaller.data.skills[0].tapAICondition;
                if (tapAICondition != null)
                {
                    AI<Baller> ai = currentBaller.findSkillAI();
                    if (currentBaller.isUnLock(1) && tapAICondition.ready(currentBaller, ai, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                    {
                        time = 3f;
                        CoreGameManager.current.isShowCountImage = true;
                        CoreGameManager.current.isClickCountImage = false;
                    }
                }
                // Counts down 3 seconds using GM deltaTime. A click on the count image stops this
                // AI and ends the coroutine. On timeout both flags are cleared and the normal kick
                // continues.
                while (time > 0f)
                {
                    time -= GM.current.deltaTime;
                    if (CoreGameManager.current.isClickCountImage)
                    {
                        CoreGameManager.current.isShowCountImage = false;
                        this.stopThisAi(currentBaller);
                        yield break;
                    }
                    yield return new WaitForEndOfFrame();
                }
                CoreGameManager.current.isShowCountImage = false;
                CoreGameManager.current.isClickCountImage = false;
            }
        }
        // The first phase lasts Ball2Ball.waitTime, walking toward foulPlace at 30% of maximum
        // velocity while facing the ball. delta carries over into the second loop, so the 3-second
        // cap covers both phases together. For example, a waitTime of 1 leaves about 2 more
        // seconds to come within 0.3 units.
        while (delta <= Ball2Ball.waitTime)
        {
            delta += GM.current.deltaTime;
            currentBaller.ForwardTo(foulPlace, currentBaller.getMaxVelocity() * 0.3f, CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
        }
        while (currentBaller.disBetweenTwoPoints(foulPlace, currentBaller.transform.position) > 0.3f)
        {
            delta += GM.current.deltaTime;
            if (delta > 3f)
            {
                break;
            }
            currentBaller.ForwardTo(foulPlace, currentBaller.getMaxVelocity() * 0.3f, CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
        }
        Baller passedBaller = this.findPassedBaller(currentBaller);
        currentBaller.TurnToAtOnce(passedBaller.transform.position);
        // Sets the kick animation's start value, then waits hitTime seconds so the pass leaves at
        // the animation's contact point.
        currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
        currentBaller.StartCoroutine(this.exeDefenceBallers());
        float hitWait = this.param.hitTime;
        while (hitWait > 0f)
        {
            hitWait -= GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        this.isKickWhenExecute = true;
        this.onBeforeRealExecute(currentBaller, passedBaller);
        // The pass aims at the receiver's position at this moment, not at a predicted position.
        Vector3 position = passedBaller.transform.position;
        // Random.Range with int arguments excludes the upper bound, so kickSound is 1 or 2, an even pick
        // between the two kick sounds.
        int kickSound = UnityEngine.Random.Range(1, 3);
        CMM.current.backgroudMusic.Stop();
        CMM.current.soundEffect.volume = 1f;
        if (kickSound == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        currentBaller.passBall(position, passedBaller, PassType.Normal);
        currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
        // Leaving FreeKick right after the pass keeps ready from starting another free kick during
        // the ending waits.
        CoreGameManager.current.matchState = MatchState.Normal;
        yield return new WaitForSeconds(this.param.waitingTimeWhenEnding);
        yield return new WaitForSeconds(0.1f);
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        // Reverts the match to Normal if the state is FreeKick again after the waits.
        if (CoreGameManager.current.matchState == MatchState.FreeKick)
        {
            CoreGameManager.current.matchState = MatchState.Normal;
        }
        this.resetShootButton();
        yield break;
    }

    /// <summary>
    /// Unity's bool operator also treats a destroyed baller as false. The AI is marked
    /// ReadyForExecuting only when it exists and is not already executing.
    /// </summary>
    private void exeActionAI(Baller baller, string className)
    {
        if (!baller)
        {
            return;
        }
        AI<Baller> priorityAI = baller.getPriorityAI(className);
        if (priorityAI != null && priorityAI.executeState != AIExecuteState.Executing)
        {
            priorityAI.executeState = AIExecuteState.ReadyForExecuting;
        }
    }

    /// <summary>
    /// When the skill costs points, the team is charged activeSkillPoints, not consumePoint. For
    /// example, with activeSkillPoints 3 and 10 team points, pv is -3 and the points drop to 7. The
    /// floating "-3" appears only for teamA while the point display is active.
    /// </summary>
    private void exeActiveSkill(Baller currentBaller)
    {
        CMM.current.playSoundEffect("Audio/exeSkill");
        string name = currentBaller.data.skills[0].name;
        currentBaller.showActiveFlyingText(name);
        if (currentBaller.data.skills[0].consumePoint > 0)
        {
            int pv = -currentBaller.data.activeSkillPoints;
            GamePoint gamePoint = CoreGameManager.current.gamePoint;
            if (gamePoint != null && gamePoint.gameObject.activeSelf && currentBaller.team == CoreGameManager.current.teamA)
            {
                base.StartCoroutine(gamePoint.floatingTextAnimation(Mathf.Abs(pv), "-", 0.5f));
            }
            currentBaller.team.data.points += pv;
        }
        currentBaller.tryInvokingSkill0ExAI();
    }

    private void resetShootButton()
    {
        CoreGameManager.current.canPress = true;
    }

    /// <summary>
    /// Undoes what execute set up for the kick: restores the body collider, unfreezes both teams
    /// and re-enables pressing. The skill exits call it before ending the coroutine.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        this.resetShootButton();
    }
}
