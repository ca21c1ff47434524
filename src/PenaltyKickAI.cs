/*
 * Runs a penalty kick for the designated taker once the match state is PenaltyKick. execute covers
 * the screen with a splash and may end early for a baller change. It waits for kinetic motion to
 * stop, then places ball, goalkeeper, kicker and referee through resetPosition. The kicker runs up
 * to the ball, and the save result is fixed before the kick. The match is set back to Normal
 * before the shot, and the follow-through animation and camera play out afterward.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using UniLinq;
using System;

public class PenaltyKickAI : SingleMatchNoramlAI
{
    public PenaltyKickAI()
    {
        this.priority = AIPriority.Higher;
        this.level++;
        this.ratio = 0.35f;
        this.param = AnimatorParam.ShootWhileHolding;
    }

    protected override bool ready(Baller currentBaller)
    {
        return CoreGameManager.current.matchState == MatchState.PenaltyKick && baseReady(currentBaller);
    }

    protected override bool think(Baller currentBaller)
    {
        // Only the penalty taker of the last holding baller's team runs this AI.
        return currentBaller == CoreGameManager.current.lastHoldingBaller.team.penaltyBaller;
    }

    /// <summary>
    /// Places everyone for the kick: ball on the opponents' penalty spot, goalkeeper at their
    /// goalmouth, kicker and referee behind the spot, and both teams in penalty formation. execute
    /// calls it only after kinetic motion has stopped.
    /// </summary>
    void resetPosition(Baller currentBaller)
    {

        Football football = CoreGameManager.current.football;

        Baller gk = currentBaller.theOtherTeam.GKBaller;

        RefereeBaller referee = CoreGameManager.current.refereeBaller;

        Vector3 pkpos = currentBaller.theOtherTeam.penaltyPoint;

        football.setColliderEnabled(true);

        football.resetRigidbodyVelocity();

        football.setRigiboadyfalse();

        football.transform.position = pkpos + Vector3.up * 0.145f;

        Vector3 gkpos = currentBaller.theOtherTeam.goalmouthCenterPoint;

        // The goalkeeper stands 0.5 units off the goalmouth centre along z, signed by the
        // goalkeeper team's attack direction, with y set to 0.
        float detlaz = currentBaller.theOtherTeam.attackForward.z > 0 ? 0.5f : -0.5f;

        gkpos = gkpos + new Vector3(0, 0, detlaz);

        gkpos.y = 0;

        gk.transform.position = gkpos;

        gk.TurnToAtOnce(football.transform.position);

        currentBaller.StopRigibodyMove();

        // Kicker stands a random 3 to 5 units behind the spot, against its own attack direction;
        // the referee stands 3 behind it and 10 along world -x.
        currentBaller.transform.position = pkpos - currentBaller.team.attackForward * UnityEngine.Random.Range(3f, 5f);

        currentBaller.TurnToAtOnce(football.transform.position);

        referee.StopRigibodyMove();

        referee.transform.position = pkpos - currentBaller.team.attackForward * 3f + Vector3.left * 10;

        referee.TurnToAtOnce(football.transform.position);

        currentBaller.team.displayPenaltyKickFormation(currentBaller);

        currentBaller.theOtherTeam.displayPenaltyKickFormation(gk);



    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        // Set inside the splash callback; when a baller change is pending, the coroutine ends
        // right after the splash and no kick happens in this run.
        bool isNeedChhangeBaller = false;

        yield return StartCoroutine(CoreGameManager.current.openDisplaySplash(delegate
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
            yield break;

        Football football = CoreGameManager.current.football;

        football.setColliderEnabled(true);

        football.setCollosionEnabled(true);

        // Motion must settle before repositioning; this waits one physics step at a time and logs
        // an error for each step it still runs.
        CoreGameManager.current.stopKinetic();

        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");

            yield return new WaitForFixedUpdate();

        }

        resetPosition(currentBaller);

        CoreGameManager.current.switchCameras.correctCurrentCamera();

        // Closing the splash shows either the baller change board or, failing that, the foul
        // baller's unshown yellow card after clearing its pending flag.
        yield return StartCoroutine(CoreGameManager.current.closeDisplaySplash(delegate
        {
            if (CoreGameManager.current.isYellowCardNeedShow)
            {
                CoreGameManager.current.ShowChangeTeamBallerBoard();
            }
            else if (CoreGameManager.current.foulBaller != null && CoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(CoreGameManager.current.foulBaller))
            {
                CoreGameManager.current.foulBaller.team.closeYellowShow(CoreGameManager.current.foulBaller);
                YellowCardSecond yellowCardSecond = CMM.current.ui.show<YellowCardSecond>();
                yellowCardSecond.loadData(CoreGameManager.current.foulBaller);
                yellowCardSecond.autoClose();
            }
        }));

        for (int i = 0, l = currentBaller.team.ballers.Length; i < l; i++)
        {

            if (currentBaller.team.ballers[i] == currentBaller)
                continue;

            // Random.Range with ints excludes the upper bound, so each other baller gets standing
            // variant 1, 2 or 3.
            int waitingStandState = UnityEngine.Random.Range(1, 4);
            currentBaller.team.ballers[i].animator.SetInteger("WaittingStandAmount", waitingStandState);
        }

        for (int i = 0, l = currentBaller.theOtherTeam.ballers.Length; i < l; i++)
        {

            if (currentBaller.theOtherTeam.ballers[i] == currentBaller)
                continue;

            int waitingStandState = UnityEngine.Random.Range(1, 4);

            currentBaller.theOtherTeam.ballers[i].animator.SetInteger("WaittingStandAmount", waitingStandState);

        }

        yield return new WaitForSeconds(1f);

        // The outcome is fixed here, before the run-up; below it decides whether the key-time and
        // shoot camera are used.
        SaveType saveType = currentBaller.getPenaltyKickShootResult();

        var pkpos = football.transform.position;

        currentBaller.animator.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        currentBaller.setBodyColliderEnabled(false);

        currentBaller.resetTempVelocity(0, 0);

        // Run-up: every physics step the kicker heads at 60% of max speed for a point offset from
        // the ball by offsetPos, facing 20 units past it. It ends within about 0.63 units (0.4
        // squared) once the ball moves no faster than the kicker, and both teams are unfrozen.
        while (true)
        {

            float dis = (football.transform.position - currentBaller.transform.position).sqrMagnitude;

            if (football.GetComponent<Rigidbody>().velocity.sqrMagnitude <= currentBaller.GetComponent<Rigidbody>().velocity.sqrMagnitude && dis < 0.4f)
            {

                currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);

                currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);

                break;

            }
            else
            {

                pkpos = football.transform.position;

                pkpos += currentBaller.team.attackForward.z * param.offsetPos * 2f;

                currentBaller.ForwardTo(pkpos, currentBaller.getMaxVelocity() * 0.6f, pkpos + currentBaller.team.attackForward * 20);

                yield return new WaitForFixedUpdate();

            }

        }

        // Speed 0 toward a far-off point stops the kicker while it faces the ball.
        currentBaller.ForwardTo(new Vector3(-999, -999, -999), 0, football.transform.position);

        yield return new WaitForEndOfFrame();


        // Key-time playback and the shoot camera apply to these three outcomes only.
        if (saveType == SaveType.HasPushed || saveType == SaveType.HasSaved || saveType == SaveType.GoalIn)
        {
            CoreGameManager.current.playAnimKeyTime = true;

            CoreGameManager.current.AnimKeyTime = this.param.hitTime;

            CoreGameManager.current.openShootCamera(0.15f, 3f);


        }


        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

        yield return new WaitForSeconds(0.2f);

        isKickWhenExecute = true;

        this.onBeforeRealExecute(currentBaller);

        currentBaller.theOtherTeam.GKBaller.tryInvokingPassiveSkill(nameof(SaveBallWhenOtherPenaltyKickBeforeAICondition));

        currentBaller.tryInvokingPassiveSkill("PenaltyKickAICondition");

        // Match state returns to Normal before the shot, so ready no longer holds on later checks.
        CoreGameManager.current.matchState = MatchState.Normal;

        currentBaller.penaltyKickShootBall(saveType);

        CoreGameManager.current.football.fadeOutFx(AIColorButton.Colors[colorButton], 0.1f);

        // After the shot the kicker is recorded as both last shooter and last holder.
        CoreGameManager.current.lastShootBaller = currentBaller;

        CoreGameManager.current.lastHoldingBaller = currentBaller;

        football.setColliderEnabled(true);

        // The unfreeze is repeated after the shot, and both teams leave their waiting stands.
        currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);

        currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);

        currentBaller.team.exitWaittingStand();

        currentBaller.theOtherTeam.exitWaittingStand();


        yield return new WaitForSeconds(0.5f);

        currentBaller.animator.SetFloat("OPLeg", 1);

        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);

        yield return new WaitForSeconds(param.waitingTimeWhenEnding);

        // The body collider, off since the run-up, comes back only after the ending wait; the
        // shoot camera is closed if it is still shown.
        currentBaller.setBodyColliderEnabled(true);

        if (CoreGameManager.current.needShowShootCamera)
        {
            CoreGameManager.current.closeShootCamera();
        }


    }
}
