/*
 * Runs a corner kick for the team that did not last touch the ball, using that team's left or
 * right corner taker. The execute coroutine first opens a splash and may end early if a player
 * change happens there. Otherwise it snaps the ball and taker to one of four fixed corners and
 * freezes the other players. It then lays out the formation, plays the kick animation and passes
 * to the first player the formation returns. The shared match state goes from CornerKick to
 * CornerKickNext and then Normal, and stopThisAi restores players and state if the taker is
 * stopped before the kick.
 */
using UnityEngine;
using System.Collections;

public class CornerKickAI : GoalKickAI
{
    /// <summary>
    /// The base constructor runs first, so level ends one above whatever GoalKickAI set, while
    /// priority, ratio and param are replaced.
    /// </summary>
    public CornerKickAI()
    {
        priority = AIPriority.Higher;
        level++;
        ratio = 0.34f;
        param = AnimatorParam.CornerKick;
    }
    protected override bool ready(Baller currentBaller)
    {
        // Once execute moves the match state to CornerKickNext this is false, so the same corner
        // is not started a second time.
        return CoreGameManager.current.matchState == MatchState.CornerKick && (aiEnabled && executeState == AIExecuteState.NotSet && !isTargetBusy(currentBaller));
    }
    protected override bool think(Baller currentBaller)
    {
        // The sign of x*z on the corner point picks the taker: for x=34, z=-50 the product is
        // negative, so leftCornerBaller takes it; for x=34, z=50 or x=-34, z=-50 it is positive,
        // so rightCornerBaller does.
        Vector3 cornerPoint = currentBaller.theOtherTeam.cornerPoint;
        return (CoreGameManager.current.lastHoldingBaller.team == currentBaller.theOtherTeam
            && ((currentBaller == currentBaller.team.leftCornerBaller && cornerPoint.x * cornerPoint.z < 0)
            || (currentBaller == currentBaller.team.rightCornerBaller && cornerPoint.x * cornerPoint.z >= 0)));

    }

