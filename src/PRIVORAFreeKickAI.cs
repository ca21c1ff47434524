/*
 * Runs a free kick as an AI behaviour: ready and think decide when it applies, and the execute
 * coroutine stages the kick and then plays it out. execute hides a splash screen and then calls
 * resetPosition, which places the ball, wall, goalkeeper, kicker and referee and stores the wall
 * for exeDefenceBallers. Before the kick, a qualifying active skill or team skill can take over
 * and end the coroutine early. Otherwise the kicker runs up, shoots with a result chosen ahead of
 * time, and stopThisAi undoes the freezes, collider changes and root-motion flag set earlier.
 */
using System.Collections;
using UnityEngine;
using System;
using DG.Tweening;

public class PRIVORAFreeKickAI : PRIVORASingleMatchNoramlAI
{
    /// <summary>
    /// Filled by resetPosition from the formation call and read by exeDefenceBallers, so
    /// resetPosition must run before the wall coroutine starts.
    /// </summary>
    private PRIVORABaller[] defenceWallBallers_;
    /// <summary>
    /// Animator state names for the shooting clip; execute plays L.
    /// </summary>
    protected string L = "ShootWhileL", R = "ShootWhileR";
    public PRIVORAFreeKickAI()
        : base()
    {
        this.priority = DFCAIPriority.Higher;
        this.level += 2;
        // 556 / 1000f uses a float divisor, so the ratio is 0.556 rather than integer 0.
        this.ratio = 556 / 1000f;
        this.param = PRIVORAAnimatorParam.ShootWhileHolding;
    }


    /// <summary>
    /// Acts only during the FreeKick match state, while AI is enabled, this behaviour is queued for
    /// execution and the baller is not busy with another action.
    /// </summary>
    protected override bool ready(PRIVORABaller currentBaller)
    {
        return
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick &&
            aiEnabled &&
            this.executeState == DFCAIExecuteState.ReadyForExecuting &&
            !this.isTargetBusy(currentBaller);
    }

    /// <summary>
    /// Applies only to the team's designated free-kick taker, and only when the foul is close
    /// enough to the attacked goal and central enough. The foul's z is projected onto the attack
    /// direction and must pass half the field length minus the taker's freeKickDistance. For
    /// example, with Length 100 and freeKickDistance 30, the projection must exceed 20, and |x|
    /// must stay under 22.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller)
    {
        return currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller.team.freeShootBaller &&
            PRIVORACoreGameManager.current.foulPlace.z * currentBaller.team.attackForward.z > DFCGM.current.field.Length * 0.5f - (currentBaller).realData.freeKickDistance &&
            Mathf.Abs(PRIVORACoreGameManager.current.foulPlace.x) < 22.0f;
    }

