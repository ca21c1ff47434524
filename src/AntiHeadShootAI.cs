/*
 * Lets a team's best defender contest an airborne header by the intended receiver of a pass deep
 * in the attacking half. think picks the moment. The execute coroutine then runs the defender to
 * the ground point under the ball's landing spot, plays an optional chest battle and a heading
 * clip chosen by getParam, and rolls the duel through checkHeadingStealRate and
 * checkChestingStealRate. On a win the defender becomes the last holder and heads the ball on, via
 * executePass, to a teammate chosen by findPassedBaller. Every exit from execute, normal or
 * aborted, goes through stopThisAi.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class AntiHeadShootAI : BreakThroughForwardAI
{
    protected bool isGoalKickResetPos_ = false;
    protected Baller nextBaller_;
    protected float kickDir_;
    protected bool isSkill = false;
    /// <summary>
    /// Last computed pass target, kept between calls, so executePass reuses it when it is given no
    /// distinct receiver.
    /// </summary>
    protected Vector3 passPosition = Vector3.zero;
    protected float canNotGetBallHight = 1.0f;
    /// <summary>
    /// Holds the ball-to-landing-point distance from the previous frame of the run loop. It is
    /// reset to a huge value before each run so the first frame can never abort on it.
    /// </summary>
    protected float currentMagnitude = 999999f;
    /// <summary>
    /// Reused candidate buffer for findPassedBaller, cleared at the start of each search.
    /// </summary>
    private List<Baller> tempBallers1 = new List<Baller>();

    public AntiHeadShootAI(): base()
    {
        // Raises the inherited ratio by 0.06 over the base constructor's value. param starts as
        // HeadReceive and is replaced by getParam in execute.
        ratio = ratio + 0.06f;
        param = AnimatorParam.HeadReceive;
        type = AIType.Basis;
        isSkill = false;
    }

    protected float landPointY(Baller currentBaller)
    {
        return 2.3f;
    }

    protected override bool think(Baller currentBaller)
    {
        if (currentBaller.team.myTeamBestDefender != currentBaller)//添加一条判断，只有最佳防守位才触发反头球
        {
            return false;
        }

        Baller lastHoldingBaller = CoreGameManager.current.lastHoldingBaller;
        // Proceeds only in AutoPlay or when teamB is the defending team.
        if (CoreGameManager.current.playMode == PlayMode.AutoPlay || (CoreGameManager.current.currentDefensingTeam == CoreGameManager.current.teamB))
        {
            // Every condition must hold: the last holder is also the receiver of the flying ball
            // and is not locked; their position along their team's attackForward z is past 20;
            // they have a running AI; and the defender's first skill is set.
            if (CoreGameManager.current.receivingBaller == lastHoldingBaller 
                && CoreGameManager.current.isFlying() && !lastHoldingBaller.lockAntiHeadShootAI 
                && CoreGameManager.current.lastHoldingBaller.transform.position.z * CoreGameManager.current.lastHoldingBaller.team.attackForward.z > 20.0f 
                && null != lastHoldingBaller.currentExeAI 
                && currentBaller.data.skills[0] != null 
                && currentBaller.data.skills[0].skillType != 8//防守技能不能是破抢断
                && currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastHoldingBaller.transform.position) <= 6f //两者距离小于6米
                && currentBaller.isSkillAirWithBaller(lastHoldingBaller))//进攻球员在空中
            {
                return true;
            }
        }

        return false;
    }

    override protected IEnumerator execute(Baller currentBaller)
    {
        Baller lastHoldingBaller_ = CoreGameManager.current.lastHoldingBaller;
        // Locking the attacker makes think reject this same attacker on later frames.
        lastHoldingBaller_.lockAntiHeadShootAI = true;

        var footBall = CoreGameManager.current.football;
        var passPos = footBall.passPosition;
        // The run target is the pass landing point dropped to ground level.
        var targetPos = passPos;
        targetPos.y = 0.0f;
        footBall.needChangeVelicity = false;
        // Remaining flight time. It caps the run and later sizes the chest-battle window.
        var timeToTargetPos = footBall.flyTime - CoreGameManager.current.getKineticElapsedtime();
        var maxTimeToTargetPos = timeToTargetPos;
        // Chosen before the run so that param.hitTime is known when the chest-battle window is
        // computed.
        param = getParam(currentBaller.theOtherTeam.goalmouthCenterPoint);
        lastHoldingBaller_.isLastHoldingBallerStealed = false;

        Vector3 temp;

        currentMagnitude = 999999f;

        //1.跑位
        //---------------------------------执行-------------------------
        float consumeTime = 0f;
        float distance = 0f;
        // Runs toward the landing point until within 0.2 m. It aborts if the ball's distance to
        // its landing point grows from one frame to the next, or if the run outlasts the remaining
        // flight time.
        while (!currentBaller.IsEnterArea(targetPos, 0.2f))
        {
            distance = currentBaller.disBetweenTwoPoints(CoreGameManager.current.football.transform.position, passPos);

            if (distance > currentMagnitude || consumeTime > maxTimeToTargetPos)
            {
                stopThisAi(currentBaller);
                yield break;
            }

            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            Debug.DrawLine(currentBaller.transform.position, targetPos, Color.blue, 0.1f);
            currentBaller.ForwardTo(targetPos, currentBaller.getMaxVelocity(), targetPos);
            yield return new WaitForEndOfFrame();

            // Stored after the yield so the next frame compares against this frame's distance.
            currentMagnitude = distance;
            consumeTime += GM.current.deltaTime;
        }

        currentBaller.TurnToAtOnce(footBall.tickPosition);

        currentBaller.setTempVelocity(Vector3.zero);

        Baller attackBaller = CoreGameManager.current.lastHoldingBaller;
        // Because of the || short-circuit, the chest check and its random roll run only when the
        // heading check does not steal. isKickWhenExecute records whether the defender wins.
        isKickWhenExecute = false;

        //2. 头部对抗/胸卡通过状态记录
        if (checkHeadingStealRate(currentBaller, attackBaller) || checkChestingStealRate(currentBaller, attackBaller))
        {
            isKickWhenExecute = true;
        }
        else
        {
            isKickWhenExecute = false;
        }

        if (currentBaller.isSkillMoShuShi())
        {
            if (isKickWhenExecute)
                CoreGameManager.current.addDefineBuffDelay(currentBaller, attackBaller, 11962);//被断挑
            else
                CoreGameManager.current.addDefineBuffDelay(currentBaller, attackBaller, 11963);//成功断挑
        }

        //3. 执行: 头部或胸部对抗动作
        //--------------------------------------
        bool turnToattack = false;
        // This is the slack before the header must start: remaining flight time minus run time
        // minus hitTime. For example, 1.2 s left, a 0.5 s run and a 0.3 s hitTime give 0.4 s of
        // chest battle. Zero or less skips the chest battle.
        var chestFinalRotateTime = timeToTargetPos - consumeTime - param.hitTime;
        var chestPrefixStateName = "ChestBattle" + CoreGameManager.current.getChestingRandomIndex() + "B";
        if (chestFinalRotateTime > 0.0f)
        {
            currentBaller.useRootMotionBySkill = true;

            currentBaller.animator.Play(chestPrefixStateName, 0, 0.0f);
            // Update(0) evaluates the animator at once so the new state applies in this frame.
            currentBaller.animator.Update(0);
            onAnimationExecuting(currentBaller);
            consumeTime = 0.0f;
            while (consumeTime < chestFinalRotateTime)
            {
                consumeTime += GM.current.deltaTime;

                temp = currentBaller.transform.InverseTransformPoint(attackBaller.transform.position);
                // The B variant plays first. On the first frame the attacker is on the defender's
                // right (positive local x), it is swapped once for an A variant.
                var needRotateAtOnce = !turnToattack && temp.x > 0;
                if (needRotateAtOnce)
                {
                    turnToattack = true;
                    chestPrefixStateName = "ChestBattle" + CoreGameManager.current.getChestingRandomIndex() + "A";
                    currentBaller.animator.Play(chestPrefixStateName, 0, 0.0f);
                    currentBaller.animator.Update(0);
                }

                if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
                {
                    stopThisAi(currentBaller);
                    yield break;
                }

                yield return new WaitForEndOfFrame();
            }
        }

        //4. 执行: 头部动作
        //-------------------------------------
        currentBaller.useRootMotionBySkill = true;

        // Mirrors the clip toward the opponents' goal: L when the goal centre lies to the
        // defender's left (negative local x), otherwise R.
        var side = currentBaller.transform.InverseTransformPoint(currentBaller.theOtherTeam.goalmouthCenterPoint).x < 0;
        var suffix = side ? "L" : "R";
        //矫正动画方向
        var finalStateName = param.stateName + suffix;
        currentBaller.animator.Play(finalStateName, 0, 0.0f);
        currentBaller.animator.Update(0);
        onAnimationExecuting(currentBaller);

        consumeTime = 0.0f;
        // Holds until param.hitTime has elapsed in the heading clip before resolving the contact.
        while (consumeTime < param.hitTime)
        {
            consumeTime += GM.current.deltaTime;
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        onBeforeRealExecute(currentBaller);//矫正方向

        // If the ball has already started a shot, the steal is cancelled and the attacker's stolen
        // flag is cleared.
        if (isKickWhenExecute && footBall.shootStarting)
        {
            isKickWhenExecute = false;
            attackBaller.isLastHoldingBallerStealed = false;
        }

        //5.执行: 进行头球后的状态安排
        //----------------------------------
        if (isKickWhenExecute)
        {
            playSoundAndFXEffect(currentBaller);

            CoreGameManager.current.lastHoldingBaller = currentBaller;    //将防守球员设置为最后一次持球球员
            footBall.setColliderEnabled(true);

            // Halts the ball's kinetic flight and puts it at the defender's head, so the pass
            // starts from there.
            CoreGameManager.current.stopKinetic();

            footBall.transform.position = currentBaller.headTranform.position;

            //计算随机传球目标球员
            nextBaller_ = findPassedBaller(currentBaller);

            // 开抢断头球执行Pass
            executePass(currentBaller, footBall, nextBaller_);
        }

        consumeTime = 0.0f;
        // Lets the clip play for waitingTimeWhenEnding before releasing the baller, whether or not
        // the defender won.
        while (consumeTime < param.waitingTimeWhenEnding)
        {
            consumeTime += GM.current.deltaTime;
            if (currentBaller.stopAI || CoreGameManager.current.notNormalGame())
            {
                stopThisAi(currentBaller);
                yield break;
            }

            yield return new WaitForEndOfFrame();
        }

        stopThisAi(currentBaller);

        yield break;
    }

    /// <summary>
    /// Picks the heading clip from the absolute angle between this component's forward axis and the
    /// given point. Up to 60° gives HeadingFace, up to 120° gives HeadingSide, and anything wider
    /// gives HeadingBack. For example, a point at local (10, 0, 0) is 90° and gives HeadingSide. A
    /// point within 0.01 of the origin on both x and z counts as 0°.
    /// </summary>
    protected AnimatorParam getParam(Vector3 targetDirection) 
    {
        var tempParam = param;
        //获得角色相对前锋的本地相对位置
        Vector3 localForwardDirection = transform.InverseTransformPoint(targetDirection);
        //计算该位置相对前锋的弧度值 (-Π ~ Π)
        float localForwardAngleInRadians = Mathf.Atan2(localForwardDirection.x, localForwardDirection.z);
        //万一Z,X都为0
        float absLocalForwardDirectionX = Mathf.Abs(localForwardDirection.x);
        float absLocalForwardDirectionZ = Mathf.Abs(localForwardDirection.z);
        if (absLocalForwardDirectionX >= 0 && absLocalForwardDirectionX < 0.01f
            && absLocalForwardDirectionZ >= 0 && absLocalForwardDirectionZ < 0.01f)
        {
            localForwardAngleInRadians = 0f;
        }

        float localForwardAngle = (localForwardAngleInRadians) * Mathf.Rad2Deg;

        // Abs folds left and right together, so only the size of the angle matters.
        localForwardAngle = Mathf.Abs(localForwardAngle);

        if (localForwardAngle <= 60f)
        {
            tempParam = AnimatorParam.HeadingFace;
        }
        else if (localForwardAngle <= 120f)
        {
            tempParam = AnimatorParam.HeadingSide;
        }
        else
        {
            tempParam = AnimatorParam.HeadingBack;
        }

        return tempParam;
    }


    /// <summary>
    /// Rolls only when isSkillAirWithBaller holds. Integer Random.Range excludes 101, so the roll
    /// runs from 0.01 to 1.00. headSuccessRate is the attacker's chance to keep the ball, so a roll
    /// at or below it means no steal. Energy is spent only on this path.
    /// </summary>
    protected bool checkHeadingStealRate(Baller currentBaller, Baller lastHoldingBaller)
    {
        bool stolen = false;
        if (currentBaller.isSkillAirWithBaller(lastHoldingBaller))
        {
            //计算出攻防对方反抢头成功率
            float headSuccessRate_ = headSuccessRate(currentBaller, lastHoldingBaller);

            float rate = UnityEngine.Random.Range(1, 101) / 100.0f;

            if (rate <= headSuccessRate_)
            {
                lastHoldingBaller.isLastHoldingBallerStealed = false;
                stolen = false;
            }
            else
            {
                lastHoldingBaller.isLastHoldingBallerStealed = true;
                stolen = true;
            }
            //消耗攻防方体力, 针对头部对抗
            CoreGameManager.current.ConsumeEnergyForAntiHead(lastHoldingBaller, currentBaller);
        }
        return stolen;
    }

    /// <summary>
    /// Needs a last passer. The reach is 30% of the passer-to-attacker distance, scaled up by the
    /// defender's spotScope percent, and never less than 2 m. For example, 20 m with spotScope 50
    /// gives 20 × 0.3 × 1.5 = 9 m. Within that reach of the attacker, a 0.01–1.00 roll at or below
    /// HeadSpotSuccessRate steals.
    /// </summary>
    protected bool checkChestingStealRate(Baller defenseBaller, Baller attackBaller)
    {
        bool stolen = false;

        //有抢断操作
        if (CoreGameManager.current.lastPassingBaller != null
            && defenseBaller != null && attackBaller != null)
        {
            float distance1 = defenseBaller.disBetweenTwoPoints(CoreGameManager.current.lastPassingBaller.transform.position, attackBaller.transform.position);
            float distance2 = defenseBaller.disBetweenTwoPoints(attackBaller.transform.position, defenseBaller.transform.position);
            float tempCD = distance1 * 0.3f * (1 + (defenseBaller.data.spotScope / 100.0f));
            if (tempCD < 2f)
                tempCD = 2f;
            if (distance2 <= tempCD)
            {
                float rate = UnityEngine.Random.Range(1, 101) / 100.0f;
                float rate1 = CoreGameManager.current.HeadSpotSuccessRate(CoreGameManager.current.lastPassingBaller, defenseBaller, null);
                if (rate <= rate1)
                {
                    stolen = true;
                    attackBaller.isLastHoldingBallerStealed = true;
                }
            }
        }
        return stolen;
    }

    /// <summary>
    /// Each side's cost is the opponent's compete over its own, times 10% of the opponent's
    /// hpValue. For example, with attacker compete 50 and hp 60 against defender compete 100 and hp
    /// 80, the attacker pays 100/50 × 8 = 16 and the defender pays 50/100 × 6 = 3.
    /// </summary>
    protected void ConsumeEnergy(Baller defenderBaller, Baller attackBaller)
    {
        float baseValue = 0.1f;
        //突破
        float atompetcompute = attackBaller.dataRevise.compete;
        //盯防
        float superintendcompute = defenderBaller.dataRevise.compete;
        //突破基础消耗
        float atompetConsume = attackBaller.hpValue * baseValue;
        //盯防基础消耗
        float superintendConsume = defenderBaller.hpValue * baseValue;
        //突破
        float tempConsumatompetValue = superintendcompute / atompetcompute * superintendConsume;
        //盯防
        float tempConsumesuperintendValue = atompetcompute / superintendcompute * atompetConsume;

        attackBaller.consumeEnergy(tempConsumatompetValue, true);
        defenderBaller.consumeEnergy(tempConsumesuperintendValue, true);
    }


    // 头球对抗计算
    protected float headSuccessRate(Baller currentBaller, Baller lastHoldingBaller)
    {
        // Half the attacker-to-defender header ratio, scaled by the attacker's strive bonus over
        // the defender's. Equal headers and strive give 0.5. A header of 120 against 80, with 20%
        // against 0% strive, gives 0.75 × 1.2 = 0.9. At 1 or above, the attacker wins every roll.
        float baseRatio = (lastHoldingBaller.dataRevise.header / currentBaller.dataRevise.header) / 2.0f;

        float attackStriveRate = lastHoldingBaller.data.striveHeadballPer / 100.0f;
        float defendStriveRate = currentBaller.data.striveHeadballPer / 100.0f;
        float result = baseRatio * (1.0f + attackStriveRate) / (1.0f + defendStriveRate);
        return result;
    }

    // 预测目标球员的接球位置
    protected Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
    {
        // Leads the receiver by 0.1 s of their Rigidbody velocity.
        return nextBaller.transform.position + nextBaller.GetComponent<Rigidbody>().velocity * 0.1f;
    }

    protected void executePass(Baller currentBaller, Football football, Baller nextBaller)
    {
        // With no receiver, or with the defender as receiver, passPosition keeps its previous
        // value.
        if (null != nextBaller && ( nextBaller != currentBaller))
        {
            passPosition = GenerateBallNewPosition(currentBaller, football, nextBaller);
        }

        var targetPosition = passPosition;
        // Passes of 20 m or more are shortened to a random 15–20 m along the same horizontal line
        // from the ball, at the target's height. For example, a target 30 m away ends up 15–20 m
        // out.
        if (currentBaller.disBetweenTwoPoints(football.transform.position, targetPosition) >= 20)
        {
            Vector3 shortTargetPosition = football.transform.position;
            shortTargetPosition.y = targetPosition.y;

            var dir = targetPosition - shortTargetPosition;
            var normalizedDir = dir.normalized;
            var randomDistance = Random.Range(15f, 20f);
            targetPosition = shortTargetPosition + normalizedDir * randomDistance;
        }
                
        CMM.current.playCommentary("_27by_tackle2", 2);
        CMM.current.playCommentary("_39head_clear", 2);
        CMM.current.playCommentary("_16___", 2);

        // isSkill is false from the constructor and nothing here changes it, so this class passes
        // with HeadDuel.
        if (isSkill)
            currentBaller.passBall(targetPosition, nextBaller, PassType.HeadPass);
        else
            currentBaller.passBall(targetPosition, nextBaller, PassType.HeadDuel);

        CMM.current.playSoundEffect("Audio/headShoot");

    }

    /// <summary>
    /// Skips index 0. The first pass keeps teammates with a smaller absolute z than the defender
    /// and a z gap strictly between 5 and 15; for example, a defender at z −30 accepts a teammate
    /// at −20. If that finds none, a second pass drops the gap limits and fills the still-empty
    /// buffer. A random candidate is picked, and the defender itself is returned when both passes
    /// are empty.
    /// </summary>
    protected Baller findPassedBaller(Baller currentBaller)
    {
        Baller passBaller = currentBaller;//备选球员
        tempBallers1.Clear();
        for (int i = 1; i < currentBaller.team.ballers.Length; i++)
        {
            var baller = currentBaller.team.ballers[i];
            if (baller != currentBaller
                && (Mathf.Abs(baller.transform.position.z) < Mathf.Abs(currentBaller.transform.position.z)) //本方后场,
                && (Mathf.Abs(baller.transform.position.z - currentBaller.transform.position.z) > 5) //有一定安全距离
                && (Mathf.Abs(baller.transform.position.z - currentBaller.transform.position.z) < 15) //不能太远(因为取角后会长传禁区，所以禁区内的安全距离为15)
                 )
            {
                tempBallers1.Add(baller);
            }
        }
        if (tempBallers1.Count > 0)
        {
            var canPassBallers = tempBallers1.ToArray();
            var passBallerIndex = CCMath.RandaomA_B(0, canPassBallers.Length);
            passBaller = canPassBallers[passBallerIndex];
        }
        else
        {
            // 第二种情况：只要本方后场即可
            for (int i = 1; i < currentBaller.team.ballers.Length; i++)
            {
                var baller = currentBaller.team.ballers[i];
                if (baller != currentBaller
                    && (Mathf.Abs(baller.transform.position.z) < Mathf.Abs(currentBaller.transform.position.z))) //本方后场,
                {
                    tempBallers1.Add(baller);
                }
            }
            if (tempBallers1.Count > 0)
            {
                var canPassBallers = tempBallers1.ToArray();
                var passBallerIndex = CCMath.RandaomA_B(0, canPassBallers.Length);
                passBaller = canPassBallers[passBallerIndex];
            }
        }

        return passBaller;
    }

    protected virtual void playSoundAndFXEffect(Baller currentBaller)
    {
        // Integer Random.Range(1, 3) yields 1 or 2, picking one of two kick sounds at full volume.
        int index = UnityEngine.Random.Range(1, 3);
        CMM.current.soundEffect.volume = 1.0f;
        if (index == 1)
        {
            CMM.current.playSoundEffect("Audio/_21KickBall1");
        }
        else
        {
            CMM.current.playSoundEffect("Audio/_21KickBall2");
        }
    }

    /// <summary>
    /// Restores root motion, the body collider and the temporary velocity, and clears the team's
    /// currentHeadingDefenseBaller slot.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.useRootMotionBySkill = false;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.resetTempVelocity();

        currentBaller.team.currentHeadingDefenseBaller = null;
    }
}
