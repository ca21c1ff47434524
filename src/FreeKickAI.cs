/*
 * Runs a scripted free kick for the team's designated taker as a coroutine. ready and think decide
 * whether it starts; execute then shows the splash screen, freezes both teams, places the ball,
 * wall, keeper, kicker and referee, and may branch into an active skill. After that the kicker
 * runs up, plays the kick animation and shoots. defenceWallBallers_ is filled by resetPosition and
 * read by exeDefenceBallers, so the wall routine depends on positions being reset first.
 * stopThisAi undoes the freezing, root motion and collider changes that execute makes.
 */
using System.Collections;
using UnityEngine;

public class FreeKickAI : SingleMatchNoramlAI
{
    /// <summary>
    /// Wall formation returned by displayFreeKickAllBallersFormation; it stays unset until
    /// resetPosition runs.
    /// </summary>
    private Baller[] defenceWallBallers_;
    /// <summary>
    /// Animator state names for the kick; execute plays L.
    /// </summary>
    protected string L = "ShootWhileL";
    protected string R = "ShootWhileR";

    /// <summary>
    /// Adjusts the inherited AI settings: raises level by 2 over its inherited value and sets the
    /// animator parameter that the kick uses.
    /// </summary>
    public FreeKickAI()
    {
        priority = AIPriority.Higher;
        level += 2;
        ratio = 0.556f;
        param = AnimatorParam.ShootWhileHolding;
    }

    protected override bool ready(Baller currentBaller)
    {
        // All four conditions must hold: the match is in FreeKick, the AI is enabled and waiting
        // to execute, and the target is not busy.
        return CoreGameManager.current.matchState == MatchState.FreeKick && (aiEnabled && executeState == AIExecuteState.ReadyForExecuting && !isTargetBusy(currentBaller));
    }

    protected override bool think(Baller currentBaller)
    {
         // The baller must be the free-kick taker of the team that last held the ball, and the
         // foul must be close enough to goal. Example with attackForward.z = 1: with field Length
         // 100 and freeKickDistance 30, the threshold is 50 - 30 = 20, so a foul at z = 25
         // qualifies and one at z = 15 does not.
         return currentBaller == CoreGameManager.current.lastHoldingBaller.team.freeKickBaller 
             && CoreGameManager.current.foulPlace.z * currentBaller.team.attackForward.z > GM.current.field.Length * 0.5f - currentBaller.realData.freeKickDistance;
    }