    /// <summary>
    /// Stages the set piece. Physics is halted first, so the ball and players can be moved
    /// directly, and the ball is placed before anything is aimed at it.
    /// </summary>
    private void resetPosition(PRIVORABaller currentBaller)
    {
        int isOur = 1;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        PRIVORABaller GK = currentBaller.theOtherTeam.GKBaller;
        PRIVORARefereeBaller refereeBaller = PRIVORACoreGameManager.current.refereeBaller;
        Vector3 foulPlace = PRIVORACoreGameManager.current.foulPlace;

        PRIVORACoreGameManager.current.stopKinetic();

        football.setColliderEnabled(true);
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();

        // isOur is fixed at 1, so x is always 1 and the ball's offset is 1.5 forward and 0.1 left
        // in the frame passed to getGameWorldPosition.
        float x = isOur == 1 ? 1 : -1;
        Vector3 realFootballPostion = Vector3.forward * 1.5f + Vector3.left * 0.1f * x;
        Vector3 cornerPosition = PRIVORACoreGameManager.current.getGameWorldPosition(foulPlace, currentBaller.theOtherTeam.goalmouthCenterPoint, realFootballPostion);
        // Sets the height to 0.11 so the ball rests on the pitch rather than at the mapped height.
        cornerPosition.y = 0.11f;
        football.transform.position = cornerPosition;

        defenceWallBallers_ = PRIVORACoreGameManager.current.displayFreeKickAllBallersFormation(currentBaller);

        // Places the goalkeeper on the line from the goal centre toward the ball, 1.5 units out,
        // at ground level.
        Vector3 GKPostion = currentBaller.theOtherTeam.goalmouthCenterPoint + (football.transform.position - currentBaller.theOtherTeam.goalmouthCenterPoint).normalized * 1.5f;
        GKPostion.y = 0.0f;
        GK.transform.position = GKPostion;
        GK.TurnToAtOnce(football.transform.position);

        currentBaller.StopRigibodyMove();

        // The kicker starts 6 units behind the foul spot, opposite the attack direction, which
        // gives the run-up loop in execute a distance to cover.
        currentBaller.transform.position = foulPlace - currentBaller.team.attackForward * 6f;

        currentBaller.TurnToAtOnce(football.transform.position);

        refereeBaller.StopRigibodyMove();
        // The referee stands 3 units behind and 10 units to the side away from the foul.
        // Mathf.Sign returns 1 for x = 0, so a central foul puts the referee at -10 on x.
        refereeBaller.transform.position = foulPlace - currentBaller.team.attackForward * 3f + Vector3.right * 10f * -Mathf.Sign(foulPlace.x);
        refereeBaller.TurnToAtOnce(football.transform.position);

    }

    /// <summary>
    /// The coroutine yields at several points, so shared manager state can change between steps.
    /// Both splash callbacks run inside the splash coroutines, so isNeedChhangeBaller is set before
    /// it is checked.
    /// </summary>
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        bool isNeedChhangeBaller = false;
        yield return StartCoroutine(PRIVORACoreGameManager.current.openDisplaySplash(() =>
        {
            // A pending player change uses this free kick's splash, then ends the coroutine. The
            // yellow-card flag tells the later closing splash to show the change board.
            if (DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller)
            {
                DFCGM.current.PRIVORAPlayerClub.isExeChangeBaller = false;
                PRIVORACoreGameManager.current.changeTeamBaller();
                PRIVORACoreGameManager.current.isYellowCardNeedShow = true;
                isNeedChhangeBaller = true;
            }
        }));

        if (isNeedChhangeBaller)
        {
            yield break;
        }