    protected override IEnumerator execute(Baller currentBaller)
    {
        bool isNeedChhangeBaller = false;
        // Runs at most once per pending change because it clears isChangeBaller; setting
        // isNeedChhangeBaller lets the coroutine stop right after the splash.
        System.Action showChhangeTeamBallerOnce = ()=>{
              if(GM.current.playerClub.isChangeBaller)
              {
                 GM.current.playerClub.isChangeBaller = false;
                 CoreGameManager.current.changeTeamBaller();
                 CoreGameManager.current.isYellowCardNeedShow = true;
                 isNeedChhangeBaller = true;
              }
        };

        yield return StartCoroutine(CoreGameManager.current.openDisplaySplash(showChhangeTeamBallerOnce));
        // When the splash callback made a player change, execute ends here, before the commentary,
        // state change or any positioning.
        if(isNeedChhangeBaller)
         yield break;

        CMM.current.playCommentary("_36corner", 1);

        CoreGameManager.current.matchState = MatchState.CornerKickNext;
        // The taker becomes lastHoldingBaller here, and the field is read again after the pass
        // below.
        CoreGameManager.current.lastHoldingBaller = currentBaller;

        Football football = CoreGameManager.current.football;
        football.setCollosionEnabled(true);
        Vector3 cornerPosition = currentBaller.theOtherTeam.cornerPoint;
        Vector3 lookPoint;
        Vector3 ballPosition;

        // dir keeps y at 1 and takes the signs of the chosen corner, with x +1 on the positive-x
        // side and z +1 at the positive-z end; the formation and the goalkeeper placement use it.
        Vector3 dir = Vector3.one;
        // A corner x of exactly 0 counts as negative, while z of exactly 0 goes to +z when x>0 but
        // to -z otherwise. The taker stands at |z|=50.9 and the ball at 51.5, 0.11 high, and
        // looking at 52.5 turns the taker toward the goal line.
        if (cornerPosition.x > 0)
        {
            if (cornerPosition.z < 0)
            {
                cornerPosition = new Vector3(34, 0f, -50.9f);
                lookPoint = new Vector3(34, 0f, -52.5f);
                ballPosition = new Vector3(34, 0.11f, -51.5f);
                dir.x = 1;
                dir.z = -1;
            }
            else
            {
                cornerPosition = new Vector3(34, 0f, 50.9f);
                lookPoint = new Vector3(34, 0f, 52.5f);
                ballPosition = new Vector3(34, 0.11f, 51.5f);
                dir.x = 1;
                dir.z = 1;
            }
        }
        else
        {
            if (cornerPosition.z > 0)
            {
                cornerPosition = new Vector3(-34, 0f, 50.9f);
                lookPoint = new Vector3(-34, 0f, 52.5f);
                ballPosition = new Vector3(-34, 0.11f, 51.5f);
                dir.x = -1;
                dir.z = 1;
            }
            else
            {
                cornerPosition = new Vector3(-34, 0f, -50.9f);
                lookPoint = new Vector3(-34, 0f, -52.5f);
                ballPosition = new Vector3(-34, 0.11f, -51.5f);
                dir.x = -1;
                dir.z = -1;
            }
        }

        CoreGameManager.current.stopKinetic();
        // Positions below are written directly, so the coroutine waits frame by frame until
        // isKineticUpdate reports false after stopKinetic, logging an error each frame it does
        // not.
        while (CoreGameManager.current.isKineticUpdate())
        {
            Debug.LogError("CoreGameManager.current.isKineticUpdate is true");
            yield return new WaitForEndOfFrame();
        }

        currentBaller.setTempVelocity(Vector3.zero);
        football.transform.position = ballPosition;
        currentBaller.transform.position = cornerPosition;
        currentBaller.TurnToAtOnce(lookPoint);
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();

        CoreGameManager.current.switchCameras.current.transform.LookAt(currentBaller.transform);//For Camera Not Looking at Baller problem

        // Every player but the taker gets a zero temporary velocity and stays that way until
        // resetTempVelocity releases them after the kick.
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            Baller baller = currentBaller.team.ballers[i];
            if (baller == currentBaller)
                continue;
            baller.setTempVelocity(Vector3.zero);
        }
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller baller = currentBaller.theOtherTeam.ballers[i];
            if (baller == currentBaller)
                continue;
            baller.setTempVelocity(Vector3.zero);
        }

        CoreGameManager.current.switchCameras.correctCurrentCamera();
        // The returned array's first element is later cast to Baller and used as the pass
        // receiver.
        object[] cornerBaller = currentBaller.team.displayCornerBallFormation(dir, currentBaller);
        // The keeper goes 0.5 to the far side of centre from the corner, at z=52 in the attack
        // direction; with dir.x=1 and attackForward.z=1 that is (-0.5, 0, 52).
        currentBaller.theOtherTeam.GKBaller.transform.position = new Vector3(-0.5f * dir.x, 0, 52f * currentBaller.team.attackForward.z);

        yield return StartCoroutine(CoreGameManager.current.closeDisplaySplash(()=>{

           if(CoreGameManager.current.isYellowCardNeedShow)
           {
              CoreGameManager.current.ShowChangeTeamBallerBoard();
           }
        }));
        // The goal centre in the taker's local space picks the state: at positive local x, to the
        // taker's right, the name gets suffix L, otherwise R.
        Vector3 goalLocalPoint = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint);
        string colliderName = param.stateName + (goalLocalPoint.x > 0 ? "L" : "R");
        currentBaller.isHeadIKEnabled = false;
        currentBaller.lookTarget = currentBaller.theOtherTeam.GKBaller.transform;

        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        currentBaller.animator.Play(colliderName, 0, 0f);
        // Update(0) applies the newly played state and parameter at once instead of waiting for
        // the next animator tick.
        currentBaller.animator.Update(0);

        CoreGameManager.current.openCornerCamera();

        float elapsedTime = 0;
        football.setColliderEnabled(true);
        football.StopRigibodyMove();
        // The taker's body collider stays off until the end of execute or stopThisAi turns it back
        // on.
        currentBaller.setBodyColliderEnabled(false);

        elapsedTime = 0;
        float waitTime = param.hitTime;
        // Waits param.hitTime of game time accumulated from GM.current.deltaTime; a stop request
        // during the run-up abandons the kick and hands cleanup to stopThisAi.
        while (elapsedTime < waitTime)
        {
            if (currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            elapsedTime += GM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        isKickWhenExecute = true;

        Baller fm = (Baller)cornerBaller[0];
        currentBaller.tryInvokingPassiveSkill("CurrentBallerCornerKickAICondition");
        Vector3 p_pos = fm.transform.position;
        Vector3 goalPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
        goalPos.y = 0;
        // The pass aims 2 to 3 units past the receiver toward the goal centre at ground level:
        // receiver (10,0,40), goal (0,0,52.5) gives unit direction about (-0.62,0,0.78), so at 2.5
        // the target is about (8.4,0,42).
        Vector3 direction = goalPos - p_pos;
        p_pos = direction.normalized * Random.Range(2f, 3f) + p_pos;

        // The integer overload excludes the upper bound, so random is 1 or 2 and each kick sound
        // is equally likely.
        int random = Random.Range(1,3);
        CMM.current.backgroudMusic.Stop();
        CMM.current.soundEffect.volume = 1;
        if(random == 1)
        {
          CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
          CMM.current.playSoundEffect("Audio/_21KickBall2");
        }

        currentBaller.passBall(p_pos, fm, PassType.Corner);
        CoreGameManager.current.isCornerKick = true;
        CoreGameManager.current.keepIdle = true;

        // lastHoldingBaller is read after passBall, and that player's opposing team has its best
        // defender cleared and recomputed against them.
        Baller theOtherHoldingBaller = CoreGameManager.current.lastHoldingBaller;
        theOtherHoldingBaller.theOtherTeam.myTeamBestDefender = null;
        theOtherHoldingBaller.theOtherTeam.findBestDefenderBaller(theOtherHoldingBaller, false);

        yield return new WaitForSeconds(0.1f);//to wait to switch baller kicking ball.

        // After the short wait every player but the taker is released, and the match returns to
        // Normal before the rest of the ending wait.
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            Baller baller = currentBaller.team.ballers[i];
            if (baller != currentBaller)
                baller.resetTempVelocity(0f, 0f);
        }
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller baller = currentBaller.theOtherTeam.ballers[i];
            if (baller != currentBaller)
                baller.resetTempVelocity(0f, 0f);
        }
        CoreGameManager.current.matchState = MatchState.Normal;
        // Subtracting the 0.1 already waited keeps the total time after the kick at
        // param.waitingTimeWhenEnding.
        yield return new WaitForSeconds(param.waitingTimeWhenEnding-0.1f);

        // Undoes the run-up settings: collider back on, head IK looking at the ball, end animator
        // value and normal root motion.
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.lookTarget = football.transform;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.useRootMotionBySkill = false;
    }

    protected override void stopThisAi(Baller currentBaller)
    {
        // Unlike the normal ending, this releases every player on both teams, the taker included,
        // and returns the match to Normal.
        base.stopThisAi(currentBaller);
        for (int i = 0; i < currentBaller.team.ballers.Length; i++)
        {
            Baller baller = currentBaller.team.ballers[i];
            baller.resetTempVelocity(0f,0f);
        }
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            Baller baller = currentBaller.theOtherTeam.ballers[i];
            baller.resetTempVelocity(0f, 0f);
        }
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isHeadIKEnabled = true;
        currentBaller.lookTarget = CoreGameManager.current.football.transform;
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
        currentBaller.useRootMotionBySkill = false;
        currentBaller.resetTempVelocity(0f, 0f);
        CoreGameManager.current.matchState = MatchState.Normal;
    }
}
