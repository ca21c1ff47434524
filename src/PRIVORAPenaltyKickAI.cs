/*
 * Takes a penalty kick with the designated taker. ready passes only in the PenaltyKick match
 * state, and think accepts only the penalty taker of the last holder's team. execute opens the
 * splash and may end early after a pending player change. Otherwise it waits for kinetic updates
 * to stop, stages the scene through resetPosition and closes the splash with any card boards. It
 * then walks the taker to the ball, fixes the outcome in advance with getPenaltyKickShootResult,
 * shoots, returns the match state to Normal and restores animation and collider states.
 */
using System;
using System.Collections;
using UnityEngine;

public class PRIVORAPenaltyKickAI : PRIVORASingleMatchNoramlAI
{
    /// <summary>
    /// Sets Higher priority, increments the level and sets ratio to 0.35. The animator param
    /// supplies the name, values and timings that execute uses for the kick animation.
    /// </summary>
    public PRIVORAPenaltyKickAI()
    {
        priority = DFCAIPriority.Higher;
        level++;
        ratio = 0.35f;
        param = PRIVORAAnimatorParam.ShootWhileHolding;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        return PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.PenaltyKick && baseReady(currentBaller);
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        // Compares by identity with the penalty taker of lastHoldingBaller's team; currentBaller's
        // own team is not consulted.
        return currentBaller == PRIVORACoreGameManager.current.lastHoldingBaller.team.penaltyBaller;
    }

    /// <summary>
    /// Stages the kick by teleporting the ball, the opposing goalkeeper, the taker and the referee,
    /// and then shows each team's penalty formation.
    /// </summary>
    void resetPosition(PRIVORABaller currentBaller)
    {
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        PRIVORABaller goalkeeper = currentBaller.theOtherTeam.GKBaller;
        var refereeBaller = PRIVORACoreGameManager.current.refereeBaller;

        Vector3 startPoint = currentBaller.theOtherTeam.penaltyPoint;

        // Ball physics is halted and the ball is placed on the opponent's penalty point, 0.145
        // units above the ground.
        football.setColliderEnabled(true);
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        football.transform.position = startPoint + Vector3.up * 0.145f;

        Vector3 GKLookEnd = currentBaller.theOtherTeam.goalmouthCenterPoint;
        // The goalkeeper stands at the goalmouth centre, shifted 0.5 units along the sign of the
        // opponent's attack direction, at y = 0 and facing the ball.
        float offset = currentBaller.theOtherTeam.attackForward.z > 0 ? 0.5f : -0.5f;
        GKLookEnd += new Vector3(0, 0, offset);
        GKLookEnd.y = 0;
        goalkeeper.transform.position = GKLookEnd;
        goalkeeper.TurnToAtOnce(football.transform.position);

        currentBaller.StopRigibodyMove();
        // The taker starts 3–5 units behind the spot, against their own attack direction.
        currentBaller.transform.position = startPoint - currentBaller.team.attackForward * UnityEngine.Random.Range(3f, 5f);
        currentBaller.TurnToAtOnce(football.transform.position);

        refereeBaller.StopRigibodyMove();
        // The referee stands 3 units behind the spot and 10 units toward world left.
        refereeBaller.transform.position = startPoint
            - currentBaller.team.attackForward * 3
            + Vector3.left * 10;
        refereeBaller.TurnToAtOnce(football.transform.position);

        currentBaller.team.displayPenaltyKickFormation(currentBaller);
        currentBaller.theOtherTeam.displayPenaltyKickFormation(goalkeeper);
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Set inside the splash callback and read once the splash has finished opening.
        bool isNeedChhangeBaller = false;

        // A pending player change is carried out during the splash, and the coroutine then ends
        // without taking the kick.
        yield return StartCoroutine(PRIVORACoreGameManager.current.openDisplaySplash(delegate ()
        {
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

        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setColliderEnabled(true);
        football.setCollosionEnabled(true);

        PRIVORACoreGameManager.current.stopKinetic();
        // stopKinetic is called first, then fixed updates are awaited until isKineticUpdate
        // reports false, with an error logged on each wait.
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForFixedUpdate();
        }

        // Repositioning happens only after the kinetic updates have stopped.
        resetPosition(currentBaller);

        PRIVORACoreGameManager.current.switchCameras.correctCurrentCamera();

        // When the splash closes, it shows the change board if one was flagged. Otherwise it shows
        // the foul player's pending yellow card, unless the lineup board is open.
        yield return StartCoroutine(PRIVORACoreGameManager.current.closeDisplaySplash(delegate
        {
            if (PRIVORACoreGameManager.current.isYellowCardNeedShow)
            {
                PRIVORACoreGameManager.current.ShowChangeTeamBallerBoard();
            }
            else
            {
                if (PRIVORACoreGameManager.current.foulBaller != null && PRIVORACoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(PRIVORACoreGameManager.current.foulBaller))
                {
                    PRIVORACoreGameManager.current.foulBaller.team.closeYellowShow(PRIVORACoreGameManager.current.foulBaller);
                    if (!DFCGM.current.PRIVORAPlayerClub.isMatchOpenLineupBoard)
                    {
                        var yellowCard = CMM.current.ui.show<PRIVORAYellowCardSecond>("Prefabs/UI/CoreGame/");
                        yellowCard.loadData(PRIVORACoreGameManager.current.foulBaller);
                        yellowCard.autoClose();
                    }
                }
            }
        }));

        for (int i = 0, len = currentBaller.team.ballers.Length; i < len; i++)
        {
            if (currentBaller.team.ballers[i] != currentBaller)
            {
                // Random.Range on ints excludes the upper bound, so each player gets an idle
                // variant of 1, 2 or 3.
                int start = UnityEngine.Random.Range(1, 4);
                currentBaller.team.ballers[i].animator.SetInteger("WaittingStandAmount", start);
            }
        }

        for (int i = 0, len = currentBaller.theOtherTeam.ballers.Length; i < len; i++)
        {
            if (currentBaller.theOtherTeam.ballers[i] != currentBaller)
            {
                int start = UnityEngine.Random.Range(1, 4);
                currentBaller.theOtherTeam.ballers[i].animator.SetInteger("WaittingStandAmount", start);
            }
        }

        yield return new WaitForSeconds(1);

        // The result is decided before the run-up and later passed to penaltyKickShootResult.
        PRIVORASaveType saveType = currentBaller.getPenaltyKickShootResult();

        Vector3 ballStartPosition = football.transform.position;
        // Rotation is frozen, the body collider is off and the velocity is zeroed for the run-up.
        currentBaller.animator.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.resetTempVelocity(0f, 0f);

        // Moves at 60% of max speed toward the ball's start position on each fixed update until
        // within 0.8 units of the ball.
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, PRIVORACoreGameManager.current.football.transform.position) >= 0.8f)
        {
            currentBaller.ForwardTo(ballStartPosition, currentBaller.getMaxVelocity() * 0.6f, currentBaller.theOtherTeam.goalmouthCenterPoint);
            yield return new WaitForFixedUpdate();
        }

        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);

