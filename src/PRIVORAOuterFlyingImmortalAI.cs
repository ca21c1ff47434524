/*
 * Runs a shooting skill for the ball holder and exits at once if the baller does not possess the
 * ball. If the ball is still in flight, the baller first runs toward the pass landing point until
 * the remaining flight time has elapsed. The baller is then frozen facing the goal, and a save
 * result and shooting point are chosen. The left or right animation follows the side the point is
 * on, and the ball is snapped to the foot and kicked. Every exit path ends in stopThisAi, which
 * undoes the velocity, root motion, camera and rigidbody changes made along the way.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAOuterFlyingImmortalAI : PRIVORAShootWhileHoldingAI
{
    public PRIVORAOuterFlyingImmortalAI() : base()
    {
        level = 200;
        ratio = 0.1118f;
        param = PRIVORAAnimatorParam.OuterFlying;
        type = DFCAIType.Initiative;
        // Both state names are the OuterFlying param's state name plus an L or R suffix; execute
        // picks one by foot side.
        leftShootAnimName = param.stateName + "L";
        rightShootAnimName = param.stateName + "R";
    }

    /// <summary>
    /// Left empty; the shot animation is played inside execute once the foot side is known.
    /// </summary>
    protected override void beginAnimation(PRIVORABaller currentBaller)
    {
    }

    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Only the baller that currently possesses the ball may shoot; otherwise cleanup runs and
        // the coroutine ends.
        if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
        {
            stopThisAi(currentBaller);
            yield break;
        }
        if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
        {
            PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller,currentBaller);
        }
        PRIVORACoreGameManager.current.football.isTapShootButton = true;
        // -1 here; it is raised to 1 below only for certain save results, and stopThisAi sets it
        // back to -1.
        currentBaller.skillShootAIForbitStealTime = -1;
        if (currentBaller.isDribblingThinkShootOK)
        {
            currentBaller.isDribblingThinkShootOK = false;
        }
        // 跑位结束了也就不跑了
        if (currentBaller.stopTickMoveTo)
            currentBaller.stopTickMoveTo = false;

        // 分出接球和射门时间 【飞行中接球】
        PRIVORAFootball football_ = PRIVORACoreGameManager.current.football;
        if (PRIVORACoreGameManager.current.isFlying())
        {// 射门之前有一段准备时间去截球
            Vector3 passPosition = football_.passPosition;
            // Chase time is the flight time still left, e.g. flyTime 1.2 with 0.5 already elapsed
            // gives 0.7 seconds of running.
            float leftAnimationTime = football_.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
            float timeProcessed = 0f;
            bool grabNoMove = false;

            while (timeProcessed < leftAnimationTime)
            {
                // Each frame the chase aborts with cleanup if the baller is no longer holder, the
                // match is not normal, or stopAI is set.
                if (!currentBaller.isHolder() || !isMatchNormal() || currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                timeProcessed += CMM.current.deltaTime;

                // Runs at max velocity until within 0.2 of the landing point, then holds still
                // there until the flight time runs out.
                if (!currentBaller.IsEnterArea(passPosition, 0.2f))// 截球过程中向球落点跑去
                    currentBaller.ForwardTo(passPosition, currentBaller.getMaxVelocity(), passPosition);
                else
                {
                    if (!grabNoMove)
                        currentBaller.setTempVelocity(Vector3.zero, 2.5f, 0.0f);
                }
                yield return mms;
            }

            currentBaller.resetTempVelocity();
            passPosition = Vector3.zero;
        }
        // 设置射门速度为0 最后进入一个稳定的僵持状态
        currentBaller.setTempVelocity(Vector3.zero, 0f, 0.0f);
        // 抛媚眼
        currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
        // All motion and rotation are frozen for the shot; stopThisAi restores rotation-only
        // constraints.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        // 射门动作
        PRIVORASaveType saveType = currentBaller.getShootResult();
        Vector3 shootPoint = currentBaller.getShootingPoint(saveType);
        // 计算脚 右脚=false, 左脚=true
        bool isLeftOrRight = currentBaller.transform.InverseTransformPoint(shootPoint).x < 0;
        // Distance threshold: the shot camera below opens only when the ball is more than 12 units
        // from the goal centre.
        float dt = 12f;
        float dist = currentBaller.disBetweenTwoPoints(football_.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
        bool addBuff = false;
        // Only these three results get steal protection 1 and qualify for the shot camera; any
        // other result keeps -1.
        if (saveType == PRIVORASaveType.HasPushed || saveType == PRIVORASaveType.HasSaved || saveType == PRIVORASaveType.GoalIn)
        {
            currentBaller.skillShootAIForbitStealTime = 1;
            addBuff = true;
        }


        // 复制动作
        currentBaller.useRootMotionBySkill = true;
        currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
        string animationName = isLeftOrRight ? leftShootAnimName : rightShootAnimName;
        currentBaller.animator.Play(animationName, 0, 0.0f);
        // Update(0) applies the new state at once, so the pose is in place this same frame before
        // the ball is positioned.
        currentBaller.animator.Update(0.0f);
        
        // The ball's kinetic motion and rigidbody velocity are stopped before its transform is set
        // directly.
        PRIVORACoreGameManager.current.stopKinetic();

        // 停止足球自身动画(动画开始后才启动，不会干扰)
        football_.resetRigidbodyVelocity();
        football_.setRigiboadyfalse();
        // 这个设置决定了球第一次到脚下的位置
        Vector3 footPos = isLeftOrRight ? new Vector3(-0.4250002f, 0.11f, 0.6430014f) : new Vector3(0.4250002f, 0.110f, 1.598f);
        // footPos is in the baller's local space and is converted to world space here.
        football_.transform.position = currentBaller.transform.TransformPoint(footPos);


        // All three conditions must hold: a qualifying result, ball farther than 12 from goal, and
        // a teamA shooter.
        if (addBuff && dist>dt && currentBaller.team == PRIVORACoreGameManager.current.teamA)// 犹豫射门输出镜头给
        {
            PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);

            PRIVORACoreGameManager.current.AnimKeyTime = param.hitTime;
            PRIVORACoreGameManager.current.openShootCamera(0.15f,3);
        }


        onAnimationExecuting(currentBaller);
        
        float actionTime = 0f;
        Transform ballInStel_ = isLeftOrRight ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
        // Waits until the chosen foot transform is within 0.3 of the ball, or until hitTime of
        // accumulated time has passed, whichever comes first.
        while (currentBaller.disBetweenTwoPoints(ballInStel_.position, football_.transform.position) > 0.3f)
        {

            // stopAI, either foul state, or the pre-start training state abort the shot with
            // cleanup.
            if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || 
                PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling ||
                PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
            {
                stopThisAi(currentBaller);
                yield break;
            }
            else if (actionTime >= param.hitTime)
            {
                break;
            }
            actionTime += CMM.current.deltaTime;
            yield return mms;
        }
        // Passed null as the second argument, since a shot has no receiving baller.
        onBeforeRealExecute(currentBaller, null);

        // 射出这一脚
        {
            PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
            // lastShootBaller is recorded even when the ball object is inactive; the launch itself
            // happens only if it is active.
            if (football_.gameObject.activeSelf)
            {
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                
                football_.setColliderEnabled(true);
                shootBallMoveing(currentBaller);
                // Launches the ball toward the shooting point chosen before the animation, using
                // the same save result.
                currentBaller.shootBallByResult(saveType, shootPoint);
            }
        }


        {
            // After the kick, waits waitingTimeWhenEnding; only stopAI can end this wait early.
            float leftAnimationTime_ = param.waitingTimeWhenEnding;

            while (leftAnimationTime_ > 0)
            {
                if (currentBaller.stopAI)
                {
                    stopThisAi(currentBaller);
                    yield break;
                }
                leftAnimationTime_ -= CMM.current.deltaTime;
                yield return mms;
            }
        }

        stopThisAi(currentBaller);
        yield break;
    }

    protected override void shootBallMoveing(PRIVORABaller currentBaller)
    {
        // Loads the grass effect and schedules ball-flight effects by id; the "1159" one is added
        // only when isMoDiBuff is true.
        PRIVORACoreGameManager.current.loadGrassFX();
        if (currentBaller.isMoDiBuff())
        {
            PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0.0f, 0.5f);
        }
        PRIVORACoreGameManager.current.ballFlyDelayTime("221_01", 0.2f, 0.5F);
    }

    protected override Vector3 getFootballPos(PRIVORABaller currentBaller)
    {
        // Builds a point 0.3 ahead, 0.11 up and 0.4 to one side in local space; positive dir picks
        // the left side, so dir 1 gives local (-0.4, 0.11, 0.3).
        float dir = genDirData(currentBaller, PRIVORACoreGameManager.current.football).dir;
        Vector3 footPlace = dir > 0 ? Vector3.left : Vector3.right;
        return currentBaller.transform.TransformPoint(
                        Vector3.forward * 0.3f +
                        Vector3.up * (0.11f) +
                        footPlace * (0.4f)
                     );

    }
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Shared cleanup for every exit: restores velocity, root motion, body collider and
        // rotation-only constraints. It also sets steal protection back to -1, closes the shot
        // camera if it is shown, and clears shootStarting.
        endAnimation(currentBaller);
        currentBaller.resetTempVelocity();
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.skillShootAIForbitStealTime = -1;
        if (PRIVORACoreGameManager.current.needShowShootCamera)
        {
            PRIVORACoreGameManager.current.closeShootCamera();
        }
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
        PRIVORACoreGameManager.current.football.shootStarting = false;
    }
}
