/*
 * Drives a ball carrier's dribble toward a computed target point during normal play and three
 * training match states, and ends it as soon as a block tackle, shot or pass becomes possible.
 * execute first runs exePassive and reset, then sets targetPos with getTarget. It next places the
 * ball ahead of the player through resetTriggerPosition and starts the dribble animation, which
 * supplies dribblingTimeLimit. After that it loops once per end of frame, moving the player,
 * playing commentary and draining energy. Both ways the loop can end go through stopThisAi, which
 * undoes what reset changed and records the exit time.
 */
using System.Collections;
using UnityEngine;
using System;
using UniLinq;

//! 射门时长传球带球AI
public class PRIVORADribblingAIForLongPassBall : PRIVORAHoldingBallAI
{
    protected const float sqr_slow_distance = 10f * 10f;
    /// <summary>
    /// Used as a plain length: compared with disBetweenTwoPoints against the attacked goal-line
    /// centre in canBlockTackle, and as the 20-unit forward step for wide players in getTarget.
    /// </summary>
    protected const float sqr_stop_distance = 20f;

    /// <summary>
    /// getTarget sets this to the player's max velocity, and the dribble loop then overwrites it
    /// with a fixed 6.4 on every frame.
    /// </summary>
    protected float currentVelocity = 0f;
    /// <summary>
    /// Time dribbled in the current run, copied to currentBaller.dribllingTime; zeroed at the start
    /// of execute and in stopThisAi.
    /// </summary>
    protected float dribblingTime_ = 0f;
    protected float trunAngle = 0;
    protected int countTotal;
	//! 上次判定射门时间
	//! 控制每0.2秒做一次射门判定
	protected float lastThinkShootTime = 0;
    /// <summary>
    /// Only ever cleared, in executeJoinReceiveAction.
    /// </summary>
    private bool stopJoinReceive = false;
    bool isLastOne = false;
    bool isCutIn = false;
    private bool isExe8m = false;//是否执行8米开球

    //! 带球时间上限
    protected float dribblingTimeLimit = 100;

    //! 如果Z轴值大于maxZ，那么拉回中间 避免被推到死角一带
    protected float limitZ = 35;

    //! 目标点
    protected Vector3 targetPos = Vector3.zero;

    public PRIVORADribblingAIForLongPassBall()
    {
        ratio = 0.132f;
        priority = DFCAIPriority.Low;
        // Raises the level set by the base constructor by one rather than assigning it.
        level++;
        param = PRIVORAAnimatorParam.Dribbling;
        colorButton = 4;
        
    }

