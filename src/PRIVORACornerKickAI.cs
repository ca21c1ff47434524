/*
 * Runs a corner kick for the team that was awarded it. ready only fires while the match state is
 * CornerKick and this AI is enabled, waiting and not targeting a busy player, and think then picks
 * the team's left or right corner taker from the side of the corner. execute shows a splash
 * screen, snaps the ball and taker to fixed corner coordinates, freezes every other player, sets
 * the formation and plays the kick animation. After param.hitTime it passes toward the receiver
 * the formation picked, then releases everyone and returns the match to Normal. stopThisAi undoes
 * the same setup when the kick is aborted.
 */
using System;
using System.Collections;
using UnityEngine;

public class PRIVORACornerKickAI : PRIVORAGoalKickAI
{
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    public PRIVORACornerKickAI()
    {
        priority = DFCAIPriority.Higher;
        // The goal-kick base constructor runs first, so this raises the level it set by one.
        level++;
        ratio = 0.34f;
        param = PRIVORAAnimatorParam.CornerKick;
    }

    protected override bool ready(PRIVORABaller currentBaller)
    {
        return ((PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.CornerKick) &&
            (aiEnabled && (executeState == DFCAIExecuteState.Waiting)) &&
            !isTargetBusy(currentBaller));
    }

    protected override bool think(PRIVORABaller currentBaller)
    {
        // The sign of x*z picks the taker: corner (34,0,-50.9) gives a negative product and the
        // left taker, while (34,0,50.9) gives a positive one and the right taker; a zero product
        // also goes to the right taker. It is only considered when the opposing team last held the
        // ball.
        Vector3 pos = currentBaller.theOtherTeam.cornerPoint;
        return ((PRIVORACoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam) &&
            (((currentBaller == currentBaller.team.leftCornerBaller) && ((pos.x * pos.z) < 0f)) ||
            ((currentBaller == currentBaller.team.rightCornerBaller) && ((pos.x * pos.z) >= 0f))));
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Set inside the splash callback: if a baller change was pending, it is consumed and
        // performed, the board is flagged for later, and the kick ends right after the splash.
        bool isNeedChhangeBaller = false;
        yield return StartCoroutine(PRIVORACoreGameManager.current.openDisplaySplash(() =>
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
        CMM.current.playCommentary("_36corner", 1);
        // Moving off CornerKick stops ready from firing again, and the taker becomes the last
        // holder read further down.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.CornerKickNext;
        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        football.setCollosionEnabled(true);
        Vector3 cornerPoint = currentBaller.theOtherTeam.cornerPoint;
        Vector3 vel = Vector3.one;
        Vector3 footballPos;
        Vector3 curBallerPos;
        // Only the signs of the corner point matter (an x of exactly 0 takes the negative-x
        // branches). The taker stands at x ±34, z ±50.9, the ball sits 0.6 further out at height
        // 0.11, and the taker faces a point 1.6 out. vel keeps y = 1 from Vector3.one and holds
        // the side signs; for example, positive x and negative z give (1,1,-1).
        if (cornerPoint.x > 0f)
        {
            if (cornerPoint.z < 0f)
            {
                cornerPoint = new Vector3(34f, 0f, -50.9f);
                curBallerPos = new Vector3(34.0f, 0f, -52.5f);
                footballPos = new Vector3(34.0f, 0.11f, -51.5f);
                vel.x = 1f;
                vel.z = -1f;
            }
            else
            {
                cornerPoint = new Vector3(34f, 0f, 50.9f);
                curBallerPos = new Vector3(34.0f, 0f, 52.5f);
                footballPos = new Vector3(34.0f, 0.11f, 51.5f);
                vel.x = 1f;
                vel.z = 1f;
            }
        }
        else if (cornerPoint.z > 0f)
        {
            cornerPoint = new Vector3(-34f, 0f, 50.9f);
            curBallerPos = new Vector3(-34.0f, 0f, 52.5f);
            footballPos = new Vector3(-34.0f, 0.11f, 51.5f);
            vel.x = -1f;
            vel.z = 1f;
        }
        else
        {
            cornerPoint = new Vector3(-34f, 0f, -50.9f);
            curBallerPos = new Vector3(-34.0f, 0f, -52.5f);
            footballPos = new Vector3(-34.0f, 0.11f, -51.5f);
            vel.x = -1f;
            vel.z = -1f;
        }
        // Players and ball are teleported only after the kinetic update reports idle, so this
        // waits a frame at a time and logs an error on every frame it is still running.
        PRIVORACoreGameManager.current.stopKinetic();
        while (PRIVORACoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("PRIVORACoreGameManager.current.isKineticUpdate is true");
            yield return waitForEndOfFrame;
        }
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        football.transform.position = footballPos;
        currentBaller.transform.position = cornerPoint;
        currentBaller.TurnToAtOnce(curBallerPos);
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        PRIVORACoreGameManager.current.switchCameras.current.transform.LookAt(currentBaller.transform);
        // Zeroes the velocity of every other player on both teams so nobody moves while the
        // formation is set; the second loop of the resetTempVelocity pair releases them after the
        // pass.
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            PRIVORABaller baller = currentBaller.team.ballers[i];
            if (baller != currentBaller)
            {
                baller.setTempVelocity(Vector3.zero, 0f, 0f);
            }
        }
        for (int j = 0; j < currentBaller.theOtherTeam.ballers.Length; j++)
        {
            PRIVORABaller opponent = currentBaller.theOtherTeam.ballers[j];
            if (opponent != currentBaller)
            {
                opponent.setTempVelocity(Vector3.zero, 0f, 0f);
            }
        }
        PRIVORACoreGameManager.current.switchCameras.correctCurrentCamera();
        // The returned player is the pass receiver used after the hit wait.
        PRIVORABaller cornerGetBaller = currentBaller.team.displayCornerBallFormation(vel, currentBaller);
        // The opposing goalkeeper goes near the goal line: vel.x = 1 and attackForward.z = 1 put
        // it at (-0.5, 0, 52).
        currentBaller.theOtherTeam.GKBaller.transform.position = new Vector3(-0.5f * vel.x, 0f, 52f * currentBaller.team.attackForward.z);
        // The closing splash shows the change board if the flag was raised earlier.
        yield return StartCoroutine(PRIVORACoreGameManager.current.closeDisplaySplash(() =>
        {
            if (PRIVORACoreGameManager.current.isYellowCardNeedShow)
            {
                PRIVORACoreGameManager.current.ShowChangeTeamBallerBoard();
            }
        }));
        // The goal mouth in the taker's local space picks the clip suffix: positive x plays the
        // "L" clip and anything else the "R" clip. Playing from time 0 and then calling Update(0)
        // applies the first pose at once.
        Vector3 goalLocalPoint = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint);
        string displayClipIdIndex = param.stateName + (goalLocalPoint.x > 0f ? "L" : "R");
        currentBaller.isHeadIKEnabled = false;
        currentBaller.lookTarget = currentBaller.theOtherTeam.GKBaller.transform;
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        currentBaller.animator.Play(displayClipIdIndex, 0, 0f);
        currentBaller.animator.Update(0f);
        PRIVORACoreGameManager.current.openCornerCamera();
        float elapsedTime = 0f;
        football.setColliderEnabled(true);
        football.StopRigibodyMove();
        currentBaller.setBodyColliderEnabled(false);
        elapsedTime = 0f;
        // Waits param.hitTime of game time, counted with CMM deltaTime, and bails out through
        // stopThisAi if the taker's stopAI is set first.
        float maxTime = param.hitTime;
        while (elapsedTime < maxTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            elapsedTime += CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }
        isKickWhenExecute = true;
        PRIVORABaller ballerinarea = cornerGetBaller;
        currentBaller.tryInvokingPassiveSkill("CurrentBallerCornerKickAICondition");
        Vector3 ballerHalfHeight = ballerinarea.bodyHeight + new Vector3(0f, 0.5f * ballerinarea.bodyHeight.y, 0f);
        Vector3 passPosition = ballerinarea.transform.position;
        // The target is the receiver's spot pushed 2 to 3 units toward the goal mouth, with the
        // goal's height flattened to 0. A receiver at (0,0,40) and goal at (0,0,52.5) give a
        // target z between 42 and 43.
        Vector3 goalMouthPosition = currentBaller.theOtherTeam.goalmouthCenterPoint;
        Vector3 flatPassPosition = passPosition;
        goalMouthPosition.y = 0f;
        flatPassPosition.y = 0f;
        Vector3 toGoal = goalMouthPosition - passPosition;
        passPosition += toGoal.normalized * UnityEngine.Random.Range(2f, 3f);
        // The integer Random.Range excludes its upper bound, so this is 1 or 2, choosing one of
        // two kick sounds.
        int kickSound = UnityEngine.Random.Range(1, 3);
        CMM.current.backgroudMusic.Stop();
        if (kickSound == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
        if (ballerinarea.isJiaoQiuZhanShu())
        {
            ballerinarea.showBuffFX("40042", 5f);
        }
        currentBaller.passBall(passPosition, ballerinarea, PRIVORAPassType.Corner);
        PRIVORACoreGameManager.current.isCornerKick = true;
        PRIVORACoreGameManager.current.keepIdle = true;
        PRIVORACoreGameManager.current.isCornerKickForSkill = true;
        // Clears the best defender of the team opposing the current holder and recomputes it
        // against that holder.
        PRIVORABaller lastHoldingBaller = PRIVORACoreGameManager.current.lastHoldingBaller;
        lastHoldingBaller.theOtherTeam.myTeamBestDefender = null;
        lastHoldingBaller.theOtherTeam.findBestDefenderBaller(lastHoldingBaller, false);
        yield return new WaitForSeconds(0.1f);
        // After 0.1 s, lifts the freeze from all other players.
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            PRIVORABaller teammate = currentBaller.team.ballers[i];
            if (teammate != currentBaller)
            {
                teammate.resetTempVelocity(0f, 0f);
            }
        }
        for (int j = 0; j < currentBaller.theOtherTeam.ballers.Length; j++)
        {
            PRIVORABaller opponent = currentBaller.theOtherTeam.ballers[j];
            if (opponent != currentBaller)
            {
                opponent.resetTempVelocity(0f, 0f);
            }
        }
        // The match goes back to Normal here, while the wait below subtracts the 0.1 s already
        // spent, so the taker stays locked for param.waitingTimeWhenEnding after the pass in
        // total.
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
        // 防止“yield return new WaitForSeconds”误差太大”在游戏帧数20左右时，进球后球没到底线时就被踢走了
        yield return new WaitForSeconds(param.waitingTimeWhenEnding - 0.1f);
        // Restores the taker's collider, head IK, look target, animator parameter, velocity and
        // root-motion flag, the same as stopThisAi.
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.lookTarget = football.transform;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
    }

    /// <summary>
    /// The abort path: it runs the base stop first, then resets velocity for all players on both
    /// teams, including the taker, restores the taker's setup and returns the match to Normal.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        base.stopThisAi(currentBaller);
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            currentBaller.team.ballers[i].resetTempVelocity(0f, 0f);
        }
        for (int j = 0; j < currentBaller.theOtherTeam.ballers.Length; j++)
        {
            currentBaller.theOtherTeam.ballers[j].resetTempVelocity(0f, 0f);
        }
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.lookTarget = PRIVORACoreGameManager.current.football.transform;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0f, 0f);
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
    }
}