        // Issued with zero velocity once the taker has reached the ball.
        currentBaller.ForwardTo(new Vector3(-999, -999, -999), 0, football.transform.position);
        yield return new WaitForEndOfFrame();

        // These three outcomes trigger the key-time slow-down and the shoot camera.
        if (saveType == PRIVORASaveType.HasPushed ||
            saveType == PRIVORASaveType.HasSaved ||
            saveType == PRIVORASaveType.GoalIn)
        {
            PRIVORACoreGameManager.current.playAnimKeyTime = true;
            PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime;
            PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
        }

        /// 点球踢球动画
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

        yield return new WaitForSeconds(0.2f);

        // Both run after a 0.2 s wind-up, once the kick animation has started.
        isKickWhenExecute = true;
        onBeforeRealExecute(currentBaller, null);

        /// NPC点球射门的AI技能时机
        currentBaller.theOtherTeam.GKBaller.tryInvokingPassiveSkill("SaveBallWhenOtherPenaltyKickBeforeAICondition");
        currentBaller.tryInvokingPassiveSkill("PenaltyKickAICondition");

        // The state is reset before the shot, so ready stops passing for later checks.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;

        /// NPC点球射门
        currentBaller.penaltyKickShootBall(saveType);
        PRIVORACoreGameManager.current.football.fadeOutFx(DFCAIColorButton.Colors[colorButton], 0.1f);

        // The taker is recorded as both last shooter and last holder.
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;

        football.setColliderEnabled(true);

        /// 射门完成还原动画参数
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);

        currentBaller.team.exitWaittingStand();
        currentBaller.theOtherTeam.exitWaittingStand();

        yield return new WaitForSeconds(0.5f);

        // After 0.5 s the animation moves to its end value, and the body collider is restored only
        // after param.waitingTimeWhenEnding.
        currentBaller.animator.SetFloat("OPLeg", 1);
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        yield return new WaitForSeconds(param.waitingTimeWhenEnding);

        currentBaller.setBodyColliderEnabled(true);

        if (PRIVORACoreGameManager.current.needShowShootCamera)
        {
            PRIVORACoreGameManager.current.closeShootCamera();
        }
    }
}