        PRIVORACoreGameManager.current.canPress = true;
        // Both teams are frozen while the kick is staged; stopThisAi unfreezes them on every path
        // that ends the behaviour.
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, true);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, true);
        currentBaller.resetTempVelocity();

        // Random.Range with int arguments excludes the upper bound, so the clip suffix is 1, 2 or
        // 3.
        CMM.current.playCommentary("_38freekick" + UnityEngine.Random.Range(1, 4).ToString(), 1);
        // The extra sound effect plays only when the last holder was on teamB; its suffix depends
        // on whether the club is new or the match is a YoungCup match.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick && PRIVORACoreGameManager.current.lastHoldingBaller.team == PRIVORACoreGameManager.current.teamB)
        {
            string corner = "Audio/_40OurTeamCornerBall";
            if (DFCGM.current.PRIVORAPlayerClub.isNewClub())
                corner += "1";
            else if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.YoungCup)
                corner += "3";
            else
                corner += "2";

            CMM.current.playSoundEffect(corner);
        }

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.setCollosionEnabled(true);
        Vector3 followPosition = PRIVORACoreGameManager.current.foulPlace;

        currentBaller.animator.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        // The kicker's body collider is off during staging and run-up, and stopThisAi turns it
        // back on.
        currentBaller.setBodyColliderEnabled(false);

        currentBaller.resetTempVelocity();
        PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();


        // Waits one physics step at a time until the manager's kinetic update stops, so
        // resetPosition's placements are not overwritten by ongoing motion.
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }

        resetPosition(currentBaller);

        PRIVORACoreGameManager.current.switchCameras.correctCurrentCamera();
        // When the splash closes, a pending player-change board takes priority. Otherwise an
        // unshown yellow card for the fouling player is marked shown and, unless the lineup board
        // is open, shown on an auto-closing board.
        yield return StartCoroutine(PRIVORACoreGameManager.current.closeDisplaySplash(() =>
        {
            if(PRIVORACoreGameManager.current.isYellowCardNeedShow)
            {
                PRIVORACoreGameManager.current.ShowChangeTeamBallerBoard();
                return;

            }

            if (PRIVORACoreGameManager.current.foulBaller != null && PRIVORACoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(PRIVORACoreGameManager.current.foulBaller))
            {
                PRIVORACoreGameManager.current.foulBaller.team.closeYellowShow(PRIVORACoreGameManager.current.foulBaller);
                if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard)
                {
                    PRIVORAYellowCardSecond secondBoard = CMM.current.ui.show<PRIVORAYellowCardSecond>("Prefabs/UI/CoreGame/");
                    secondBoard.loadData(PRIVORACoreGameManager.current.foulBaller);
                    secondBoard.autoClose();
                }
            }
            return;
        }));

        bool isExeSkill = false;
        float useTime = 0f;
        PRIVORACardSkill activeSkill = currentBaller.data.skills[0];
        // The null checks guard both skillType 6 and skill 1192, since the later className
        // dereferences rely on the behavior chain being present.
        if (activeSkill != null && activeSkill.currentExeBehavior != null && activeSkill.currentExeBehavior.behavior != null && (activeSkill.skillType == 6 || activeSkill.id == 1192))
        {
            // Skills trigger automatically only in auto-play or for teamB, which rolls
            // randomSkillRate against skillGuestOdds; teamA rolls against MatchSkillHomeOdds.
            if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
            {
                PRIVORABallerAICondition condition = activeSkill.triggerAICondition;
                if (condition != null)
                {
                    DFCAI<PRIVORABaller> skillAI = currentBaller.findSkillAI();
                    bool isHit = false;
                    if (currentBaller.team == PRIVORACoreGameManager.current.teamA && currentBaller.randomSkillRate < currentBaller.MatchSkillHomeOdds)
                        isHit = true;
                    else if (currentBaller.team == PRIVORACoreGameManager.current.teamB && currentBaller.randomSkillRate < currentBaller.data.skillGuestOdds)
                        isHit = true;

                    // The skill also needs its trigger condition ready and the team to hold at
                    // least activeSkillPoints points.
                    if (isHit && condition.ready(currentBaller, skillAI, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                    {
                        // Skill 1192 with isCloseExeActiveSkill fires, adds buff 11926 to the
                        // kicker, and lets this free kick continue. Any other qualifying skill
                        // hands control to its own behaviour and ends this coroutine.
                        if (currentBaller.isCloseExeActiveSkill && activeSkill.id == 1192)
                        {
                            isExeSkill = true;
                            this.exeActiveSkill(currentBaller);
                            PRIVORACoreGameManager.current.addDefineBuffDelayToDefineBaller(currentBaller, currentBaller, 11926);
                        }
                        else
                        {
                            this.stopThisAi(currentBaller);
                            this.exeActiveSkill(currentBaller);
                            this.exeActionAI(currentBaller, activeSkill.currentExeBehavior.behavior.className);
                            yield break;
                        }
                    }
                }
            }
        }

        // Team skills are checked only when no active skill fired. Only id 8001 is considered, and
        // the first one whose condition is ready takes over and ends the coroutine.
        if (!isExeSkill && currentBaller.data.teamSkills != null && currentBaller.data.teamSkills.Length != 0)
        {
            for (int i = 0; i < currentBaller.data.teamSkills.Length; i++)
            {
                if (currentBaller.data.teamSkills[i].id != 8001)
                    continue;

                PRIVORACardSkill teamSkill = currentBaller.data.teamSkills[i];
                if (teamSkill != null && teamSkill.currentExeBehavior != null && teamSkill.currentExeBehavior.behavior != null && teamSkill.triggerAICondition != null)
                {
                    DFCAI<PRIVORABaller> teamSkillAI = currentBaller.findTeamSkillAI(teamSkill.currentExeBehavior.behavior.className);
                    if (teamSkill.triggerAICondition.ready(currentBaller, teamSkillAI, null))
                    {
                        this.stopThisAi(currentBaller);
                        this.exeTeamSkill(currentBaller, teamSkill);
                        yield break;
                    }
                }
            }
        }

        //Wait until currentBaller run to target position
        while (true)
        {
            // The run-up ends when the kicker is within 1.3 units of the ball or after 3 seconds
            // of accumulated deltaTime, whichever comes first, so a blocked kicker still shoots.
            if (currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.transform.position) <= 1.3f)
                break;

            useTime += CMM.current.deltaTime;
            if (useTime > 3.0f)
                break;                                              //WaitFor(3 Second)

            // Runs at 70% of top speed.
            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity() * 0.7f, PRIVORACoreGameManager.current.football.transform.position);
            yield return mms;

        }

        // The shot's outcome is decided here, before the animation plays, and is applied later by
        // freeKickBallByResult.
        PRIVORASaveType result = currentBaller.getFreeKickShootResult();
        currentBaller.setTempVelocity(Vector3.zero);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        this.param = PRIVORAAnimatorParam.ShootWhileHolding;
        this.genDirData(currentBaller, football);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        string shootWhileExeName = L;
        // Plays the clip from time 0, and Update(0) applies that pose immediately rather than on
        // the next frame.
        currentBaller.animator.Play(shootWhileExeName, 0, 0f);
        currentBaller.animator.Update(0);
        // Started on the kicker rather than on this AI, so the wall's jump and charge run
        // alongside the shot wait on the kicker's object.
        currentBaller.StartCoroutine(exeDefenceBallers());

        // The ball is struck only after the animation's hitTime, so passive skills and the launch
        // line up with the foot contact.
        yield return new WaitForSeconds(param.hitTime);

        isKickWhenExecute = true;
        currentBaller.tryInvokingPassiveSkill("CurrentBallerFreekickAICondition");

        // The goalkeeper's passive skill is tried before the ball is launched, so it can act on
        // this shot.
        currentBaller.theOtherTeam.GKBaller.tryInvokingPassiveSkill("SaveBallWhenOtherFreeKickBeforeAICondition");

        PRIVORACoreGameManager.current.loadGrassFX();
        PRIVORACoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
        PRIVORACoreGameManager.current.football.fadeOutFx(DFCAIColorButton.Colors[colorButton], 0.1f);
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
        football.setColliderEnabled(true);

        currentBaller.isUseOtherSHootAudio = false;
        currentBaller.freeKickBallByResult(result);
        // Returns to normal play only if nothing else changed the match state during the waits.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.FreeKick)
            PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;

        yield return new WaitForSeconds(param.waitingTimeWhenEnding);
        this.stopThisAi(currentBaller);
        this.resetShootButton();

    }

    /// <summary>
    /// Chooses the kicking foot from the ball's side relative to the attack direction. For example,
    /// attacking toward +z with the ball at x = -3 gives -3 × 1 &lt; 0, so dir is -1 with the left
    /// foot; otherwise dir is 1 with the right foot.
    /// </summary>
    protected virtual PRIVORADirData genDirData(PRIVORABaller currentBaller, PRIVORAFootball football)
    {
        float dir = 1f;
        Transform trans = currentBaller.rightFootTransform;
        if (football.transform.position.x * currentBaller.team.attackForward.z < 0f)
        {
            dir = -1;
            trans = currentBaller.leftFootTransform;
        }
        PRIVORADirData data = new PRIVORADirData();
        data.dir = dir;
        data.trans = trans;
        return data;
    }

    protected virtual IEnumerator exeDefenceBallers()
    {
        // Random.Range with ints excludes the upper bound, so any wall member can be picked as the
        // one who breaks toward goal.
        int index = UnityEngine.Random.Range(0, this.defenceWallBallers_.Length);
      
        yield return new WaitForSeconds(0.4f);

        // After 0.4 s, the chosen player runs at speed 5 toward his own goal centre. The others
        // start the header animation and jump by a random 0.1–1.0 units, and every wall member
        // gets its body collider back so it can block the ball.
        this.defenceWallBallers_[index].ForwardTo(this.defenceWallBallers_[index].team.goalmouthCenterPoint, 5f, this.defenceWallBallers_[index].team.goalmouthCenterPoint);
        for (int i = 0; i < this.defenceWallBallers_.Length; i++)
        {
            if (index != i)
            {
                defenceWallBallers_[i].animator.SetFloat(PRIVORAAnimatorParam.HeadShoot.paramName, PRIVORAAnimatorParam.HeadShoot.startParamValue);
                defenceWallBallers_[i].JumpTo(defenceWallBallers_[i].transform.position + Vector3.up * UnityEngine.Random.Range(0.1f, 1.0f));
            }
            this.defenceWallBallers_[i].setBodyColliderEnabled(true);
        }

        yield return new WaitForSeconds(0.5f);

        // After another 0.5 s, the jumpers' header parameter is set to its end value.
        for (int i = 0; i < this.defenceWallBallers_.Length; i++)
        {
            if (index != i)
            {
                defenceWallBallers_[i].animator.SetFloat(PRIVORAAnimatorParam.HeadShoot.paramName, PRIVORAAnimatorParam.HeadShoot.endParamValue);
            }
        }




    }

    /// <summary>
    /// The bool check on a Unity object also rejects destroyed ballers. An AI that is already
    /// executing is left alone rather than restarted.
    /// </summary>
    protected virtual void exeActionAI(PRIVORABaller baller, string className)
    {
        if (!baller)
            return;
        DFCAI<PRIVORABaller> action = baller.getPriorityAI(className);
        if (action != null && action.executeState != DFCAIExecuteState.Executing)
            action.executeState = DFCAIExecuteState.ReadyForExecuting;
    }

    /// <summary>
    /// Points are deducted only when the skill has a consumePoint cost, but the amount taken is
    /// activeSkillPoints. The floating "-" text shows only for teamA and only when the points
    /// display is active.
    /// </summary>
    protected virtual void exeActiveSkill(PRIVORABaller currentBaller)
    {
        CMM.current.playSoundEffect("Audio/exeSkill");
        string skillName = currentBaller.data.skills[0].name;
        currentBaller.showActiveFlyingText(skillName);
        if (currentBaller.data.skills[0].consumePoint > 0)
        {
            int point = -(currentBaller.data.activeSkillPoints);
            PRIVORAGamePoint gp = PRIVORACoreGameManager.current.gamePoint;
            if (gp != null && gp.gameObject.activeSelf && currentBaller.team == PRIVORACoreGameManager.current.teamA)
                StartCoroutine(gp.floatingTextAnimation(Mathf.Abs(point), "-", 0.5f));
            currentBaller.team.data.points += point;
        }
        currentBaller.tryInvokingSkill0ExAI();
        this.exeActionAI(currentBaller, currentBaller.data.skills[0].currentExeBehavior.behavior.className);
    }

    /// <summary>
    /// Unlike exeActiveSkill, this deducts no team points before handing off to the skill's
    /// behaviour.
    /// </summary>
    protected void exeTeamSkill(PRIVORABaller currentBaller, PRIVORACardSkill teamSkill)
    {
        CMM.current.playSoundEffect("Audio/exeSkill");
        string skillName = teamSkill.name;
        currentBaller.showActiveFlyingText(skillName);
        currentBaller.tryInvokingTeamSkillAI(teamSkill);
        this.exeActionAI(currentBaller, teamSkill.currentExeBehavior.behavior.className);
    }

    protected virtual void resetShootButton()
    {
        PRIVORACoreGameManager.current.canPress = true;
    }

    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Reverses execute's setup: the animator parameter ends, both teams are unfrozen, velocity
        // is cleared, root motion returns to normal and the body collider is re-enabled.
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        currentBaller.resetTempVelocity(0, 0);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
    }
}
