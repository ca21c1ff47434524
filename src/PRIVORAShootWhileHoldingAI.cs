/*
 * Drives a shot taken by the ball holder, from a think check through a multi-stage coroutine, with
 * virtual hooks for subclasses. execute moves the baller onto the ball, waiting out any flight
 * first. It then freezes the baller facing the goal, asks for the shot result and picks a left or
 * right side and one of four animation variants. The ball is pinned in front of the foot until the
 * foot reaches it or hitTime passes. After that the shot is fired by result, and the pose is held
 * for waitingTimeWhenEnding. Each execute overwrites the shared param and animation-name fields,
 * so endAnimation and later calls use the variant chosen last. Every exit path of execute, early
 * or normal, ends in stopThisAi, which undoes the state changes made on the baller and the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAShootWhileHoldingAI : PRIVORAHoldingBallAI
{
    protected float cannotHitY;
    protected bool autoTurnAround;
    protected string ballFlyFxid = string.Empty;
    protected bool forceMatch;
    /// <summary>
    /// Default animation names; execute replaces both with the chosen variant on each shot.
    /// </summary>
    protected string leftShootAnimName;
    protected string rightShootAnimName;
    protected System.Text.StringBuilder sb = new System.Text.StringBuilder();
    /// <summary>
    /// One cached instance, reused by the loops that yield it each frame.
    /// </summary>
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
    public PRIVORAShootWhileHoldingAI()
    {
        ratio = 0.3f;
        // One level above whatever the base class constructor set.
        level = level + 1;
        param = PRIVORAAnimatorParam.ShootWhileHolding;
        sqrDitanceOfExecutingAnimation = 1f;
        priority = DFCAIPriority.HighesetHigher;
        colorButton = 2;
        type = DFCAIType.Joystick;
        leftShootAnimName = "ShootWhileL";
        rightShootAnimName = "ShootWhileR";
    }
    /// <summary>
    /// Fires passive-skill triggers at the moment of contact. The in-goal-area and out-of-goal-area
    /// checks are exact opposites, so exactly one of those two fires.
    /// </summary>
    protected override void onBeforeRealExecute(PRIVORABaller currentBaller, PRIVORABaller nextBaller)
    {
        currentBaller.tryInvokingPassiveSkill("PRIVORAShootingAICondition");
        if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingInGoalAreaAICondition");
        }
        if (!currentBaller.theOtherTeam.isInGoalArea(currentBaller.transform.position))
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOutGoalAreaAICondition");
        }
        // A flow trigger fires when the last-kicked-second baller is a teammate and that shot time
        // is under 2 seconds ago.
        if (PRIVORACoreGameManager.current.lastKickedBallerSecond != null && PRIVORACoreGameManager.current.lastKickedBallerSecond.team == currentBaller.team && Time.time - PRIVORACoreGameManager.current.lastKickedBallerSecondShootTime < 2f)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingFlowAICondition");
        }
        // Counts opposing ballers standing inside the opposing team's goal area; five or more
        // fires an extra trigger.
        int inGoalAreaCount = 0;
        int i = 0;
        int ballerCount = currentBaller.theOtherTeam.ballers.Length;
        while (i < ballerCount)
        {
            if (currentBaller.theOtherTeam.isInGoalArea(currentBaller.theOtherTeam.ballers[i].transform.position))
            {
                inGoalAreaCount++;
            }
            i++;
        }
        if (inGoalAreaCount >= 5)
        {
            currentBaller.tryInvokingPassiveSkill("ShootingOtherGreat5AICondition");
        }
    }
    protected virtual void beginAnimation(PRIVORABaller currentBaller)
    {
        // Uses whatever param execute last chose, so start and end values follow the current
        // variant.
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
    }
    protected virtual void endAnimation(PRIVORABaller currentBaller)
    {
        currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
    }
    protected virtual Vector3 getStandPos(Vector3 fallPos, PRIVORABaller currentBaller, PRIVORAFootball football)
    {
        // Scaling by attackForward.z mirrors the offset for a team attacking toward negative z:
        // with z equal to -1 the offset is negated.
        return fallPos + currentBaller.team.attackForward.z * param.offsetPos;
    }
    protected virtual void executeDirect(PRIVORABaller currentBaller, Vector3 target)
    {
    }
    protected virtual PRIVORADirData genDirData(PRIVORABaller currentBaller, PRIVORAFootball football)
    {
        // Chooses the foot from the ball's x relative to attack direction. With attackForward.z 1
        // and ball x -2 the product is negative, so the left foot and dir -1 are used; with
        // attackForward.z -1 the same ball uses the right foot.
        float dir = 1f;
        Transform footTransform = currentBaller.rightFootTransform;
        if (football.transform.position.x * currentBaller.team.attackForward.z < 0f)
        {
            dir = -1f;
            footTransform = currentBaller.leftFootTransform;
        }
        return new PRIVORADirData
        {
            dir = dir,
            trans = footTransform
        };
    }
    protected override bool think(PRIVORABaller currentBaller)
    {
        // Order matters: a dribbling shoot flag approves at once, before any veto below is
        // checked.
        if (currentBaller.isDribblingThinkShootOK)
        {
            return true;
        }
        if (currentBaller.isDribblingThinkPassOKOnlyForLvYinJingLing)
        {
            return false;
        }
        if (currentBaller.isDribblingThinkShootOKButNeedPassForKuangFeng)
        {
            return false;
        }
        if (currentBaller.isShootSkillAiExe(currentBaller))
        {
            return false;
        }
        if (currentBaller.canShoot(this))
        {
            // Left and right midfielders that are run by auto play or belong to team B pass
            // instead of shooting whenever canDribblingPass allows it.
            if ((currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM || currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM) && (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB) && currentBaller.canDribblingPass(currentBaller))
            {
                return false;
            }
            return true;
        }
        return false;
    }
    protected virtual bool breakCondition(PRIVORABaller currentBaller, PRIVORAFootball football, Vector3 standPos)
    {
        float distance = currentBaller.disBetweenTwoPoints(standPos, currentBaller.transform.position);
        // Breaks when the ball is no faster than the baller and the baller is within 1.5 units of
        // the stand position.
        return (football.GetComponent<Rigidbody>().velocity.sqrMagnitude <= currentBaller.GetComponent<Rigidbody>().velocity.sqrMagnitude && distance < 1.5f) || false;
    }
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Only the current possessor may shoot; anyone else stops immediately.
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        // Opposing goalkeeper skill states put buffs in place before the shot sequence starts.
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
        }
        if (currentBaller.theOtherTeam.GKBaller.isLuoYeFeiZhan())
        {
            PRIVORACoreGameManager.current.addDefineBuffDelayToDefineBaller(currentBaller, currentBaller.theOtherTeam.GKBaller, 11927);
        }
        PRIVORACoreGameManager.current.football.isTapShootButton = true;
        currentBaller.skillShootAIForbitStealTime = -1f;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        currentBaller.stopTickMoveTo = false;
        currentBaller.useRootMotionBySkill = false;
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        // While the ball is still in flight, runs toward its pass landing point until the
        // remaining flight time has elapsed. On reaching within 0.2 units, the baller is held in
        // place with a zero temp velocity.
        if (PRIVORACoreGameManager.current.isFlying())
        {
            Vector3 reachBallPos = football.passPosition;
            float waitTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            float moveTime = 0f;
            bool needStop = false;
            while (moveTime < waitTime)
            {
                // Losing the ball, an abnormal match or stopAI aborts through stopThisAi.
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                moveTime += CMM.current.deltaTime;
                if (!currentBaller.IsEnterArea(reachBallPos, 0.2f))
                {
                    currentBaller.ForwardTo(reachBallPos, currentBaller.getMaxVelocity(), reachBallPos);
                }
                else if (!needStop)
                {
                    currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0f);
                }
                yield return new WaitForEndOfFrame();
            }
            currentBaller.resetTempVelocity(0f, 0f);
            reachBallPos = default(Vector3);
        }
        // Closes to within 0.5 units of the ball before any shot animation starts.
        while (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, football.transform.position) > 0.5f)
        {
            if (!currentBaller.isHolder() || PRIVORACoreGameManager.current.notNormalGame() || currentBaller.stopAI)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            currentBaller.ForwardTo(football.transform.position, currentBaller.getMaxVelocity(), football.transform.position);
            yield return waitForEndOfFrame;
        }
        // Kept as the turn target passed to executeDirect after the ball has been repositioned.
        Vector3 ballPosWhenStartShoot = football.transform.position;
        // Disables the body collider, stops movement, hands motion to root motion and faces the
        // goal centre so the shot pose starts from a fixed frame.
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0f);
        currentBaller.useRootMotionBySkill = true;
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        PRIVORASaveType res = currentBaller.getShootResult();
        // In these two training states the listed baller ids get forced results; the second case
        // scores only beyond z 35.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && currentBaller.data.id == 90010)
        {
            res = PRIVORASaveType.GoalIn;
        }
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall && currentBaller.data.id == 90050)
        {
            if (currentBaller.transform.position.z > 35f)
            {
                res = PRIVORASaveType.GoalIn;
            }
            else
            {
                res = PRIVORASaveType.UnSave;
            }
        }
        Vector3 shootPoint = currentBaller.getShootingPoint(res);
        // The shoot point is converted to the baller's local space for the side test below.
        Vector3 localShootPoint = currentBaller.transform.InverseTransformPoint(shootPoint);
        // Side is judged in the baller's local space, which already faces the goal, so the same
        // rule serves both teams.
        bool left = localShootPoint.x < 0f;
        Vector3 ballOffset = Vector3.zero;
        // Random.Range with ints excludes the upper bound, giving 1 to 100, so each of the four
        // variants has a 25 percent chance. For example, 60 picks ShootWhileHolding2.
        int randomValue = Random.Range(1, 101);
        if (randomValue <= 25)
        {
            param = PRIVORAAnimatorParam.PushShoot;
            // The ball offset is mirrored in x for the left side; z is the distance ahead of the
            // baller.
            ballOffset = (left ? new Vector3(-0.1680003f, 0.11f, 1f) : new Vector3(0.1680003f, 0.11f, 1f));
            leftShootAnimName = "ShootPushL";
            rightShootAnimName = "ShootPushR";
        }
        else if (randomValue <= 50)
        {
            param = PRIVORAAnimatorParam.ShootWhileHolding;
            ballOffset = (left ? new Vector3(-0.2289996f, 0.13f, 1.278999f) : new Vector3(0.2289996f, 0.13f, 1.278999f));
            leftShootAnimName = "ShootWhileL";
            rightShootAnimName = "ShootWhileR";
        }
        else if (randomValue <= 75)
        {
            param = PRIVORAAnimatorParam.ShootWhileHolding2;
            ballOffset = (left ? new Vector3(-0.1620005f, 0.13f, 1.494999f) : new Vector3(0.1620005f, 0.13f, 1.494999f));
            leftShootAnimName = "ShootWhile2L";
            rightShootAnimName = "ShootWhile2R";
        }
        else
        {
            param = PRIVORAAnimatorParam.ShootWhileHolding3;
            ballOffset = (left ? new Vector3(-0.3669995f, 0.13f, 1.494999f) : new Vector3(0.3669995f, 0.13f, 1.494999f));
            leftShootAnimName = "ShootWhile3L";
            rightShootAnimName = "ShootWhile3R";
        }
        // The shoot camera opens only when the ball is more than 12 units from the goal centre: 18
        // opens it, 10 does not.
        float oldDis = 12f;
        float newDis = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        bool SaveOrPass = false;
        // These results forbid stealing through skillShootAIForbitStealTime 1 and enable the
        // camera and winger-killer branches.
        if (res == PRIVORASaveType.HasPushed || res == PRIVORASaveType.HasSaved || res == PRIVORASaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1f;
            SaveOrPass = true;
        }
        Vector3 dirTurn = ballPosWhenStartShoot;
        PRIVORADirData dirData = genDirData(currentBaller, football);
        // OPLeg comes from genDirData's ball-side rule, while the animation name follows the
        // shoot-point side, so the two can differ.
        currentBaller.animator.SetFloat("OPLeg", dirData.dir);
        beginAnimation(currentBaller);
        string aniName = left ? leftShootAnimName : rightShootAnimName;
        currentBaller.animator.Play(aniName, 0, 0f);
        // Forces the animator to evaluate the newly played state now rather than on the next
        // frame.
        currentBaller.animator.Update(0f);
        // Stops the ball's physics and pins it at the variant offset in the baller's local space,
        // ready for the foot to meet it.
        PRIVORACoreGameManager.current.stopKinetic();
        football.resetRigidbodyVelocity();
        football.setRigiboadyfalse();
        football.transform.position = currentBaller.transform.TransformPoint(ballOffset);
        yield return new WaitForSeconds(0.1f);
        bool cameraOpened = false;
        if (SaveOrPass && newDis > oldDis && currentBaller.team == PRIVORACoreGameManager.current.teamA)
        {
            // An exact type-name match, so subclasses never set isNormalShoot.
            if (GetType().FullName.Equals("PRIVORAShootWhileHoldingAI"))
            {
                PRIVORACoreGameManager.current.isNormalShoot = true;
            }
            PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
            PRIVORACoreGameManager.current.playAnimKeyTime = true;
            // The key time is set 0.3 s past the variant's hit time.
            PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime + 0.3f;
            PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
            cameraOpened = true;
        }
        // Closes this guide for team A only when no camera was opened and the guide is not yet
        // passed.
        if (!cameraOpened && currentBaller.team == PRIVORACoreGameManager.current.teamA && DFCGM.current.PRIVORAPlayerClub.isHuangMaVSBaSaGame && !DFCGM.current.PRIVORAPlayerClub.passGuide(20301))
        {
            DFCGM.current.PRIVORAPlayerClub.closeGuide(20301);
        }
        onAnimationExecuting(currentBaller);
        executeDirect(currentBaller, dirTurn);
        float elapsedTime = 0f;
        Transform footTransform = left ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // Waits until the ball inlet transform on the chosen side is within 0.3 units of the ball,
        // or hitTime has elapsed. Foul states or the pre-start training state abort.
        while (currentBaller.disBetweenTwoPoints(footTransform.position, football.transform.position) > 0.3f)
        {
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            if (elapsedTime >= param.hitTime)
            {
                break;
            }
            elapsedTime += CMM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Triggers run only after contact is reached; no next baller is passed.
        onBeforeRealExecute(currentBaller, null);
        PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
        // An inactive ball means the shot can no longer happen, so the AI stops.
        if (!football.gameObject.activeSelf)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        PRIVORACoreGameManager.current.loadGrassFX();
        if (currentBaller.isMoDiBuff())
        {
            PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
        }
        if (currentBaller.isSkillWingerKiller() && SaveOrPass)
        {
            PRIVORACoreGameManager.current.addBuffDelay(currentBaller, currentBaller.theOtherTeam.GKBaller);
        }
        PRIVORACoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
        PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
        // The ball collider is turned back on before shooting so the flying ball can hit things.
        football.setColliderEnabled(true);
        currentBaller.isUseOtherSHootAudio = false;
        shootBallMoveing(currentBaller);
        currentBaller.shootBallByResult(res, shootPoint);
        // Holds the finishing pose for the variant's ending time, checking abort states each
        // frame.
        float waitingTimeWhenEnding = param.waitingTimeWhenEnding;
        while (waitingTimeWhenEnding > 0f)
        {
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            waitingTimeWhenEnding -= CMM.current.deltaTime;
            yield return waitForEndOfFrame;
        }
        stopThisAi(currentBaller);
    }
    protected virtual void shootBallMoveing(PRIVORABaller currentBaller)
    {
    }
    protected virtual Vector3 getFootballPos(PRIVORABaller currentBaller)
    {
        // The ball is placed 0.3 units ahead, 0.11 up and 0.2 to the side. dir above zero puts it
        // on the baller's left, otherwise on the right.
        Vector3 side = (genDirData(currentBaller, PRIVORACoreGameManager.current.football).dir > 0f) ? Vector3.left : Vector3.right;
        return currentBaller.transform.TransformPoint(Vector3.forward * 0.3f + Vector3.up * 0.11f + side * 0.2f);
    }
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        endAnimation(currentBaller);
        // Undoes execute's changes: temp velocity, steal-forbid time, root motion and body
        // collider. The shoot camera closes only if it is flagged as shown.
        currentBaller.resetTempVelocity(0f, 0f);
        currentBaller.skillShootAIForbitStealTime = -1f;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        if (PRIVORACoreGameManager.current.needShowShootCamera)
        {
            PRIVORACoreGameManager.current.closeShootCamera();
        }
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }
}