    private void resetPosition(Baller currentBaller)
    {
        // Fixed to true, so sideSign is always 1.
        bool shootByLeft = true;
        Football football = CoreGameManager.current.football;
        Baller gkBaller = currentBaller.theOtherTeam.GKBaller;
        RefereeBaller refereeBaller = CoreGameManager.current.refereeBaller;
        Vector3 foulPlace = CoreGameManager.current.foulPlace;
        // Stops kinetic updates before the ball and players are teleported, so physics does not
        // pull them back.
        CoreGameManager.current.stopKinetic();
        football.setColliderEnabled(true);
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        float sideSign = shootByLeft ? 1f : -1f;
        // Offset of 1.5 forward and 0.1 sideways, which getGameWorldPosition resolves relative to
        // the foul place and the opposing goal centre.
        Vector3 localOffset = 1.5f * Vector3.forward + 0.1f * sideSign * Vector3.left;
        Vector3 position = CoreGameManager.current.getGameWorldPosition(foulPlace, currentBaller.theOtherTeam.goalmouthCenterPoint, localOffset);
        // Rests the ball just above the ground.
        position.y = 0.11f;
        football.transform.position = position;
        defenceWallBallers_ = CoreGameManager.current.displayFreeKickAllBallersFormation(currentBaller);
        // Puts the keeper 1.5 units from the goal centre toward the ball. Example: goal at
        // (0,0,50) and ball near (0,0.11,30) gives about (0,0,48.5) once y is zeroed.
        Vector3 keeperPosition = currentBaller.theOtherTeam.goalmouthCenterPoint + (football.transform.position - currentBaller.theOtherTeam.goalmouthCenterPoint).normalized * 1.5f;
        keeperPosition.y = 0f;
        gkBaller.transform.position = keeperPosition;
        gkBaller.TurnToAtOnce(football.transform.position);
        currentBaller.StopRigibodyMove();
        // Places the kicker 6 units behind the foul place, against the attack direction, for the
        // run-up.
        currentBaller.transform.position = foulPlace - currentBaller.team.attackForward * 6f;
        currentBaller.TurnToAtOnce(football.transform.position);
        refereeBaller.StopRigibodyMove();
        // Moves the referee 3 units back and 10 units toward the middle. With foul x = 5 the sign
        // is 1, so x becomes -5; with x = 0, Mathf.Sign returns 1 and the referee goes to x = -10.
        refereeBaller.transform.position = foulPlace - currentBaller.team.attackForward * 3f + Vector3.right * 10f * -Mathf.Sign(foulPlace.x);
        refereeBaller.TurnToAtOnce(football.transform.position);
    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // Set inside the splash callback. If a substitution happened, execute ends right after the
        // splash and skips closeDisplaySplash.
        var isNeedChhangeBaller = false;
        yield return StartCoroutine(CoreGameManager.current.openDisplaySplash(() =>
            {
                if (GM.current.playerClub.isChangeBaller)
                {
                    GM.current.playerClub.isChangeBaller = false;
                    CoreGameManager.current.changeTeamBaller();
                    CoreGameManager.current.isYellowCardNeedShow = true;
                    isNeedChhangeBaller = true;
                }
            }));

        if (isNeedChhangeBaller) yield break;

        CoreGameManager.current.canPress = true;
        // Both teams stay frozen until stopThisAi unfreezes them.
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, true);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, true);
        currentBaller.resetTempVelocity(0f, 0f);
        // The integer Random.Range excludes its maximum, so the suffix is 1, 2 or 3.
        CMM.current.playCommentary("_38freekick" + Random.Range(1, 4).ToString(), 1);
        // Only when teamB took the last touch, an extra clip plays whose suffix depends on the
        // club and match type.
        if (CoreGameManager.current.matchState == MatchState.FreeKick && CoreGameManager.current.lastHoldingBaller.team == CoreGameManager.current.teamB)
        {
            string clipName = "Audio/_40OurTeamCornerBall";
            if (GM.current.playerClub.isNewClub())
            {
                clipName += "1";
            }
            else if (CoreGameManager.currentMatchType == MatchType.YoungCup)
            {
                clipName += "3";
            }
            else
            {
                clipName += "2";
            }
            CMM.current.playSoundEffect(clipName);
        }
        var football = CoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.setCollosionEnabled(true);
        var foulPlace = CoreGameManager.current.foulPlace;
        currentBaller.animator.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.resetTempVelocity(0f, 0f);
        CoreGameManager.current.footBallAnimatorController.stopAnimator();
        // Waits in fixed steps until the kinetic update has finished, so resetPosition does not
        // race the physics step; an error is logged on each step it waits.
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }
        resetPosition(currentBaller);
        CoreGameManager.current.switchCameras.correctCurrentCamera();

        // Once positions are set, the splash closes and shows either the substitution board or a
        // pending second yellow card for the fouling player.
        yield return this.StartCoroutine(CoreGameManager.current.closeDisplaySplash(() =>
            {
                if (CoreGameManager.current.isYellowCardNeedShow)
                {
                    CoreGameManager.current.ShowChangeTeamBallerBoard();
                }
                else if (CoreGameManager.current.foulBaller != null && CoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(CoreGameManager.current.foulBaller))
                {
                    CoreGameManager.current.foulBaller.team.closeYellowShow(CoreGameManager.current.foulBaller);
                    var yellowCardSecond = CMM.current.ui.show<YellowCardSecond>();
                    yellowCardSecond.loadData(CoreGameManager.current.foulBaller);
                    yellowCardSecond.autoClose();
                }
            }));

        var runUpTime = 0f;
        var skill = currentBaller.data.skills[0];
        // The skill branch applies only when the first skill has an executable behaviour and is
        // type 6 or id 1192.
        if (skill != null && skill.currentExeBehavior != null && skill.currentExeBehavior.behavior != null && (skill.skillType == 6 || skill.id == 1192))
        {
            // In AutoPlay, or for teamB, the skill can trigger automatically; otherwise the player
            // gets a tap window.
            if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
            {
                var triggerCondition = skill.triggerAICondition;
                if (triggerCondition != null)
                {
                    var skillAI = currentBaller.findSkillAI();
                    var canTrigger = false;
                    // randomSkillRate is compared with the home odds for teamA and the guest odds
                    // for teamB.
                    if (currentBaller.team == CoreGameManager.current.teamA && currentBaller.randomSkillRate < currentBaller.MatchSkillHomeOdds)
                    {
                        canTrigger = true;
                    }
                    else if (currentBaller.team == CoreGameManager.current.teamB && currentBaller.randomSkillRate < currentBaller.data.skillGuestOdds)
                    {
                        canTrigger = true;
                    }
                    // Triggering needs a passed roll, a ready condition and enough team points to
                    // pay the skill cost.
                    if (canTrigger && triggerCondition.ready(currentBaller, skillAI, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                    {
                        // For skill 1192 with isCloseExeActiveSkill, the skill and buff 11926 are
                        // applied and the free kick goes on. Otherwise control passes to the
                        // skill's behaviour AI and this routine ends.
                        if (currentBaller.isCloseExeActiveSkill && skill.id == 1192)
                        {
                            exeActiveSkill(currentBaller);
                            CoreGameManager.current.addDefineBuffDelayToDefineBaller(currentBaller, currentBaller, 11926);
                        }
                        else
                        {
                            stopThisAi(currentBaller);
                            exeActiveSkill(currentBaller);
                            exeActionAI(currentBaller, skill.currentExeBehavior.behavior.className);
                            yield break;
                        }
                    }
                }
            }
            else
            {
                // A 3-second tap window opens only when slot 1 is unlocked, the condition is ready
                // and the points suffice; otherwise waitTime stays 0 and the kick proceeds at
                // once.
                var waitTime = 0f;
                var tapCondition = skill.tapAICondition;
                if (tapCondition != null)
                {
                    var skillAI = currentBaller.findSkillAI();
                    if (currentBaller.isUnLock(1) && tapCondition.ready(currentBaller, skillAI, null) && currentBaller.data.activeSkillPoints <= currentBaller.team.data.points)
                    {
                        waitTime = 3f;
                        CoreGameManager.current.isShowCountImage = true;
                        CoreGameManager.current.isClickCountImage = false;
                    }
                }
                // Counts down by frame time. A tap ends the free kick through stopThisAi; on
                // timeout both count-image flags are cleared.
                while (waitTime > 0f)
                {
                    waitTime -= GM.current.deltaTime;
                    if (CoreGameManager.current.isClickCountImage)
                    {
                        CoreGameManager.current.isShowCountImage = false;
                        stopThisAi(currentBaller);
                        yield break;
                    }
                    yield return new WaitForEndOfFrame();
                }
                CoreGameManager.current.isShowCountImage = false;
                CoreGameManager.current.isClickCountImage = false;
            }
        }

        // Runs at 70% of max speed until within 1.3 units of the ball, giving up after 3 seconds
        // so a blocked kicker still shoots.
        while (currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.transform.position) > 1.3f)
        {
            runUpTime += GM.current.deltaTime;
            if (runUpTime > 3f)
            {
                break;
            }
            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity() * 0.7f, CoreGameManager.current.football.transform.position);
            yield return new WaitForEndOfFrame();
        }

        // The shot result is fixed before the animation plays and is applied at contact by
        // freeKickBallByResult.
        var freekickTap = currentBaller.getFreeKickShootResult();
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);

        param = AnimatorParam.ShootWhileHolding;
        genDirData(currentBaller, football);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        var clName = L;
        currentBaller.animator.Play(clName, 0, 0f);
        // Update(0) applies the state and parameter straight away instead of on the next frame.
        currentBaller.animator.Update(0f);
        // Runs the wall reaction on the kicker's coroutine runner, in parallel with the kick
        // timing below.
        currentBaller.StartCoroutine(exeDefenceBallers());
        
        // hitTime is the delay from the start of the animation to foot contact.
        yield return new WaitForSeconds(param.hitTime);
        this.isKickWhenExecute = true;

        currentBaller.tryInvokingPassiveSkill("CurrentBallerFreekickAICondition");
        currentBaller.theOtherTeam.GKBaller.tryInvokingPassiveSkill("SaveBallWhenOtherFreeKickBeforeAICondition");
        CoreGameManager.current.loadGrassFX();
        CoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
        CoreGameManager.current.football.fadeOutFx(AIColorButton.Colors[colorButton]);
        CoreGameManager.current.lastShootBaller = currentBaller;
        CoreGameManager.current.lastHoldingBaller = currentBaller;
        football.setColliderEnabled(true);
        currentBaller.isUseOtherSHootAudio = false;
        currentBaller.freeKickBallByResult(freekickTap);

        // Returns play to Normal only if nothing else has already changed the state during the
        // kick.
        if (CoreGameManager.current.matchState == MatchState.FreeKick)
        {
            CoreGameManager.current.matchState = MatchState.Normal;
        }

        yield return new WaitForSeconds(param.waitingTimeWhenEnding);
        stopThisAi(currentBaller);
        resetShootButton();
    }

    /// <summary>
    /// Chooses the kicking foot: the right foot with dir 1 by default, or the left foot with dir -1
    /// when ball x and attackForward.z have opposite signs. Example: x = -2 and z = 1 give -2 &lt;
    /// 0, so the left foot is used.
    /// </summary>
    protected virtual DirData genDirData(Baller currentBaller, Football football)
    {
        var dirToFootball = 1f;
        var rootTrans = currentBaller.rightFootTransform;
        if (football.transform.position.x * currentBaller.team.attackForward.z < 0f)
        {
            dirToFootball = -1f;
            rootTrans = currentBaller.leftFootTransform;
        }
        return new DirData
        {
            dir = dirToFootball,
            trans = rootTrans
        };
    }

    /// <summary>
    /// After 0.4 s, one randomly chosen wall baller (index 0 to Length-1) runs toward its own goal
    /// centre. The rest jump between 0.1 and 1 unit with the HeadShoot parameter raised, and every
    /// wall baller gets its body collider back. After another 0.5 s, the jumpers' HeadShoot
    /// parameter is set back to its end value.
    /// </summary>
    protected virtual IEnumerator exeDefenceBallers()
    {
        int rid = UnityEngine.Random.Range(0, defenceWallBallers_.Length);
        yield return new WaitForSeconds(0.4f);
        defenceWallBallers_[rid].ForwardTo(defenceWallBallers_[rid].team.goalmouthCenterPoint, 5f, defenceWallBallers_[rid].team.goalmouthCenterPoint);
        for (int i = 0; i < defenceWallBallers_.Length; ++i)
        {
            var baller = defenceWallBallers_[i];
            if (rid != i)
            {
                baller.animator.SetFloat(AnimatorParam.HeadShoot.paramName, AnimatorParam.HeadShoot.startParamValue);
                baller.JumpTo(baller.transform.position + Vector3.up * UnityEngine.Random.Range(0.1f, 1f));
            }
            baller.setBodyColliderEnabled(true);
        }

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < defenceWallBallers_.Length; ++i)
        {
            var baller = defenceWallBallers_[i];
            if (rid != i)
            {
                baller.animator.SetFloat(AnimatorParam.HeadShoot.paramName, AnimatorParam.HeadShoot.endParamValue);
            }
        }
    }

    protected virtual void exeActionAI(Baller baller, string className)
    {
        // Unity's bool conversion also treats a destroyed baller as false.
        if (!baller)
        {
            return;
        }
        var ai = baller.getPriorityAI(className);
        // An AI that is already executing is left alone, so it is not re-armed.
        if (ai != null && ai.executeState != AIExecuteState.Executing)
        {
            ai.executeState = AIExecuteState.ReadyForExecuting;
        }
    }

    /// <summary>
    /// Plays the skill effect and name, charges the team's points when the skill has a cost, and
    /// then calls tryInvokingSkill0ExAI.
    /// </summary>
    protected virtual void exeActiveSkill(Baller currentBaller)
    {
        CMM.current.playSoundEffect("Audio/exeSkill");
        var skillName = currentBaller.data.skills[0].name;
        currentBaller.showActiveFlyingText(skillName);

        if (currentBaller.data.skills[0].consumePoint > 0)
        {
            // Negated so that the += below subtracts. Example: a cost of 20 from 50 team points
            // leaves 30.
            var consumePoint = -currentBaller.data.activeSkillPoints;
            var displayPoint = CoreGameManager.current.gamePoint;
            // The floating point text shows only for teamA and only while the point display is
            // active.
            if (displayPoint != null && displayPoint.gameObject.activeSelf && currentBaller.team == CoreGameManager.current.teamA)
            {
                this.StartCoroutine(displayPoint.floatingTextAnimation(Mathf.Abs(consumePoint), "-"));
            }
            currentBaller.team.data.points += consumePoint;
        }
        currentBaller.tryInvokingSkill0ExAI();
    }

    protected virtual void resetShootButton()
    {
        CoreGameManager.current.canPress = true;
    }

    /// <summary>
    /// Reverses execute's setup: resets the animator parameter, unfreezes both teams, zeroes
    /// velocity, turns off root motion and turns the body collider back on.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
    }
}
