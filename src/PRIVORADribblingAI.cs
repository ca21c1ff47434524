/*
 * Runs one dribble by a ball-holding player as a coroutine. execute first picks a target point,
 * either getTarget or a point just past the centre of the attacking goal line when a cut-in
 * carries over, and puts the ball 0.31 in front of the player. When the target is 45° or more off
 * the player's facing, it plays a turning receive animation. After that, each frame it moves the
 * player toward the target, charges energy, and checks the exits (block tackle, pass, shoot,
 * tiki-taka, central pass); every exit path ends in stopThisAi, which clears the dribble timers.
 * targetPos, dribblingTime_ and the cut-in flags live on this instance across executions and are
 * cleared only when a different player takes possession.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORADribblingAI : PRIVORAHoldingBallAI
{
    /// <summary>
    /// 获取目标位置的新生成点
    /// </summary>
    /// <param name="xOffsetAngle"></param>xOffsetAngle  yOffsetAngle为旋转角度 distance为到新生成点的距离  使用这个方法生成X z 所在轴向的随机点
    /// <param name="yOffsetAngle"></param>
    /// <param name="distance"></param>
    /// <returns></returns>
    protected    virtual   Vector3 generateNewPoint( float xOffsetAngle ,float yOffsetAngle ,float distance) {
        // Adds the offsets to the player's current pitch and yaw and keeps the roll, so
        // yOffsetAngle 30 with xOffsetAngle 0 aims 30° clockwise of the facing when seen from
        // above.
        Quaternion quaternion = Quaternion.Euler(
            transform.rotation.eulerAngles.x + 
            xOffsetAngle,
            transform.rotation.eulerAngles.y + 
            yOffsetAngle,
            transform.rotation.eulerAngles.z
            );
        // The new point lies distance units from the player along the forward axis of that
        // rotation.
        Vector3 newP = transform.position + 
            quaternion * 
            Vector3.forward * 
            distance;
        // Taking the absolute y mirrors a point that dipped below ground to the same height above
        // it, so y -2 becomes 2.
        newP = new Vector3(
            newP.x, 
            Mathf.Abs(newP.y),
            newP.z);
        return newP;
    }

    /// <summary>
    /// 执行球员行为AI-被动行为
    /// </summary>
    /// <param name="className"></param>
    protected    void exeActionAI(PRIVORABaller baller, string className) {
        // Unity's bool conversion of an Object is false for null and for destroyed objects, so
        // both cases return here.
        if (!baller)
        {
            return;
        }
        // The AI named by className is only flagged ReadyForExecuting. One that is already
        // Executing is left alone, so a running behaviour is not restarted.
        if (baller.isShowBlockTackleUnionReceiveAI(baller)) {
            DFCAI<PRIVORABaller> ai = baller.getPriorityAI(className);
            if (ai != null && ai.executeState != DFCAIExecuteState.Executing) {
                ai.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }
    /// <summary>
    /// 执行球员AI-主动
    /// </summary>
    /// <param name="baller"></param>
    /// <param name="className"></param>
    protected    void exeSelfActionAI(PRIVORABaller baller, string className)
    {
        if (!baller)
        {
            return;
        }
        // Same flagging as exeActionAI, but gated by isSkillShootWithBaller instead of
        // isShowBlockTackleUnionReceiveAI.
        if (baller.isSkillShootWithBaller(baller))
        {
            DFCAI<PRIVORABaller> ai = baller.getPriorityAI(className);
            if (ai != null && ai.executeState != DFCAIExecuteState.Executing)
            {
                ai.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }

    protected const float sqr_slow_distance = 100; //减速距离

    /// <summary>
    /// Used as a plain distance: canBlockTackle refuses within 20 of the goal-line point, and
    /// getTarget steps wide players 20 forward.
    /// </summary>
    protected const float sqr_stop_distance = 20;

    // current velocity
    protected float currentVelocity;

    /// <summary>
    /// Sets fields of the base class. level is raised by one above whatever the base constructor
    /// left.
    /// </summary>
    public PRIVORADribblingAI()
    {
        ratio = 0.132f;
        priority = DFCAIPriority.Low;
        level++;
        param = PRIVORAAnimatorParam.Dribbling;
        colorButton = 4;
    }

    /// <summary>
    /// Must run after targetPos is chosen, because the ball is placed toward targetPos and
    /// triggerPosition is then copied from the ball's new position. execute calls it right after
    /// picking the target.
    /// </summary>
    public virtual void resetTriggerPosition(PRIVORABaller currentBaller) {
        var footBall = PRIVORACoreGameManager
            .current
            .football;
        ResetFootballPos(currentBaller,targetPos,footBall);

        currentBaller.triggerPosition = footBall
            .transform
            .position;
        // Keeps only the ground position, so the ball's random height from ResetFootballPos does
        // not enter triggerPosition.
        currentBaller.triggerPosition.y = 0;
        currentBaller.daiqiuT = 0;

        countTotal = 0;
    }

    /// <summary>
    /// Overwritten in execute, first by playDaiQiu's out value and then by 1, so each execution
    /// dribbles for at most 1 second of CMM.current.deltaTime.
    /// </summary>
    protected float dribblingTimeLimit = 100;
    
    /// <summary>
    /// Summed from CMM.current.deltaTime each dribble frame, copied to currentBaller.dribllingTime,
    /// and zeroed at the start of execute and in stopThisAi.
    /// </summary>
    protected float dribblingTime_;

    /// <summary>
    /// Set to 45 or -45 at the start of every execution, from one Randaom1_101 roll compared
    /// against 50.
    /// </summary>
    protected float trunAngle;

    /// <summary>
    /// Zeroed both in resetTriggerPosition and in stopThisAi.
    /// </summary>
    protected int countTotal;

    protected float limitZ=35;

    // 目标点
    protected Vector3 targetPos = Vector3.zero;

    /// <summary>
    /// Empty hook that execute calls before it clears the dribble timer, so overrides can clear
    /// their own state per execution.
    /// </summary>
    protected virtual void reset(PRIVORABaller currentBaller)
    {
    }

    /// <summary>
    /// 是否进入AI状态
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override bool ready(PRIVORABaller currentBaller)
    {
        // These three training states skip the Normal check. Every other non-Normal state refuses
        // entry below.
        if (
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter ||
            PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall
        )
        {
            return baseReady(currentBaller);
        }

        if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
        {
            return false;
        }
        return baseReady(currentBaller);
    }



    /// <summary>
    /// 行为AI是否能继续执行
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override bool think(PRIVORABaller currentBaller)
    {
        // Goalkeepers never keep dribbling, whatever the match state.
        if (currentBaller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK)
        {
            return false;
        }
        
        // Continuation needs a normal match and this player still being the possessing baller.
        // Losing the ball ends the AI.
        return isMatchNormal() &&
               PRIVORACoreGameManager.current.possessingBaller == currentBaller;
    }

    /// <summary>
    /// Every exit path of execute ends here. Velocity is zeroed and stopTickMoveTo released only
    /// when the match has left Normal. The ball's dribble animator stop and the exit time stamp
    /// always happen.
    /// </summary>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal)
        {
            currentBaller.setTempVelocity(Vector3.zero, 0, 0);
            if (currentBaller.stopTickMoveTo)
            {
                currentBaller.stopTickMoveTo = false;
            }
        }

        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        dribblingTime_ = 0;
        currentBaller.dribllingTime = dribblingTime_;
        countTotal = 0;
        currentBaller.lastExitDribblingAITime = Time.time;
    }

    /// <summary>
    /// 是否拦截球
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected bool canBlockTackle(PRIVORABaller currentBaller) { 
        // lastAttackBaller holds currentBaller.lastDefenseBaller, the opponent compared against
        // below. Each early return rules out a tackle before the distance and angle test runs.
        PRIVORABaller lastAttackBaller =currentBaller.lastDefenseBaller;
        float coneHalfAngle = 60;//射门扇形范围
        float blockAndTakleMaxDistance = 3;
        float blockAndTakleMinDistance = 1.5f;
        float withoutTackleMinDistance = 0.5f;
        float limitzLine = 5;
        float sqrStopDistance = sqr_stop_distance;

        //Z或者X轴超出禁区线或者底线不可拦截
        if (
            DFCGM.current.field.Width * 0.5f - Mathf.Abs(currentBaller.transform.position.x) < limitzLine
        ) {
            return false;
        }

        //Z或者X轴超出禁区线或者底线不可拦截
        if (
            DFCGM.current.field.Length * 0.5f - Mathf.Abs(currentBaller.transform.position.z) < limitzLine
        ) {
            return false;
        }

        //如果没有防守球员 不能铲球
        if (lastAttackBaller == null) {
            return false;
        }

        //门前区域不可拦截
        float doorDirection = currentBaller.theOtherTeam.goalmouthCenterPoint.z /
                              Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        // doorDirection is the sign of the attacking goal's z, so the point is (0,0,±Length/2). No
        // tackle while disBetweenTwoPoints to it is below 20.
        if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0,0,doorDirection*DFCGM.current.field.Length*0.5f)) < sqrStopDistance)
        {
            return false;
        }

        //拿球球员在防守球员身后不能铲球
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >
            lastAttackBaller.transform.position.z * currentBaller.team.attackForward.z) {
            // Measured along the attack direction: if the carrier is already further forward than
            // the defender, there is no tackle.
            return false;
        }

        // After more than one block tackle, the same defender as last time cannot trigger another
        // one.
        if (currentBaller.blockTackleNum > 1 && lastAttackBaller == currentBaller.lastLastDefenseBaller)
        {
            return false;
        }

        if (lastAttackBaller != null)
        {
            float disBaller = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastAttackBaller.transform.position);
            Vector3 disV1 = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
            Vector3 disV2 = lastAttackBaller.transform.position - currentBaller.transform.position;
            float angle1 = Vector3.Angle(disV1.normalized, disV2.normalized);
            Boolean bb = false;
            // The first attempt (blockTackleNum 0) accepts any distance up to 3 at any angle.
            // Later attempts need 0.5 to 3 and the defender within 60° of the direction to the
            // goal centre. For example, with distance 2 and angle 40 the result is true; with
            // distance 0.3 it is false.
            if (currentBaller.blockTackleNum == 0)
            {
                if (disBaller <= blockAndTakleMaxDistance)
                {
                    bb = true;
                }
            }
            else
            {
                if (disBaller >= blockAndTakleMinDistance &&
                    disBaller <= blockAndTakleMaxDistance && Mathf.Abs(angle1) <= coneHalfAngle)
                {
                    bb = true;
                }

                if (disBaller >= withoutTackleMinDistance &&
                    disBaller <= blockAndTakleMinDistance && Mathf.Abs(angle1) <= coneHalfAngle)
                {
                    bb = true;
                }
            }

            if (bb)
            {
                //拦截
                return true;
            }
        }

        return false;
    }

    protected bool canShoot(PRIVORABaller currentBaller)
    {
        // Evaluation is throttled to once per 0.2 seconds. Calls inside that window return false
        // without asking canDribblingShoot.
        float lastIntervalTime = 0.2f;
        if (Time.time - lastThinkShootTime > lastIntervalTime) 
        {
            // The time stamp moves even when the result turns out false, so the next real check
            // waits another 0.2 seconds.
            lastThinkShootTime = Time.time;
            return (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
                    currentBaller.team == PRIVORACoreGameManager.current.teamB) && currentBaller.canDribblingShoot();
        }

        return false;
    }
    /// <summary>
    /// 是否传球
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected bool canPass(PRIVORABaller currentBaller)
    {
        // Passing is decided only in auto play or for teamB. Otherwise canDribblingPass is not
        // consulted.
        return (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
               currentBaller.team == PRIVORACoreGameManager.current.teamB) && currentBaller.canDribblingPass(currentBaller);
    }

    /// <summary>
    /// Returns true only for auto play or teamB, for a CB, CM, CDM or CAM more than 20 forward
    /// along its attack direction, with no opponent close ahead, and with a teammate ST within 10.
    /// </summary>
    protected bool canCMAndCDMAndCAMAndCBPass(PRIVORABaller currentBaller)
    {
        bool dribblingPass = false;
        float sqrStopDistance = 20;
        if (
            PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
                currentBaller.team == PRIVORACoreGameManager.current.teamB
             ) 
        {
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM)
                {
                    if (
                        (currentBaller.transform.position.z *
                         currentBaller.team.attackForward.z) >
                        sqrStopDistance
                    )
                    {
                        PRIVORABaller[] otherBallers = currentBaller.theOtherTeam.ballers;
                        bool judgeBool = false;                        
                        // Index 0 of the opposing ballers array is skipped. Any opponent passing
                        // judgeOhterTeamBaller blocks the pass.
                        for (var index = 1; index < otherBallers.Length; index++) {
                            PRIVORABaller otherBaller = otherBallers[index];
                            if (judgeOhterTeamBaller(currentBaller, otherBaller)) {
                                judgeBool = true;
                                break;
                            }
                        }

                        if (!judgeBool) {
                            // Index 0 of the own team is skipped as well. The first ST within 10
                            // is enough.
                            for (int i = 1; i < currentBaller.team.ballers.Length; i++) {
                                var forwardDistrict = currentBaller.team.ballers[i];
                                if (forwardDistrict.formationPosInfo.cardPosition ==
                                    PRIVORACardPostion.ST &&
                                    currentBaller.disBetweenTwoPoints(
                                        currentBaller.transform.position, 
                                        forwardDistrict.transform.position) <= 10) {
                                    dribblingPass = true;
                                    break;
                                }
                            }

                        }
                    }
                }
            }

        return dribblingPass;
    }

    /// <summary>
    /// 是否判断是防守人员之间的距离小于5米，以及防守人员和创造球员连线之间的角度大于60度
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="otherBaller"></param>
    /// <returns></returns>
    private bool judgeOhterTeamBaller(PRIVORABaller currentBaller, PRIVORABaller otherBaller) {
        // Needs both checks: the opponent is under 5 away by disBetweenTwoPoints, and it lies
        // within 60° of straight ahead on the ground plane.
        float differentTwoPositionMinDistrict = 5;
        float virtualSphereMinAngle = 60;
        bool judgeOr1 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, otherBaller.transform.position) <
                        differentTwoPositionMinDistrict;
        Vector3 selfPositionInXZ = new Vector3(currentBaller.transform.position.x, 0,
            currentBaller.transform.position.z);
        Vector3 otherPositionInXZ = new Vector3(otherBaller.transform.position.x, 0, otherBaller.transform.position.z);
        // Points from the player straight along z to attackForward.z*52.5 at the player's own x.
        // For a player at (10,0,30) attacking +z this is (0,0,22.5), and an opponent at (12,0,33)
        // sits about 33.7° off it.
        Vector3 directionSelf = new Vector3(currentBaller.transform.position.x, 0, 
            (currentBaller.team.attackForward.z * 52.5f)) - 
                                selfPositionInXZ;
        Vector3 directionOhter = otherPositionInXZ - selfPositionInXZ;
        bool judgeOr2 = Mathf.Abs(Vector3.Angle(directionSelf.normalized, directionOhter.normalized)) <=
                        virtualSphereMinAngle;
        if (judgeOr1 && judgeOr2) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Outside the zone within 5 of getOutLineZ on the attacking side, this always returns true.
    /// Inside the zone it needs lastDefenseBaller within 5 and within 60° of the goal direction.
    /// </summary>
    protected bool canTika(PRIVORABaller currentBaller) { 
        PRIVORABaller lastAttackBaller =currentBaller.lastDefenseBaller;

        float coneHalfAngle = 60;//射门扇形范围
        float blockAndTakleMinDistance = 5;
        bool coondition = false;

        float z = PRIVORACoreGameManager.current.getOutLineZ();
        // When attacking toward +z the zone is z ≥ outline-5; otherwise it is z ≤ outline+5.
        if (currentBaller.team.attackForward.z > 0) {
            if (currentBaller.transform.position.z >= (z - 5)) {
                coondition = true;
            }
        }else if(currentBaller.transform.position.z <= (z + 5)){
            coondition = true;
        }

        if (coondition == false) {
            return true;
        }
        
        if (coondition && lastAttackBaller != null) {
            float disBaller = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastAttackBaller.transform.position);
            Vector3 disV1 = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
            Vector3 disV2 = lastAttackBaller.transform.position - currentBaller.transform.position;
            float angle1 = Vector3.Angle(disV1.normalized, disV2.normalized);
            if (disBaller <= blockAndTakleMinDistance &&
                Mathf.Abs(angle1) <= coneHalfAngle)
            {
                //拦截
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判断被动行为
    /// </summary>
    /// <param name="currentBaller"></param>
    protected virtual void exePassive(PRIVORABaller currentBaller)
    {
        // Scans every opponent except their GK and the player itself. judge turns false as soon as
        // one of them is strictly further forward along the attack direction.
        float minDistance = float.MaxValue;
        Boolean judge = true;
        PRIVORABaller otherBaller = null;
        // A zero attackForward.z counts as -1 here.
        int zPosition = currentBaller.team.attackForward.z > 0 ? 1 : -1;

        for (int i = 0, length = currentBaller.theOtherTeam.ballers.Length; i < length; i++)
        {
            otherBaller = currentBaller.theOtherTeam.ballers[i];
            if (otherBaller == currentBaller.theOtherTeam.GKBaller)
                continue;

            if (otherBaller == currentBaller)
                continue;

            if (
                zPosition == 1 && 
                otherBaller.transform.position.z > 
                currentBaller.transform.position.z 
                ||
                zPosition == -1 && 
                otherBaller.transform.position.z <
                currentBaller.transform.position.z) {
                judge = false;
            }

            float distance = Vector3.Distance(currentBaller.transform.position, otherBaller.transform.position);
            if (distance < minDistance)
                minDistance = distance;
        }

        //自动触发单极（玩家操控球员或者球员不在持球状态下点击手柄时将会触发）
        if (judge)
        {
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
        }
    }

    /// <summary>
    /// 执行带球逻辑
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override IEnumerator execute(PRIVORABaller currentBaller) //整个AI的逻辑
    {
        var footBall = PRIVORACoreGameManager.current.football;
        // Half the field length. Together with direction it places doorPosition 0.5 beyond the
        // centre of the attacking goal line.
        float pointX = DFCGM.current.field.Length * 0.5f;
        float direction = currentBaller.theOtherTeam.goalmouthCenterPoint.z /
                          Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        Vector3 doorPosition = new Vector3(0, 0, (pointX + 0.5f) * direction);


        // Cleared on entry. Only the block-tackle exit sets it back to true.
        currentBaller.isDribblingThinkOK = false;
        exePassive(currentBaller);
        reset(currentBaller);
        dribblingTime_ = 0; //持球时间 用来控制带球时间
        currentBaller.dribllingTime = dribblingTime_;
        trunAngle = PRIVORAMath.Randaom1_101();
        if (trunAngle >= 50) //得到偏转角度
        {
            trunAngle = 45;
        }
        else
        {
            trunAngle = -45;
        }
        // A new possessor clears all cut-in memory. When the same player comes back into this AI,
        // isLastOne is set, which skips the receive animation and keeps an active cut-in aimed at
        // doorPosition.
        if (PRIVORACoreGameManager.current.lastPossessingBaller != currentBaller)
        {
            PRIVORACoreGameManager.current.lastPossessingBaller = currentBaller;
            isLastOne = false;
            isCutIn = false;
            isKuangFeng = false;
            isDribblingInGoal = false;
        }
        else
        {
            isLastOne = true;
        }

        // Cleared every execution, so the 50% cut-in roll at 8 from the end line can fire once per
        // execution.
        isExe8m = false;
        if (isLastOne && isCutIn)
        {
            targetPos = doorPosition;
        }
        else
        {
            targetPos = getTarget(currentBaller); //负责生成目标点
        }

        resetTriggerPosition(currentBaller);

        //1. 执行持球动作
        if (Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime) {
            // The heart timer is refreshed only once heartTime seconds have passed since the last
            // stamp.
            currentBaller.lastReceiveBallTime = Time.time;
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }

        // The turning receive animation runs only when needJoinReceiveAction accepts the target,
        // which means 45° or more off the facing.
        if (needJoinReceiveAction(currentBaller,targetPos)) {
            Vector3 directionForward = currentBaller.transform.forward;
            Vector3 direction1 = (targetPos - currentBaller.transform.position);
            Vector3 normalized = directionForward.normalized;
            Vector3 normalized1 = direction1.normalized;
            normalized.y = 0;
            normalized1.y = 0;

            bool lfOrRf;
            // A negative local x means the target is on the player's left, which selects the "L"
            // variant of the state.
            if (currentBaller.transform.InverseTransformPoint(targetPos).x < 0) {
                lfOrRf = true;
            } else {
                lfOrRf = false;
            }
            
            PRIVORAAnimatorParam footingParam;
            // Buckets the ground-plane turn angle: up to 62.5 plays 45, up to 112.5 plays 90, up
            // to 157.5 plays 135, and anything wider plays back. For example, 100° with the target
            // on the right plays FootingSide90New with "R".
            var evAngle = Vector3.Angle(normalized, normalized1);
            if (evAngle <= 62.5f) {
                footingParam = PRIVORAAnimatorParam.FootingSide45New;
            }else if (evAngle <= 112.5f) {
                footingParam = PRIVORAAnimatorParam.FootingSide90New;
            }else if (evAngle <= 157.5f) {
                footingParam = PRIVORAAnimatorParam.FootingSide135New;
            }
            else {
                footingParam = PRIVORAAnimatorParam.FootingBackNew;
            }

            string stateName = footingParam.stateName;
            stateName += lfOrRf ? "L" : "R";
            
            var playStateName = stateName;
            // While these flags are set, the animation's root motion moves the player. Update(0)
            // applies the first frame of the new state at once.
            currentBaller.stopTickMoveTo = true;
            currentBaller.useRootMotionBySkill = true;
            currentBaller.animator.SetFloat(footingParam.paramName, footingParam.startParamValue);
            currentBaller.animator.Play(stateName, 0, 0);
            currentBaller.animator.Update(0);
            
            PRIVORACoreGameManager.current.stopKinetic();
            // The ball's animator plays the same state name as the player, so the two stay in
            // step.
            PRIVORACoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, playStateName);
            float jtime = 0;
            float ltime = footingParam.waitingTimeWhenEnding;
             // Waits waitingTimeWhenEnding seconds of CMM.current.deltaTime. Any loss of control
             // in that time aborts the whole AI.
             while (jtime <= ltime)
             {
                 jtime+=CMM.current.deltaTime;
                 if (currentBaller.stopAI || currentBaller != PRIVORACoreGameManager.current.lastHoldingBaller || PRIVORACoreGameManager.current.possessingBaller != currentBaller || PRIVORACoreGameManager.current.notNormalGame())
                 {
                     currentBaller.useRootMotionBySkill = false;
                     currentBaller.stopTickMoveTo = false;
                     stopThisAi(currentBaller);
                     PRIVORACoreGameManager.current.lastPossessingBaller = null;
                     PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
                     currentBaller.animator.SetFloat(footingParam.paramName, footingParam.endParamValue);
                     yield break;
                 }
                 else
                 {
                     // The ball is past |z| 52.5 while at least 4 off centre in x. The AI gives it
                     // up: it re-enables the ball collider, records lastHoldingBaller, and stops.
                     if (Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.z) >=52.5f && Mathf.Abs(PRIVORACoreGameManager.current.football.transform.position.x) >= 4)
                     {
                         PRIVORACoreGameManager.current.lastPossessingBaller = null;
                         PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                         footBall.setColliderEnabled(true);
                         currentBaller.useRootMotionBySkill = false;
                         currentBaller.stopTickMoveTo = false;
                         stopThisAi(currentBaller);
                         PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
                         currentBaller.animator.SetFloat(footingParam.paramName, footingParam.endParamValue);
                         yield break;
                     }
                 }

                 
                yield return waitForEndOfFrame;
            }

            // On normal completion the animator parameter is returned to its end value, matching
            // the abort paths.
            PRIVORACoreGameManager.current.footBallAnimatorController.stopAnimator();
            currentBaller.animator.SetFloat(footingParam.paramName, footingParam.endParamValue);
            yield return waitForEndOfFrame;
        }

        yield return waitForEndOfFrame;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.stopTickMoveTo = false;

        // playDaiQiu starts the dribble animation. The limit it writes out is replaced by 1 on the
        // next line.
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        dribblingTimeLimit = 1;
        // A pass exit needs judgePass on enough frames to use up 0.5 seconds. The timer only
        // counts down on frames where a pass is possible.
        float passCheckTime = 0.5f;
        // 0.16 is a squared distance, so the dribble stops within 0.4 of the target. It also stops
        // once the ball collider is enabled, possession changes, or the time limit is reached.
        while ((PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal ||
                PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass) &&
               (targetPos - currentBaller.transform.position).sqrMagnitude >= 0.16f &&
               dribblingTime_ < dribblingTimeLimit &&
               !PRIVORACoreGameManager.current.football.GetComponent<Collider>().enabled &&
               PRIVORACoreGameManager.current.possessingBaller == currentBaller &&
               !currentBaller.stopAI) // 持球时间小于1秒即进入带球状态
        {
            bool judgeBlockTackle = canBlockTackle(currentBaller);

            bool judgeShoot = canShoot(currentBaller);

            bool judgePass = canPass(currentBaller);

            bool judgeCMAndCDMAndCAMPass = canCMAndCDMAndCAMAndCBPass(currentBaller);
            // Left and right midfielders give up the shot whenever a pass is possible.
            if (judgePass)
            {
                passCheckTime -= CMM.current.deltaTime;
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM)
                {
                    judgeShoot = false;
                }
            }

            var judgeTika = currentBaller.isSkillTikiTaka();
            // Exits are taken in a fixed priority: block tackle, pass (without XiaoFeiXiao and
            // after the pass timer), shoot, tiki-taka (auto play and canTika), then central pass.
            // If none of them takes, dribbling continues.
            if (judgeBlockTackle || judgeShoot || judgePass || judgeTika || judgeCMAndCDMAndCAMPass) 

            { //如果进入持球效果结束状态 离开当前状态
                if (judgeBlockTackle)
                {
                    PRIVORACoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    // A new defender restarts the count. lastLastDefenseBaller then remembers this
                    // one for the repeat check in canBlockTackle.
                    if (currentBaller.lastDefenseBaller != currentBaller.lastLastDefenseBaller)
                    {
                        currentBaller.blockTackleNum = 0;
                    }

                    currentBaller.lastLastDefenseBaller = currentBaller.lastDefenseBaller;
                    currentBaller.isDribblingThinkOK = true;
                    // The integer Random.Range excludes its upper bound, so this is 1 to 6.
                    currentBaller.blockTackleRandomNumber = UnityEngine.Random.Range(1,7);
                    yield break;
                }
                else if (judgePass && !currentBaller.isSkillXiaoFeiXiao() && passCheckTime<0)
                {
                    PRIVORACoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    currentBaller.isDribblingThinkPassOK = true;
                    yield break;
                }
                else if (judgeShoot)
                { 
                    PRIVORACoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    yield break;
                }
                else if(judgeTika && PRIVORACoreGameManager.current.playMode==PRIVORAPlayMode.PRIVORAAutoPlay && canTika(currentBaller))
                {
                    PRIVORACoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    currentBaller.isDribblingThinkPassOK = true;
                    yield break;
                }
                else if (judgeCMAndCDMAndCAMPass) {
                    PRIVORACoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    currentBaller.isDribblingThinkPassOK = true;
                    yield break;
                }
            }
            dribblingTime_ += CMM.current.deltaTime;
            currentBaller.dribllingTime = dribblingTime_;

            if (PRIVORACoreGameManager.current.teamA == currentBaller.team)
            {
                var positionX = currentBaller.transform.position.x;
                var positionZ = currentBaller.transform.position.z;

                // Commentary plays for teamA as z passes within 0.5 of 0, 10, 20 or 30. It can
                // repeat on several frames while the player stays in that band.
                if (Mathf.Abs(positionZ - 0) <= 0.5 || Mathf.Abs(positionZ - 10) <= 0.5 || Mathf.Abs(positionZ - 20) <= 0.5 ||
                    Mathf.Abs(positionZ - 30) <= 0.5)
                {
                    int randomRoll = UnityEngine.Random.Range(0, 100);
                    // x below -14 is the left lane, -14 to 14 the middle, above 14 the right. A
                    // second clip suffixed 1 or 2 follows.
                    if (positionX < -14)
                    {
                        CMM.current.playCommentary("_17take_ball_left",2);  //左路带球
                    }
                    else if (positionX <= 14)
                    {
                        CMM.current.playCommentary("_18take_ball_mid",2);//带球摧进
                    }
                    else if (positionX > 14)
                    {
                        CMM.current.playCommentary("_19take_ball_right",2);//右路带球
                    }
                    CMM.current.playCommentary("_20___"+UnityEngine.Random.Range(1, 3), 2);
                }
            }

            if (!isCutIn)
            {
                // Only wide positions can start a cut-in. Within 3 of the end line it always
                // starts; within 8 a single roll above 50 decides; within 20 of the goal-line
                // point it starts when the best defender is over 5 away and more than 60° off the
                // goal direction.
                if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM ||
                    currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW)
                {
                    float mp = currentBaller.transform.position.z;
                    float dis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
                        new Vector3(0, 0, direction * 52.5f));
                    mp = Mathf.Abs(mp);
                    // For example, with pointX 52.5 and |z| 46, the gap 6.5 falls in the 8 band.
                    if (pointX - mp <= 3)
                    {
                        isCutIn = true;
                    }
                    else if (pointX - mp <= 8 && !isExe8m)
                    {
                        isExe8m = true;
                        var random1 = PRIVORAMath.Randaom1_101();
                        if (random1 > 50)
                        {
                            isCutIn = true;
                        }
                    }
                    else if (dis <= 20 && currentBaller.theOtherTeam.myTeamBestDefender != null)
                    {
                        float dfcbDis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
                            currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
                        Vector3 b1 = new Vector3(0, 0, direction * 52.5f) - transform.position;
                        Vector3 b2 = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - transform.position;
                        float angle = Vector3.Angle(b1.normalized, b2.normalized);
                        if (dfcbDis > 5 && angle > 60)
                        {
                            isCutIn = true;
                        }
                    }

                    if (isCutIn)
                    {
                        // This is the same point as doorPosition.
                        targetPos = new Vector3(0, 0, (pointX + 0.5f) * direction);
                    }
                }
            }

            // The cut-in flag clears once the player is within 0.2 of doorPosition.
            if (isCutIn && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, doorPosition) < 0.2f)
            {
                isCutIn = false;
            }

            // XiaoFeiXiao always aims at the goal centre and cancels a cut-in. KuangFeng runs
            // straight ahead on the player's own x unless a carried-over cut-in is active.
            if (currentBaller.isSkillXiaoFeiXiao())
            {
                isCutIn = false;
                if (targetPos != currentBaller.theOtherTeam.goalmouthCenterPoint)
                {
                    targetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
                }
            }
            else if (currentBaller.isSkillKuangFeng())
            {
                if (isLastOne && isCutIn)
                {
                    isKuangFeng = false;
                }
                else
                {
                    isKuangFeng = true;
                    targetPos = new Vector3(currentBaller.transform.position.x, 0, currentBaller.team.attackForward.z * 52.5f);
                }
            }


            // Fires when the player is 35 or more forward and at least 20 wide. isDribblingInGoal
            // keeps it to once until a different player takes possession.
            if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35 && Mathf.Abs(currentBaller.transform.position.x)>=20 && !isDribblingInGoal)
            {
                isDribblingInGoal = true;
                currentBaller.checkDribblingBall(targetPos);
            }

            currentBaller.isNormalDribbling = true;
            // The speed is re-read every frame, so a change in getMaxVelocity takes effect
            // mid-dribble.
            currentVelocity = currentBaller.getMaxVelocity();
            currentBaller
                .ForwardTo(targetPos
                    , currentVelocity,
                    targetPos);


            if (Mathf.Abs(footBall.transform.position.z) >= 52.5f)
            {
                footBall.openGoalCheck();
            }

           if (Mathf.Abs(footBall.transform.position.z) >= 52.5f && Mathf.Abs(footBall.transform.position.x) >= 4)
            {
                PRIVORACoreGameManager.current.lastPossessingBaller = null;
                PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
                footBall.setColliderEnabled(true);
                stopThisAi(currentBaller);
                yield break;
            }

            // No energy is spent while the game is paused or while the current defender has
            // isForceSnatch set.
            if (Time.timeScale != 0)
            {
                if (currentBaller.lastDefenseBaller == null ||
                    (currentBaller.lastDefenseBaller != null && !currentBaller.lastDefenseBaller.isForceSnatch))
                {
                    ConsumeEnergy(currentBaller);
                }
            }

            yield return new WaitForEndOfFrame();
        }

        // Reached when a loop condition fails, such as arriving at the target, timing out, or
        // losing possession.
        stopThisAi(currentBaller);
    }
    /// <summary>
    /// 生成新的带球位置供移动角色进行判断
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="target"></param>
    /// <param name="footBall"></param>
    protected virtual void ResetFootballPos(PRIVORABaller currentBaller, Vector3 target, PRIVORAFootball footBall)
    {
        // Skipped while paused. The ball goes 0.31 from the player toward the target at a random
        // height of 0.12 to 0.13.
        if (Time.timeScale != 0)
        {
            Vector3 directionDefault = (target - currentBaller.transform.position);
            Vector3 directionNew =
                currentBaller.transform.position + 0.31f * directionDefault.normalized;
            directionNew.y = UnityEngine.Random.Range(0.12f, 0.13f);
            footBall.transform.position = directionNew;
        }
    }

    /// <summary>
    /// 根据逻辑获取可点击的点
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected virtual Vector3 getTarget(PRIVORABaller currentBaller)
    {
        // pointZ ends up as the returned x and pointY as the returned z. Positions outside both
        // branches, such as GK, get (0,0,pointY) from the initial values.
        float pointX = DFCGM.current.field.Length*0.5f;
        
        float direction = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        currentVelocity = currentBaller.getMaxVelocity();
        float selfDirection = currentBaller.team.attackForward.z;
        float pointZ = 0;
        float pointY = (currentBaller.attackScope.Y1+ 55.384617f) * selfDirection;

        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM || 
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST
            )
        {
            float selfZ = Mathf.Abs(currentBaller.transform.position.z);
            float Y1 = Mathf.Abs(pointY);
            // A central player whose |z| has come within 0.5 of |pointY| is retargeted to 0.5
            // beyond the centre of the attacking goal line.
            if (selfZ >= (Y1 -0.5f))
            {
                pointZ = 0;
                pointY = (pointX + 0.5f) * direction;
            }
        }
        else if (
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW
            )
        {
            // The X1 to X2 range is split in thirds. Left positions use the first third and right
            // positions the third, with LM and RM replaced by the fixed 26 to 33 band.
            float scope = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / 3; //433的范围
            float pointXScopeMin = (currentBaller.attackScope.X1 * 1 )* selfDirection + scope * 2 * selfDirection;
            float pointXScopeMax = (currentBaller.attackScope.X1* 1) * selfDirection + scope * 3 * selfDirection;
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
                currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW) {
                pointXScopeMin = (currentBaller.attackScope.X1 * 1) * selfDirection;
                pointXScopeMax = (currentBaller.attackScope.X1* 1) * selfDirection + scope * 1 * selfDirection;
            } else {
                pointXScopeMin = (currentBaller.attackScope.X1* 1) * selfDirection + scope * 2 * selfDirection;
                pointXScopeMax = (currentBaller.attackScope.X1* 1) * selfDirection + scope * 3 * selfDirection;
            }
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM)
            {
                pointXScopeMin = -26f * selfDirection;
                pointXScopeMax = -33f * selfDirection;
            }
            else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM)
            {
                pointXScopeMin = 26f * selfDirection;
                pointXScopeMax = 33f * selfDirection;
            }
            
            // UnityEngine.Random.Range for floats returns a value inclusive of both ends.
            pointZ = UnityEngine.Random.Range(pointXScopeMin, pointXScopeMax);
            // The target moves 20 ahead but is capped 4 short of the end line. With direction 1
            // and pointX 52.5, z 20 gives 40 and z 40 gives 48.5.
            pointY = Mathf.Min((currentBaller.transform.position.z + sqr_stop_distance * direction) * direction,
                pointX - 4) * direction;

            if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
                currentBaller.theOtherTeam.goalmouthCenterPoint) < 25)
            {
                Boolean judge1 = false;
                // Within 25 of the goal, the goal centre becomes the target unless an outfield
                // opponent (from index 1) is deeper than the player and within 60° of the goal
                // direction.
                for (int i = 1; i < currentBaller.theOtherTeam.ballers.Length; i++)
                {
                    PRIVORABaller other1B = currentBaller.theOtherTeam.ballers[i];
                    if (other1B.formationPosInfo.cardPosition != PRIVORACardPostion.GK)
                    {
                        Vector3 d1 = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
                        Vector3 d2 = other1B.transform.position - currentBaller.transform.position;
                        float angle1 = Vector3.Angle(d1.normalized, d2.normalized);
                        float selfZ = Mathf.Abs(currentBaller.transform.position.z);
                        float otherBallerZ = Mathf.Abs(other1B.transform.position.z);
                        if (otherBallerZ > selfZ&& Mathf.Abs(angle1) <= 60)
                        {
                            judge1 = true;
                            break;
                        }
                    }
                }

                if (!judge1)
                {
                    pointZ = currentBaller.theOtherTeam.goalmouthCenterPoint.x;
                    pointY = currentBaller.theOtherTeam.goalmouthCenterPoint.z;
                }
            }
        }
       
        // Depends on the player's x, not the target's: a player at least 4 off centre gets target
        // z clamped to ±51 once it reaches beyond ±52.
        if (Mathf.Abs(currentBaller.transform.position.x) >= 4)
        {
            if (pointY >= 52)
            {
                pointY = 51f;
            }
            else if (pointY <= -52)
            {
                pointY = -51f;
            }
        }

        return new Vector3(pointZ, 0, pointY);
    }
    /// <summary>
    /// 消耗体力
    /// </summary>
    /// <param name="currentBaller"></param>
    protected virtual void ConsumeEnergy(PRIVORABaller currentBaller) //球员消耗体力
    {
        //判断类型
        bool isOffBallType = false;
        //最终赋值
        float energy = 0;
        float para_0 = -0.840f;
        float para_1 = 1.7600f;
        float para_2 = 0.080f;
        float para_3 = 0.66f; //这三个是所设定的数字
        float para_4 = 0.14f; //这个是用来调整储存体力速度的参数
        float timeDynamicFactor = PRIVORACoreGameManager.current.getTimeDynamicFactor();
        int screenHz = Application.targetFrameRate;
        float maxVelocity = currentBaller.dataRevise.speed;
        int steps = currentBaller.data.steps;
        // -99 in steps is read as 0.
        if (steps == -99)
        {
            steps = 0;
        }
        // For example, speed 5000 gives 0.75 from the quadratic. With steps 0 that becomes 0.495,
        // times 45 at factor 1 and 60 fps, times 0.33 after the next line, about 7.35 per frame.
        energy = (Mathf.Pow(maxVelocity / 10000, 2) * para_0 + maxVelocity / 10000 * para_1 + para_2) *
                 (para_3 + para_4 * steps) *
                 (270 * 10 / (timeDynamicFactor * screenHz));

        energy *= 0.33f;

        currentBaller.consumeEnergy(energy, isOffBallType);
    }

    /// <summary>
    /// Returns the target currently being dribbled toward. It can change mid-run on a cut-in or
    /// skill.
    /// </summary>
    public virtual Vector3 moveTarget() {
        return targetPos;
    }

    protected virtual Vector3 GenerateBallNewPosition(PRIVORABaller baller, PRIVORAFootball football)
    {
        // Delegates to the player with argument 0.
        return baller.generateBallNextAttackPosition(0);
    }

    /// <summary>
    /// Cached and reused by the receive animation phase. The main dribble loop allocates a new one
    /// each frame.
    /// </summary>
    private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

    
    /// <summary>
    /// Written only by canShoot, as the throttle stamp.
    /// </summary>
    protected float lastThinkShootTime;

    /// <summary>
    /// These flags persist across executions. isLastOne, isCutIn, isKuangFeng and isDribblingInGoal
    /// are cleared together when a new player takes possession.
    /// </summary>
    private bool isLastOne;
    private bool isCutIn;
    private bool isKuangFeng;
    private bool isDribblingInGoal;
    private bool isExe8m;



    /// <summary>
    /// 判断是否符合接球动作
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <param name="newPositionForBall"></param>
    /// <returns></returns>
    private bool needJoinReceiveAction(PRIVORABaller currentBaller, Vector3 newPositionForBall) {
        // A repeat entry by the same player, a tiki-taka skill, or a player who cannot turn never
        // plays the receive animation.
        if (isLastOne) {
            return false;
        }

        if (currentBaller.isSkillTikiTaka()) {
            return false;
        }

        //判断是否可以做接球动作
        if (!currentBaller.canDribblingTurn()) {
            return false;
        }

        Vector3 directionForward = currentBaller.transform.forward;
        Vector3 direction1 = (newPositionForBall - currentBaller.transform.position);
          Vector3 normalized = directionForward.normalized;
          Vector3 normalized1 = direction1.normalized;
          normalized.y = 0;
          normalized1.y= 0;

        //方向向量化，判断方向向量与向量之间的角度是否小于45度，若角度小于45度则不做接球动作
        var evAngle = Vector3.Angle(normalized, normalized1);
        // Measured on the ground plane. A target 30° off the facing gets no animation; 90° does.
        if (evAngle < 45) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 接球动作
    /// </summary>
    private bool stopJoinReceive;
    private IEnumerator executeJoinReceiveAction(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        // Clears stopJoinReceive and ends on its first step without yielding a frame.
        stopJoinReceive = false;
        yield break;
    }
}