    /// <summary>
    /// In the three training states only baseReady decides; otherwise the match must be in Normal
    /// state and baseReady must also pass.
    /// </summary>
    protected override bool ready(PRIVORABaller currentBaller)
    {
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass
            || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter
            || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall)
        {
            //只在训练时执行
            return baseReady(currentBaller);
        }
        return PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal && baseReady(currentBaller);
    }

    /// <summary>
    /// Apart from the goalkeeper exclusion, it requires isMatchNormal and that the game's
    /// possessing baller is this player.
    /// </summary>
    protected override bool think(PRIVORABaller currentBaller)
    {
		// 门将不执行此AI

        if (currentBaller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK) return false;
        /**
         * 球员状态
         *
         *  判定球员持球
         */
        return isMatchNormal() && PRIVORACoreGameManager.current.possessingBaller == currentBaller;
    }

    /**
     * 判定球员带球抢断
     * @return 判定抢断条件满足为true
     */
    protected bool canBlockTackle(PRIVORABaller currentBaller)
    {
        float mAngleMax = 60f;		//持球者与防守者夹角小于60度
        float CloseDis = 3.0f;		//持球者与防守者距离至少小于多少，单位米
        float MidDis = 1.5f;		//持球者与防守者距离至少小于多少，单位米
        float NearDis = 0.5f;		//持球者与防守者距离至少小于多少，单位米
        float sideLineLimit = 5.0f;         //台边限制距离
        var wallLimit = sqr_stop_distance;         //小禁区限制
        // Early rejections: within 5 units of a touchline or goal line, no recorded defender, too
        // close to the attacked goal-line centre, already past the defender, or the same defender
        // again after more than two blocks.
        if ((DFCGM.current.field.Width * 0.5f - Mathf.Abs(currentBaller.transform.position.x)) < sideLineLimit) return false;
        if ((DFCGM.current.field.Length * 0.5f - Mathf.Abs(currentBaller.transform.position.z)) < sideLineLimit) return false;

        PRIVORABaller lastBall = currentBaller.lastDefenseBaller;
        if (lastBall == null)
            return false;
        // Sign of the opponent goal's z, +1 or -1, so the point below is the centre of the goal
        // line being attacked.
        float posY = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0, 0, posY * DFCGM.current.field.Length * 0.5f)) < wallLimit) return false;
        // Multiplying by attackForward.z turns "further upfield" into one comparison for both
        // directions. E.g. attacking -z at z=-20 with the defender at z=-15 gives 20 > 15, so the
        // carrier is already past him and no block occurs.
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > lastBall.transform.position.z * currentBaller.team.attackForward.z) return false;
        // Once more than two blocks have happened and the defender is the same one recorded last
        // time, that defender cannot trigger another.
        if (currentBaller.blockTackleNum > 2 && lastBall == currentBaller.lastLastDefenseBaller) return false;
        if (lastBall != null)
        {
            float getDis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastBall.transform.position);

            Vector3 vec1 = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
            Vector3 vec2 = lastBall.transform.position - currentBaller.transform.position;
            // Angle in degrees between the line to the opponent goal and the line to the defender;
            // a small angle means the defender stands between the carrier and the goal.
            float angle = Vector3.Angle(vec1.normalized, vec2.normalized);
            bool isBlocked = false;

            // The first block in a sequence needs only a distance of at most 3. Later blocks also
            // need an angle of at most 60 degrees. The two later bands meet at 1.5, so a block at
            // 1.5 units and 40 degrees passes, while one at 0.3 units fails both.
            if (currentBaller.blockTackleNum == 0)
            {
                if (getDis <= CloseDis)
                {
                    isBlocked = true;
                }
            }
            else
            {
                if (getDis >= MidDis && getDis <= CloseDis && Mathf.Abs(angle) <= mAngleMax)//第2、3次
                {
                    isBlocked = true;
                }
                if (getDis >= NearDis && getDis <= MidDis && Mathf.Abs(angle) <= mAngleMax)//第4、5、6次
                {
                    isBlocked = true;
                }
            }
            if (isBlocked)
            {
                return true;
            }
        }

        return false;
    }

    /**
     * 判定球员带球射门可行性
     * @return 满足射门条件为true
     */
    protected bool canShoot(PRIVORABaller currentBaller)
    {
        //大于0.2秒才执行一次判断
		if (Time.time - lastThinkShootTime > 0.2f)
		{
			// The timestamp advances only when a check actually runs, so between checks this
			// returns false even if a shot has become possible.
			lastThinkShootTime = Time.time;
			// Only for auto-play or teamB; for anyone else the short-circuit means
			// canDribblingShoot is never called.
			return ((PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay 
                || currentBaller.team == PRIVORACoreGameManager.current.teamB) 
                && currentBaller.canDribblingShoot());
		}
		
		return false;
    }


    /**
     * 判定球员带球传球可行性
     * @return 满足传球条件为true
     */
    protected bool canPass(PRIVORABaller currentBaller)
    {
        // Same team and mode gate as canShoot, but evaluated on every call with no 0.2 s throttle.
        return ((PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay 
            || currentBaller.team == PRIVORACoreGameManager.current.teamB) 
            && currentBaller.canDribblingPass(currentBaller));
    }
    
    /// <summary>
    /// Returns true only if the player can turn and the horizontal angle between facing and the
    /// direction to newPositionForBall is at least 45 degrees, e.g. a ball target 90 degrees to the
    /// side.
    /// </summary>
    private bool needJoinReceiveAction(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        //无法转身，直接执行重置流程
        if (!currentBaller.canDribblingTurn())
        {
            return false;
        }
        var dirForward = currentBaller.transform.forward.normalized;
        var dirNext = (newPositionForBall - currentBaller.transform.position).normalized;
        // y is zeroed after normalizing; Vector3.Angle ignores length, so only the horizontal
        // directions matter.
        dirForward.y = 0;
        dirNext.y = 0;
        //执行转身时，计算转身后带球位移超界的情况
        //旋转，反方向，范围在坐标一下
        if (Vector3.Angle(dirForward, dirNext) < 45)
            return false;
        return true;
    }
    private IEnumerator executeJoinReceiveAction(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        // Clears stopJoinReceive and ends at once, without waiting a frame.
        stopJoinReceive = false;
        yield break;
    }
    //带球AI的具体实现
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Cleared here and set again only when the dribble ends in a block tackle.
        currentBaller.isDribblingThinkOK = false;
        // Order matters: reset disables the body collider that stopThisAi later re-enables, and
        // getTarget must set targetPos before resetTriggerPosition places the ball toward it.
        exePassive(currentBaller);
        reset(currentBaller);
        dribblingTime_ = 0f;
        currentBaller.dribllingTime = dribblingTime_;
        
        targetPos = getTarget(currentBaller);
		
        if(currentBaller.data.id == 90041)
        {
            // For this data id the target becomes straight up the field at the player's current x,
            // at z=55.
            targetPos = new Vector3(currentBaller.transform.position.x, 0, 55);
        }
		
        // Clamps a below-ground target to y 0 and logs it.
        if (targetPos.y < 0) {
            targetPos.y = 0;
            Debug.LogError($"this.targetPos:{this.targetPos}");
        }
        // 重置足球轨迹
        resetTriggerPosition(currentBaller);
        // When more than heartTime seconds have passed since the last receive, restarts that timer
        // and draws a new random heartTime.
        if (Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime)
        {
            currentBaller.lastReceiveBallTime = Time.time;
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }

        currentBaller.resetTempVelocity();
        // Velocity is reset and one frame end passes before the dribble animation starts.
        yield return new WaitForEndOfFrame();
        currentBaller.useRootMotionBySkill = false;
        // The animation controller returns dribblingTimeLimit through the out parameter, replacing
        // the field's initial 100.
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
        var football = PRIVORACoreGameManager.current.football;
        // The loop continues while the state allows it, the player is at least 0.4 units from
        // targetPos (compared squared), the time limit is not reached, the ball collider is
        // disabled, this player still possesses the ball and stopAI is not set.
        while ((PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal
                 || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass
                 || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter
                 || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall)
                && (targetPos - currentBaller.transform.position).sqrMagnitude >= .4f * .4f
                && dribblingTime_ < dribblingTimeLimit
                && !PRIVORACoreGameManager.current.football.GetComponent<Collider>().enabled
                && PRIVORACoreGameManager.current.possessingBaller == currentBaller
                && !currentBaller.stopAI)
        {
            bool isBlock = false;
            bool isShoot = false;
            bool isPass = false;

            // All three checks run on every frame, so canShoot advances its 0.2 s timer even when
            // a block is also found.
            isBlock = canBlockTackle(currentBaller);

            isShoot = canShoot(currentBaller);

            isPass = canPass(currentBaller);

            //有其中一个条件成立的结果
            if (isBlock || isShoot || isPass)
            {
                // On any of the three outcomes the dribble stops at once; a block or a pass leaves
                // a flag on the player for later AIs, while a shot sets no flag here.
                PRIVORACoreGameManager.current.lastPossessingBaller = null;
                stopThisAi(currentBaller);
                if (isBlock)
                {
                    // A different defender from last time restarts the block count.
                    if (currentBaller.lastDefenseBaller != currentBaller.lastLastDefenseBaller)
                        currentBaller.blockTackleNum = 0;

                    currentBaller.lastLastDefenseBaller = currentBaller.lastDefenseBaller;
                    currentBaller.isDribblingThinkOK = true;
					// Integer Random.Range excludes its upper bound, so the value is 1 to 6.
					currentBaller.blockTackleRandomNumber = UnityEngine.Random.Range(1,7);
                }

                if (isPass)
                {
                    currentBaller.isDribblingThinkPassOK = true;
                }

                yield break;
            }
            // Players with isXiaoFeiXia above zero are retargeted to the opponent goal centre,
            // overriding getTarget.
            if (currentBaller.data.isXiaoFeiXia > 0 && targetPos != currentBaller.theOtherTeam.goalmouthCenterPoint)
                targetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
            // Accumulates the game's own deltaTime, so dribblingTimeLimit is measured in those
            // units.
            dribblingTime_ += CMM.current.deltaTime;
            currentBaller.dribllingTime = dribblingTime_;
            if (PRIVORACoreGameManager.current.teamA == currentBaller.team)
            {
                var ballerPosX = currentBaller.transform.position.x;
                var ballerPosZ = currentBaller.transform.position.z;
                //持球在中线起球
                if (Mathf.Abs(ballerPosZ - 0) <= 0.5f
                    || Mathf.Abs(ballerPosZ - (+10)) <= 0.5f
                    || Mathf.Abs(ballerPosZ - (+20)) <= 0.5f
                    || Mathf.Abs(ballerPosZ - (+30)) <= 0.5f)
                {
                    int randomValue = UnityEngine.Random.Range(0, 100);
                    // Lanes: x < -14 is left, -14 to 14 is middle and x > 14 is right, so x = 14
                    // counts as middle.
                    if (ballerPosX < -14f)
                    {//左路
                        CMM.current.playCommentary("_17take_ball_left", 2);
                    }
                    else if (ballerPosX <= 14)
                    {//中路
                        CMM.current.playCommentary("_18take_ball_mid", 2);
                    }
                    else if (ballerPosX > 14f)
                    {//右路
                        CMM.current.playCommentary("_19take_ball_right", 2);
                    }
                    // Random.Range(1,3) yields 1 or 2, choosing between two follow-up clips.
                    CMM.current.playCommentary("_20___" + UnityEngine.Random.Range(1,3), 2);
                }
            }
            currentBaller.isNormalDribbling = true;
            
            currentVelocity = 6.4f;

            currentBaller.ForwardTo(targetPos, currentVelocity, targetPos);

            // The goal check is enabled once the ball reaches |z| ≥ 52.5.
            if (Mathf.Abs(football.transform.position.z) >= 52.5f)
                football.openGoalCheck();

            // No energy drain while the game is paused, or while the recorded defender is
            // force-snatching.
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
        // Reached when any loop condition fails.
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// Checks each opposing player other than their goalkeeper. If none stands further along the
    /// attack direction than the carrier, it tries the "SinglePoleAICondition" passive skill. E.g.
    /// attacking +z from z=30 with all opponents below z=30, singlePole stays true; an opponent at
    /// exactly z=30 does not count as ahead.
    /// </summary>
    protected virtual void exePassive(PRIVORABaller currentBaller)
    {
        float minDistanse = float.MaxValue; //离自己最近的对手的距离
        bool singlePole = true;             //是单极化
        PRIVORABaller otherBaller = null;
        int dot = currentBaller.team.attackForward.z > 0 ? 1 : -1;
        for (int i = 0, len = currentBaller.theOtherTeam.ballers.Length; i < len; i++)
        {
            otherBaller = currentBaller.theOtherTeam.ballers[i];
            if (otherBaller != currentBaller.theOtherTeam.GKBaller && otherBaller != currentBaller)
            {
                // && binds tighter than ||, so this is two complete direction-specific tests.
                if (dot == +1 && otherBaller.transform.position.z > currentBaller.transform.position.z || dot == -1 && otherBaller.transform.position.z < currentBaller.transform.position.z)
                {
                    singlePole = false;
                }
                var distance = Vector3.Distance(currentBaller.transform.position, otherBaller.transform.position);
                if (distance < minDistanse)
                {
                    minDistanse = distance;
                }
            }
        }

        if (singlePole)
        {
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
        }
    }

    //! 停止这个AI
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Undoes reset and the dribble: zero velocity, stop the dribble animation, clear the timer
        // and counter, restore the body collider, and stamp the exit time.
        currentBaller.setTempVelocity(Vector3.zero);

        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();

        dribblingTime_ = 0f;
        currentBaller.dribllingTime = dribblingTime_;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        countTotal = 0;

        currentBaller.lastExitDribblingAITime = Time.time; //记录当前退出时间
    }

    //! 重置球员状态
    protected virtual void reset(PRIVORABaller currentBaller)
    {
        // The body collider stays off for the whole dribble; stopThisAi turns it back on.
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.isHeadIKEnabled = false;
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        // Only rotation is frozen, so position remains free for the movement calls.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }

    //! 机器人的移动目标点
    public virtual Vector3 moveTarget()
    {
        // The same targetPos the dribble loop steers toward.
        return targetPos;
    }

    protected virtual Vector3 GenerateBallNewPosition(PRIVORABaller baller, PRIVORAFootball football)
    {
        // Delegates to the baller's own next attack position with argument 0.
        var nextAttackPosition = baller.generateBallNextAttackPosition(0);

        return nextAttackPosition;
    }

    //! 足球前进一小步 修改偏移量
    protected virtual void ResetFootballPos(PRIVORABaller currentBaller, Vector3 target, PRIVORAFootball footBall)
    {
        // Puts the ball 0.31 units in front of the carrier toward target, at a random height from
        // 0.12 to 0.13; nothing moves while paused. If target equals the carrier's position, the
        // normalized direction is zero and the ball lands on the carrier.
        if (Time.timeScale != 0)
        {
            Vector3 onlineMoveBallerPosition = currentBaller.transform.position + 0.31f * (target - currentBaller.transform.position).normalized;
            float distanceY = UnityEngine.Random.Range(0.12f, 0.13f);
            onlineMoveBallerPosition.y = distanceY;
            footBall.transform.position = onlineMoveBallerPosition;
        }
    }

    //! 得到下一次带球的坐标
    protected virtual Vector3 getTarget(PRIVORABaller currentBaller)
    {
        float x = 0f;

        // _z is half the pitch length; d is +1 or -1 for the side of the opponent goal.
        float _z = DFCGM.current.field.Length / 2f;
        float d = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        // Side effect: sets currentVelocity.
        currentVelocity = currentBaller.getMaxVelocity();

        float dot = currentBaller.team.attackForward.z;

        // Teammates sharing this player's formation position, sorted left to right by table x;
        // index is this player's slot, the first entry with an equal x, or 0 if none matches.
        PRIVORABaller[] sorted_baller = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();
        var length = sorted_baller.Length;
        var index = 0;
        for (int i = 0; i < sorted_baller.Length; i++)
        {
            if (currentBaller.tableFormationPosition.x == sorted_baller[i].tableFormationPosition.x)
            {
                index = i;
                break;
            }
        }

        // Splits the attack scope width into one slice per such player and picks x inside this
        // player's slice. E.g. X1=-30, X2=30, three players and dot=1 give a width of 20, so index
        // 1 picks x in [-10, 10].
        float minValueX = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / length * dot;
        float minUseValueX = currentBaller.attackScope.X1 * dot + minValueX * index;
        float maxUseValueX = currentBaller.attackScope.X1 * dot + minValueX * (index + 1);
        x = UnityEngine.Random.Range(minUseValueX, maxUseValueX);

        // Default depth is the scope's Y1 plus a fixed offset, signed by the attack direction.
        float minUseValueZ = (currentBaller.attackScope.Y1 + 55.384617f) * dot;
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
        {
            // Central players already within 0.5 of that depth aim at the centre, half a unit
            // beyond the attacked goal line.
            var _predictZ = Mathf.Abs(currentBaller.transform.position.z);
            var _gkZ = Mathf.Abs(minUseValueZ);
            if (_predictZ >= _gkZ - 0.5f)
            {
                x = 0;
                minUseValueZ = (_z + 0.5f) * d;
            }
        }
        else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW)
        {
            // Wide players take the outer third of the scope: left positions the first third and
            // right positions the last. Both branches replace the values set just above.
            float m_valueX = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / 3;
            float m_minUseValueX = currentBaller.attackScope.X1 * dot + m_valueX * 2 * dot;
            float m_maxUseValueX = currentBaller.attackScope.X1 * dot + m_valueX * 3 * dot;
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW)
            {
                m_minUseValueX = currentBaller.attackScope.X1 * dot;
                m_maxUseValueX = currentBaller.attackScope.X1 * dot + m_valueX * 1 * dot;
            }
            else
            {
                m_minUseValueX = currentBaller.attackScope.X1 * dot + m_valueX * 2 * dot;
                m_maxUseValueX = currentBaller.attackScope.X1 * dot + m_valueX * 3 * dot;
            }

            x = UnityEngine.Random.Range(m_minUseValueX, m_maxUseValueX);
            // Twenty units further toward goal, capped 4 short of the goal line. E.g. with d=1 and
            // half length 52.5, z=10 gives min(30, 48.5) = 30, and z=40 gives 48.5.
            minUseValueZ = Mathf.Min((currentBaller.transform.position.z + sqr_stop_distance * d) * d, _z - 4) * d;
        }

        // Uses the carrier's current x, not the target x. Off the centre strip (|x| ≥ 4), targets
        // beyond ±52 are pulled to ±51. With half length 52.5, a central target of 53 becomes 51
        // for a player at x=6 but stays 53 at x=2.
        if (Mathf.Abs(currentBaller.transform.position.x) >= 4)
        {
            if (minUseValueZ >= 52)
            {
                minUseValueZ = 51;
            }
            else if (minUseValueZ <= -52)
            {
                minUseValueZ = -51;
            }
        }
        return new Vector3(x, 0f, minUseValueZ);
    }

    //! 带球体力消耗
    protected virtual void ConsumeEnergy(PRIVORABaller currentBaller)
    {
        bool opponent2Self = false;
        /*
        y=-0.84x^2+1.76x+0.08 : 0-30km/h
        */
        // 体力消耗  
        float a = -0.84f;
        float b = 1.76f;
        float c = 0.08f;

        float d = 0.66f;
        float e = 0.14f;
        float _M = PRIVORACoreGameManager.current.getTimeDynamicFactor();
        int s = Application.targetFrameRate;
        float speed = currentBaller.dataRevise.speed;
        int steps = currentBaller.data.steps;
        // A step count of -99 is treated as zero.
        if (steps == -99)
            steps = 0;

        // Per-frame drain: the quadratic in speed/10000, scaled by 0.66+0.14*steps and by
        // 2700/(M*targetFrameRate), then by 0.33. E.g. speed 5000, steps 0, M 1 and 60 fps give
        // 0.75*0.66*45*0.33 ≈ 7.35.
        float p = (Mathf.Pow(speed / 10000, 2) * a + (speed / 10000) * b + c) * (d + e * steps) * (2700 / (_M * s));
        p *= 0.33f;

        currentBaller.consumeEnergy(p, opponent2Self);
    }

    //! 抢断控球
    protected virtual void ConsumeEnergyConflict(PRIVORABaller currentBaller)
    {
        // Both players are charged with opponent2Self true: the carrier by the defender's compete,
        // and the recorded defender by the amount computed from currentBaller.
        bool opponent2Self = true;
       
        float pHolding = caculateHoldingBallerHP(currentBaller);
        float pDefender = caculateDefenderBallerHP(currentBaller);

        currentBaller.consumeEnergy(pHolding*1, opponent2Self);

        PRIVORABaller defenderBaller = currentBaller.lastDefenseBaller;
        if (defenderBaller)
        {
            defenderBaller.consumeEnergy(pDefender*1, opponent2Self);
        }
    }

    /// <summary>
    /// Returns 0 without a recorded defender, otherwise 8% of that defender's compete, e.g. compete
    /// 50 costs 4.
    /// </summary>
    protected virtual float caculateHoldingBallerHP(PRIVORABaller currentBaller)
    {
        PRIVORABaller defenderBaller = currentBaller.lastDefenseBaller;
        if (defenderBaller == null)
        {
            return 0;
        }
        float cp = defenderBaller.dataRevise.compete;
        float mValue = 0.08f;
        return cp * mValue;
    }

    protected virtual float caculateDefenderBallerHP(PRIVORABaller currentBaller)
    {
        // Reads compete from currentBaller itself, so the defender's charge in
        // ConsumeEnergyConflict scales with the carrier's compete.
        PRIVORABaller defenderBaller = currentBaller;
        if (defenderBaller == null)
        {
            return 0;
        }
        float cp = defenderBaller.dataRevise.compete;
        float mValue = 0.08f;
        return cp * mValue;
    }

    protected virtual Vector3 generateNewPoint(float xOffsetAngle, float yOffsetAngle, float distance)
    {
        // Adds the given pitch and yaw offsets to this component's own rotation and steps distance
        // along the result; y is mirrored so it is never negative.
        Quaternion mOffsetRot = Quaternion.Euler(
            transform.rotation.eulerAngles.x + xOffsetAngle,
            transform.rotation.eulerAngles.y + yOffsetAngle,
            transform.rotation.eulerAngles.z);
        Vector3 pos = transform.position + mOffsetRot * Vector3.forward * distance;
        //防止Y坐标为负值
        pos = new Vector3(pos.x, Mathf.Abs(pos.y), pos.z);
        return pos;
    }

    //! 下一次行为的AI改为可执行状态
    protected void exeActionAI(PRIVORABaller baller, string className)
    {
        // A null or destroyed baller is ignored. If isShowBlockTackleUnionReceiveAI passes, the
        // named AI is marked ReadyForExecuting unless it is already executing.
        if (!baller)
            return;
        if (baller.isShowBlockTackleUnionReceiveAI(baller))
        {
            var AI = baller.getPriorityAI(className);
            if (AI != null && AI.executeState != DFCAIExecuteState.Executing)
            {
                AI.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }
    protected void exeSelfActionAI(PRIVORABaller baller, string className)
    {
        if (!baller)
            return;
        // Same as exeActionAI, but gated by isSkillShootWithBaller.
        if (baller.isSkillShootWithBaller(baller))
        {
            var AI = baller.getPriorityAI(className);
            if (AI != null && AI.executeState != DFCAIExecuteState.Executing)
            {
                AI.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }

    //! 重设足球移动路线
    public virtual void resetTriggerPosition(PRIVORABaller currentBaller)
    {
        // Places the ball toward the current targetPos, records that spot at ground level as
        // triggerPosition, and restarts daiqiuT and countTotal.
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;
        ResetFootballPos(currentBaller, targetPos, football);
        currentBaller.triggerPosition = football.transform.position;
        currentBaller.triggerPosition.y = 0;
        currentBaller.daiqiuT = 0;
        countTotal = 0;
    }
}
