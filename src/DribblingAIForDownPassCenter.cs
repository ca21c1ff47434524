/*
 * Runs a ball carrier's dribble, in normal play and in a few training match states. ready and
 * think decide when it may start. execute is a coroutine: it prepares the baller, picks a
 * destination with getTarget, places the ball, starts the dribble animation, and then loops once
 * per frame. Each frame it first checks whether to break off for a block tackle, a shot or a pass,
 * then steers toward targetPos and drains stamina. The loop ends when the carrier is within 4
 * units of the target, the time limit runs out, possession or match state changes, the ball
 * collider turns on, or stopAI is set. stopThisAi then undoes the flags that reset set. targetPos,
 * dribblingTime_, lastThinkShootTime and countTotal live on the instance and carry over between
 * runs.
 */
using UniLinq;
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Dribbling . Dribbling AI.
/// 带球的AI基类
/// </summary>
public class DribblingAIForDownPassCenter : HoldingBallAI
{
    /// <summary>
    /// The target position.
    /// </summary>
    protected Vector3 targetPos = Vector3.zero;

    /// <summary>
    /// Replaced in execute by the out value of playDaiQiu, so 100 only holds until the first run;
    /// the loop keeps going only while dribblingTime_ stays below it.
    /// </summary>
    protected float dribblingTimeLimit = 100f;

    protected float limitZ = 35f;
    #region constant
    /// <summary>
    /// slow distance means : you speed down runing when the distance between your position and target position.is closed than this const
    /// </summary>
    protected const float sqr_slow_distance = 100;
    /// <summary>
    /// stop distance means: if the distance between your posiont and target position is closed than this const, it means you should stop running.
    /// </summary>
    protected const float sqr_stop_distance = (2 * 2) * 5;
    #endregion constant

    #region logical variables
    /// <summary>
    /// Gets or sets the current velocity.
    /// </summary>
    /// <value>The current velocity.</value>
    protected float currentVelocity;
    /// <summary>
    /// Gets or sets the dribblingTime_.
    /// </summary>
    /// <value>The dribblingTime_.</value>
    protected float dribblingTime_;
    /// <summary>
    /// The trun angle.
    /// </summary>
    protected float trunAngle;
    /// <summary>
    /// The count total.
    /// </summary>
    protected int countTotal;
    /// <summary>
    /// The last think shoot time.
    /// </summary>
    protected float lastThinkShootTime;
    #endregion logical variables


    #region construction function
    /// <summary>
    /// Initializes a new instance of the <see cref="DribblingAI"/> class.
    /// </summary>
    public DribblingAIForDownPassCenter()
    {
        // The base constructor runs first, so level++ adds one to whatever value the base class
        // gave it rather than setting a fixed level.
        ratio = 0.132f;
        priority = AIPriority.Low;
        level++;
        param = AnimatorParam.Dribbling;
        colorButton = 4;
    }
    #endregion construction function

    /// <summary>
    /// Ready the specified currentBaller.
    /// </summary>
    /// <returns>The ready.</returns>
    /// <param name="currentBaller">Current baller.</param>
    protected override bool ready(Baller currentBaller)
    {
        // In these three training states only baseReady matters. In every other state the baller
        // must be in Normal play, and baseReady is not even called when the state differs.
        if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass ||
            CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter ||
           CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
        {
            return baseReady(currentBaller);
        }
        return CoreGameManager.current.matchState == MatchState.Normal
            && baseReady(currentBaller);
    }

    /// <summary>
    /// Think the specified currentBaller.
    /// </summary>
    /// <returns>The think.</returns>
    /// <param name="currentBaller">Current baller.</param>
    protected override bool think(Baller currentBaller)
    {
        // A goalkeeper never runs this dribbling AI, whatever the match state.
        if (currentBaller.scopeOfActivities.cardPosition == CardPostion.GK)
            return false;
        // The baller must also be the one the game manager currently records as holding the ball.
        return isMatchNormal() && CoreGameManager.current.possessingBaller == currentBaller;
    }

    // ask if blockTackle can happen

    /// <summary>
    /// Determines whether this instance can block tackle the specified currentBaller.
    /// </summary>
    /// <returns><c>true</c> if this instance can block tackle the specified currentBaller; otherwise, <c>false</c>.</returns>
    /// <param name="currentBaller">Current baller.</param>
    protected bool canBlockTackle(Baller currentBaller)
    {
        // Thresholds for this check: the tackle band is 0.5 to 3 units, split at 1.5, within 60
        // degrees of the goal direction. The field margin is 5 units, and stopDistance takes the
        // constant 20.
        float maxAngle = 60;
        float bsPointOne = 3;
        float bsPointTwo = 1.5f;
        float bsPointThr = .5f;
        float boundary = 5;
        float stopDistance = sqr_stop_distance;

        // Refuses near a touchline. For example, if Width were 68, a carrier at x = 30 is 34 - 30
        // = 4 units from the line, under the 5-unit margin, so the result is false.
        if (GM.current.field.Width * 0.5f - Mathf.Abs(currentBaller.transform.position.x) < boundary)
            return false;
        if (GM.current.field.Length * 0.5f - Mathf.Abs(currentBaller.transform.position.z) < boundary)
            return false;

        var lastDefenseBaller = currentBaller.lastDefenseBaller;
        if (lastDefenseBaller == null)
            return false;

        // tem_goal_z is +1 or -1, the sign of the opponent goal's z, so the next line can build
        // the centre of the opponent's end line at z = ±Length/2.
        float tem_goal_z = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        // No block tackle once the carrier is within stopDistance of that end-line point.
        if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0, 0, tem_goal_z * GM.current.field.Length * 0.5f)) < stopDistance)
            return false;

        // 如果防守球员在持球者身后，也不能停球
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >
            lastDefenseBaller.transform.position.z * currentBaller.team.attackForward.z)
        {
            return false;
        }

        // Once blockTackleNum exceeds 2 against the same defender as last time, that defender can
        // no longer cause another block tackle.
        if (currentBaller.blockTackleNum > 2 && lastDefenseBaller == currentBaller.lastLastDefenseBaller)
            return false;

        if (  lastDefenseBaller != null)
        {
            // tempDis uses the baller's own distance helper, and tempAgn is the unsigned angle in
            // degrees between the direction to goal and the direction to the defender.
            var tempDis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefenseBaller.transform.position);
            var tempAgn = Vector3.Angle((currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position),
                                        (lastDefenseBaller.transform.position - currentBaller.transform.position));
            bool tackle = false;
            // The first contact (counter 0) succeeds anywhere within 3 units, in any direction.
            // Later contacts need 0.5 to 3 units inside 60 degrees. For example, with
            // blockTackleNum 1 and a defender 2 units away at 70 degrees, the result is false.
            if (currentBaller.blockTackleNum == 0)//可停
            {
                if (tempDis <= bsPointOne)
                {
                    tackle = true;
                }
            }
            else//每次停球和抢球区域的大小会发生变化
            {
                if (tempDis <= bsPointOne && tempDis >= bsPointTwo && Mathf.Abs(tempAgn) <= maxAngle)
                {
                    tackle = true;
                }
                if (tempDis <= bsPointTwo && tempDis >= bsPointThr && Mathf.Abs(tempAgn) <= maxAngle)
                {
                    tackle = true;
                }
            }
            if (tackle == true)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether this instance can shoot the specified currentBaller.
    /// </summary>
    /// <returns><c>true</c> if this instance can shoot the specified currentBaller; otherwise, <c>false</c>.</returns>
    /// <param name="currentBaller">Current baller.</param>
    protected bool canShoot(Baller currentBaller)
    {
        // Evaluates at most once every 0.2 seconds and returns false in between. The timestamp is
        // renewed even when the shot is then refused.
        if (Time.time - lastThinkShootTime > 0.2f)
        {
            lastThinkShootTime = Time.time;

			// Automatic shots happen only in AutoPlay, or for teamB's carriers; otherwise the
			// baller's own canDribblingShoot is never asked.
			return (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
                && currentBaller.canDribblingShoot();
        }
        return false;
    }

    /// <summary>
    /// Determines whether this instance can pass the specified currentBaller.
    /// </summary>
    /// <returns><c>true</c> if this instance can pass the specified currentBaller; otherwise, <c>false</c>.</returns>
    /// <param name="currentBaller">Current baller.</param>
    protected bool canPass(Baller currentBaller)
    {
        // Same side rule as canShoot, but with no time throttle, so canDribblingPass is asked
        // every frame.
        return 
			(CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
			&& currentBaller.canDribblingPass(currentBaller);
    }

    bool stopJoinReceive;

    /// <summary>
    /// Determines whether this instance need join receive action the specified currentBaller newPositionForBall.
    /// </summary>
    /// <returns><c>true</c> if this instance need join receive action the specified currentBaller newPositionForBall; otherwise, <c>false</c>.</returns>
    /// <param name="currentBaller">Current baller.</param>
    /// <param name="newPositionForBall">New position for ball.</param>
    private bool needJoinReceiveAction(Baller currentBaller,Vector3 newPositionForBall)
    {
        // Returns true only when the baller can turn and the ball's new position is at least 45
        // degrees off the facing on the ground plane. For example, a ball directly to the side
        // gives 90 degrees, so the result is true.
        if (!currentBaller.canDribblingTurn()) return false;
        Vector3 toForward = currentBaller.transform.forward.normalized;
        Vector3 toBall = (newPositionForBall - currentBaller.transform.position).normalized;
        // y is zeroed after normalizing, which shortens the vectors, but Vector3.Angle does not
        // depend on length, so the angle stays correct.
        toForward.y = 0;
        toBall.y = 0;
        if (Vector3.Angle(toForward, toBall) < 45)
        {
            return false;
        }
        return true;
    }

    bool isLastOne;

    bool isCutIn;

    bool isExe8m;

    /// <summary>
    /// Executes the join receive action.
    /// 
    /// </summary>
    /// <returns>The join receive action.</returns>
    /// <param name="currentBaller">Current baller.</param>
    /// <param name="newPositionForBall">New position for ball.</param>
    private IEnumerator executeJoinReceiveAction(Baller currentBaller, Vector3 newPositionForBall)
    {
        // Clears stopJoinReceive and ends at once without yielding a frame.
        stopJoinReceive = false;
        yield break;
    }


    /// <summary>
    /// Execute the specified currentBaller.
    /// </summary>
    /// <returns>The execute.</returns>
    /// <param name="currentBaller">Current baller.</param>
    protected override IEnumerator execute(Baller currentBaller)
    {
        #region new env instance & invoke doing action 

        // Setup order: clear the think flag, try the passive skill while positions are still those
        // at pickup, then switch the baller into dribbling mode through reset.
        currentBaller.isDribblingThinkOK = false;
        exePassive(currentBaller);
        reset(currentBaller);

        // The timer is mirrored onto the baller each time it changes so that other code can read
        // dribllingTime.
        dribblingTime_ = 0;
        currentBaller.dribllingTime = dribblingTime_;

        // The target is chosen once per run; the loop below may still replace it with the opponent
        // goal centre.
        targetPos = getTarget(currentBaller);

        // For this data id the target becomes x of this component's own transform at z 55, not the
        // carrier's x.
        if (currentBaller.data.id == 90007)
        {
            targetPos = new Vector3(this.transform.position.x, 0, 55);
        }

        // A target below the ground is clamped to y = 0 and logged as an error.
        if (targetPos.y < 0)
        {
            targetPos.y = 0;
            Debug.LogError("this.targetPos:"+ targetPos);
        }
        // Must follow the target choice, because the ball is placed 0.31 units from the baller
        // toward targetPos.
        resetTriggerPosition(currentBaller);

        // Once the current heartTime has elapsed since the last receive time, both are renewed
        // with a fresh random heart time.
        if (Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime)
        {
            currentBaller.lastReceiveBallTime = Time.time;
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }

        currentBaller.resetTempVelocity(0);
        
        // Waits until the end of the frame before root motion is switched off and the dribble
        // animation starts, which also supplies dribblingTimeLimit.
        yield return new WaitForEndOfFrame();
        currentBaller.useRootMotionBySkill = false;
        CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);

        #endregion 

        #region while body

        Football ball = CoreGameManager.current.football;

        while (true)
        {
            // All three checks run every frame before the || test, so canShoot's 0.2-second
            // timestamp advances even when a block tackle already applies.
            bool blockTackle_OK = canBlockTackle(currentBaller);
            bool shoot_OK = canShoot(currentBaller);
            bool pass_ok = canPass(currentBaller);
            if (blockTackle_OK || shoot_OK || pass_ok)
            {
                // The AI is stopped before the flags are set. A block tackle and a pass can both
                // be flagged on the same frame.
                CoreGameManager.current.lastPossessingBaller = null;
                stopThisAi(currentBaller);

                if (blockTackle_OK)
                {
                    // The block tackle counter restarts when the defender differs from the
                    // previous one. Storing lastLastDefenseBaller here is what lets canBlockTackle
                    // detect the repeat case.
                    if (currentBaller.lastDefenseBaller != currentBaller.lastLastDefenseBaller)
                    {
                        currentBaller.blockTackleNum = 0;
                    }
                    currentBaller.lastLastDefenseBaller = currentBaller.lastDefenseBaller;
                    
                    currentBaller.isDribblingThinkOK = true;
                    CoreGameManager.current.footBallAnimatorController.footballController.RecoverFootBallAccurate();
                    // The integer overload of Random.Range excludes its maximum, so the stored
                    // number is 1 to 6.
                    currentBaller.blockTackleRandomNumber = UnityEngine.Random.Range(1, 7);
                }
                if (pass_ok)
                {
                    
                    currentBaller.isDribblingThinkPassOK = true;
                }


                yield break;
            }

            // While isXiaoFeiXia is positive, the destination is forced every frame to the
            // opponent goal centre.
            if (currentBaller.data.isXiaoFeiXia > 0)
            {
                if (this.targetPos != currentBaller.theOtherTeam.goalmouthCenterPoint)
                {
                    this.targetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
                }
            }

            // The timer uses GM's deltaTime, not Time.deltaTime, and it is compared against
            // dribblingTimeLimit at the end of the frame.
            dribblingTime_ += GM.current.deltaTime;
            currentBaller.dribllingTime = dribblingTime_;

            // Editor-only aid: a yellow line from the baller to the target, kept for 0.1 seconds.
            Debug.DrawLine(currentBaller.transform.position, targetPos, Color.yellow, .1f);

            // 队员说话
            // 带球的时候调用
            if (CoreGameManager.current.teamA == currentBaller.team)
            {
                // Commentary is only for teamA, when z is within 0.5 of 0, 10, 20 or 30. x splits
                // left/middle/right at ±14. For example, x = -20 and z = 10.3 plays the left clip,
                // then "_20___1" or "_20___2", since the integer Random.Range(1, 3) gives only 1
                // or 2.
                float tempDistanceX = currentBaller.transform.position.x;
                float tempDistanceZ = currentBaller.transform.position.z;
                if (Mathf.Abs(tempDistanceZ - 0) <= 0.5f || Mathf.Abs(tempDistanceZ - 10) <= 0.5f || Mathf.Abs(tempDistanceZ - 20) <= 0.5f || Mathf.Abs(tempDistanceZ - 30) <= 0.5f)
                {
                    if (tempDistanceX < -14)
                    {
                        CMM.current.playCommentary("_17take_ball_left", 2);
                    }
                    else if (tempDistanceX >= -14 && tempDistanceX <= 14)
                    {
                        CMM.current.playCommentary("_18take_ball_mid", 2);
                    }
                    else if (tempDistanceX > 14)
                    {
                        CMM.current.playCommentary("_19take_ball_right", 2);
                    }
                    CMM.current.playCommentary("_20___" + UnityEngine.Random.Range(1, 3), 2);
                }
            }


            // Set again every frame, so other code that clears it during the dribble is overridden
            // on the next pass.
            currentBaller.isNormalDribbling = true;

            // Speed is the baller's maximum velocity scaled by the shared config factor; it is
            // recomputed each frame, so changes to the factor take effect at once.
            currentVelocity = currentBaller.getMaxVelocity()*GM.current.commonCfg.PlayVelociter;

            currentBaller.ForwardTo(targetPos, currentVelocity, targetPos);
            
            // Within 2 units of ceneterBanEndLine in absolute z, the ball's goal check is opened
            // and the baller's trigger distance is recovered, each frame the condition holds.
            if (Mathf.Abs(ball.transform.position.z) >= CoreGameManager.current.ceneterBanEndLine - 2)
            {
                ball.openGoalCheck();
                currentBaller.RecoverTriggerDis();
            }

            // No stamina is spent while the game is paused, or while the last defender is
            // force-snatching.
            if (Time.timeScale != 0)
            {
                if (currentBaller.lastDefenseBaller == null || (currentBaller.lastDefenseBaller != null && !currentBaller.lastDefenseBaller.isForceSnatch))
                {
                    
                    ConsumeEnergy(currentBaller);
                }
            }


            // The exit conditions are checked after the frame yield. sqrMagnitude >= 16 means the
            // carrier is still at least 4 units from the target.
            yield return new WaitForEndOfFrame();

            if ((CoreGameManager.current.matchState == MatchState.Normal
                 || CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass
                 || CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter) &&
                (targetPos - currentBaller.transform.position).sqrMagnitude >= 16
                && dribblingTime_ < dribblingTimeLimit
                    && (!CoreGameManager.current.football.GetComponent<Collider>().enabled)
                    && CoreGameManager.current.possessingBaller == currentBaller
                    && !currentBaller.stopAI)
            {
                continue;
            }
            // Reached when any continue condition fails; it restores the baller's state and ends
            // the coroutine.
            stopThisAi(currentBaller);
            yield break;
        }
        #endregion
    }

    /// <summary>
    /// Exes the passive.
    /// 前方没有对方球员时,触发技能
    /// </summary>
    /// <param name="currentBaller">Current baller.</param>
    protected virtual void exePassive(Baller currentBaller)
    {
        // min records the nearest opponent distance. Only nerverMeetOther decides whether the
        // passive skill fires.
        var min = float.MaxValue;
        bool nerverMeetOther = true;
        Baller otherOne = null;
        // An attack direction with z exactly 0 counts as -1 here.
        int directorZ =  currentBaller.team.attackForward.z>0?1:-1;
        for (int i = 0; i < currentBaller.theOtherTeam.ballers.Length; i++)
        {
            otherOne = currentBaller.theOtherTeam.ballers[i];
            // The goalkeeper is skipped, so the skill fires when no outfield opponent is ahead of
            // the carrier along the attack direction.
            if (otherOne == currentBaller.theOtherTeam.GKBaller)
                continue;
            if (otherOne==currentBaller)
                continue;
            
            // 判断方向,是否还会遇到对方球员
            if ((directorZ == 1 && otherOne.transform.position.z> currentBaller.transform.position.z) 
                ||
                (directorZ == -1 && otherOne.transform.position.z < currentBaller.transform.position.z))
            {
                nerverMeetOther = false;
            }

            var dist = Vector3.Distance(currentBaller.transform.position, otherOne.transform.position);
            if (dist <min)
            {
                min = dist;
            }
        }

        if (nerverMeetOther)
        {
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
        }
    }

    /// <summary>
    /// 停止AI
    /// Stops AI.
    /// </summary>
    /// <param name="currentBaller">Current baller.</param>
    protected override void stopThisAi(Baller currentBaller)
    {
        // Reverses reset: velocity to zero, dribble animation off, body collider back on, flags
        // cleared. It also records the exit time, which other code can use to space out dribbles.
        currentBaller.setTempVelocity(Vector3.zero);
        CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        dribblingTime_ = 0;
        currentBaller.dribllingTime = dribblingTime_;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isNormalDribbling = false;
        currentBaller.useRootMotionBySkill = false;
        countTotal = 0;
        currentBaller.lastExitDribblingAITime = Time.time;
    }
    /// <summary>
    /// 重置球员状态
    /// </summary>
    /// <param name="currentBaller">Current baller.</param>
    protected virtual void reset(Baller currentBaller)
    {
        // The body collider stays off for the whole dribble; stopThisAi is the place that turns it
        // back on.
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.isHeadIKEnabled = false;
        if (currentBaller.stopTickMoveTo)
            currentBaller.stopTickMoveTo = false;

        //取消位置约束,防止在封堵动画时执行带球AI奔跑,导致球员位置约束使球员而移动
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }

    /// <summary>
    /// Moves the target.
    /// </summary>
    /// <returns>The target.</returns>
    public virtual Vector3 moveTarget()
    {
        // Exposes the current destination, including any replacement made inside the loop.
        return targetPos;
    }
    /// <summary>
    /// Generates the ball new position.
    /// </summary>
    /// <returns>The ball new position.</returns>
    /// <param name="baller">Baller.</param>
    /// <param name="football">Football.</param>
    protected virtual Vector3 GenerateBallNewPosition(Baller baller, Football football)
    {
        // Forwards to the baller with an argument of 0; the football parameter is not consulted.
        return baller.generateBallNextAttackPosition(0f);
    }
    /// <summary>
    /// Resets the football position.
    /// </summary>
    /// <param name="currentBaller">Current baller.</param>
    /// <param name="target">Target.</param>
    /// <param name="footBall">Foot ball.</param>
    protected virtual void ResetFootballPos(Baller currentBaller, Vector3 target, Football footBall)
    {
        // Puts the ball 0.31 units from the baller toward target, at a random height of 0.12 to
        // 0.13. For example, a baller at the origin with target (0,0,10) gives (0, ~0.125, 0.31).
        // If target equals the position, the zero direction leaves the ball at the baller's
        // position. Nothing moves while paused.
        if (Time.timeScale != 0)
        {
            Vector3 newFootballPos = currentBaller.transform.position + 0.31f * (target - currentBaller.transform.position).normalized;
            float heightY = UnityEngine.Random.Range(0.12f, 0.13f);
            newFootballPos.y = heightY;
            footBall.transform.position = newFootballPos;
        }
    }


    /// <summary>
    /// Picks the dribble destination. x comes from the slice of attackScope that belongs to this
    /// baller among teammates of the same card position, or from side thirds for wide roles. z
    /// comes from forbidLine, adjusted per role and clamped near the goal.
    /// </summary>
    protected virtual Vector3 getTarget(Baller currentBaller)
    {
        // multiple is half the field length; goal_multiple is ±1, the sign of the opponent goal's
        // z.
        float multiple = GM.current.field.Length * 0.5f;
        float goal_multiple = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        // Sets currentVelocity as a side effect; the loop in execute overwrites it every frame.
        currentVelocity = currentBaller.getMaxVelocity();
        currentBaller.getMaxVelocity();

        // Multiplies the x ranges so that they are mirrored for a team attacking toward negative
        // z.
        float forwardConverfator = currentBaller.team.attackForward.z;

        //Range Area
        var playersByPosition = currentBaller.team.ballers.Where(a =>a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition)
            .OrderBy(a => a.tableFormationPosition.x);

        //过滤出左中右球员数组
        Baller[] ballerForRanges = playersByPosition.ToArray(); 
        int numberOfSamePosition = ballerForRanges.Length;
        // Index 0 is the default when no teammate's x matches; on a tie in x, the first match in
        // the sorted order wins.
        int indexOfBallers = 0; //记录该角色在数组中的位置
        float rangeA, rangeB;
        for (int i = 0; i < ballerForRanges.Length; i++)
        {
            if (currentBaller.tableFormationPosition.x == ballerForRanges[i].tableFormationPosition.x)
            {
                indexOfBallers = i;
                break;
            }
        }


        // Splits the scope into equal slices, one per same-position teammate. For example, with X1
        // = -30, X2 = 30, three players and forward +1, each slice is 20, so the middle player
        // (index 1) gets -10 to 10.
        float deltaOffsetRanageLen = ((currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / numberOfSamePosition) * forwardConverfator;
        rangeA = currentBaller.attackScope.X1 * forwardConverfator + deltaOffsetRanageLen * indexOfBallers;
        rangeB = currentBaller.attackScope.X1 * forwardConverfator + deltaOffsetRanageLen * (indexOfBallers + 1);

        float destinationX = UnityEngine.Random.Range(rangeA, rangeB);

        //设置禁区范围
        var forbidLine = (currentBaller.attackScope.Y1 + 55.384617f) * forwardConverfator;


        // Central roles keep forbidLine as the destination z until they are within 0.5 of it in
        // absolute z. Then x becomes 0 and z moves just past the opponent end line, for example
        // ±55.5 if Length were 110.
        if (currentBaller.formationPosInfo.cardPosition == CardPostion.CAM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.CB ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.CDM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.CM ||
           currentBaller.formationPosInfo.cardPosition == CardPostion.ST )
        {
            var acceptLineDistance = Mathf.Abs(currentBaller.transform.position.z);
            var forceLineDistance = Mathf.Abs(forbidLine);

            //允许到达的禁区边线距离

            if (acceptLineDistance >= forceLineDistance - .5f)
            {
                // 禁区边缘的y重置为远端的最边
                destinationX = 0;
                forbidLine = (multiple + .5f) * goal_multiple;
            }
        }
        else if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                 currentBaller.formationPosInfo.cardPosition == CardPostion.LM ||
                 currentBaller.formationPosInfo.cardPosition == CardPostion.LW ||
                 currentBaller.formationPosInfo.cardPosition == CardPostion.RB ||
                 currentBaller.formationPosInfo.cardPosition == CardPostion.RM ||
                 currentBaller.formationPosInfo.cardPosition == CardPostion.RW)
        {
            // Wide roles ignore the per-teammate slicing. Left roles take the first third of the
            // scope and right roles the last third. The target z is 20 units ahead of the current
            // z toward goal, capped at half length minus 4. For example, z = 10 and Length 110
            // gives min(30, 51) = 30.
            float delta_X = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / 3f;
            float aa, bb;
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.LM ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.LW)
            {
                aa = currentBaller.attackScope.X1 * forwardConverfator;
                bb = currentBaller.attackScope.X1 * forwardConverfator + delta_X * 1f * forwardConverfator;
            }
            else
            {
                aa = currentBaller.attackScope.X1 * forwardConverfator + delta_X * 2f * forwardConverfator;
                bb = currentBaller.attackScope.X1 * forwardConverfator + delta_X * 3f * forwardConverfator;
            }
            // For an opponent goal at negative z, the z formula flips sign twice. For example, z =
            // -10 gives (-10 - 20) × -1 = 30, then min(30, 51) = 30, times -1 = -30.
            destinationX = UnityEngine.Random.Range(aa, bb);//将X轴的取值范围分成三等分 10~ 30， 0~ 10， -10 ~ 0
            
            //前场人开始前进
            forbidLine = Mathf.Min((currentBaller.transform.position.z + sqr_stop_distance * goal_multiple) * goal_multiple, multiple - 4f) * goal_multiple;
        }
        // A carrier at least 4 units off the centre line has the target z clamped to ±51 whenever
        // it reaches ±52, so only near-central carriers keep a target behind the end line.
        if (Mathf.Abs(currentBaller.transform.position.x) >= 4)
        {
            if (forbidLine >= 52)
                forbidLine = 51;
            else if (forbidLine <= -52)
                forbidLine = -51;
        }
        return new Vector3(destinationX, 0, forbidLine);
    }


    /// <summary>
    /// Consumes the energy.
    /// </summary>
    /// <param name="currentBaller">Current baller.</param>
    protected virtual void ConsumeEnergy(Baller currentBaller)
    {
        //当前球员属性和速度带来的消耗速度
        bool isHoldBallBaller = false;
        // Per-frame drain: a quadratic in speed/10000, times (0.66 + 0.14 × steps), times
        // 2700/(timeFactor × fps), times 0.33. For example, speed 8000, steps 0, timeFactor 1 and
        // 60 fps give 0.9504 × 0.66 × 45 × 0.33 ≈ 9.31.
        float currentSpeedOffset = -0.84f;
        float currentVelocityModulus = 1.76f;
        float currentBaseEnergy = 0.08f;
        float positionFactor = 0.66f;  //公式,消耗速度中省略了速度系数v0
        float stepFactor = 0.14f;
        float timeFactor = CoreGameManager.current.getTimeDynamicFactor();
        int fps = Application.targetFrameRate;
        float currentSpeed = currentBaller.dataRevise.speed;

        var step = currentBaller.data.steps;
        // A steps value of -99 counts as zero extra step cost.
        if (step == -99)
        {
            step = 0;
        }

        float aliveEneryd = (Mathf.Pow(currentSpeed / 10000f, 2) * currentSpeedOffset +
                           currentSpeed / 10000f * currentVelocityModulus +
                           currentBaseEnergy)
            * (positionFactor + stepFactor * step)
            * (2700f / (timeFactor * fps));

        aliveEneryd *= 0.33f;

        currentBaller.consumeEnergy(aliveEneryd, isHoldBallBaller);
    }

    /// <summary>
    /// Consumes the energy conflict.
    /// </summary>
    /// <param name="currentBaller">Current baller.</param>
    protected virtual void ConsumeEnergyConflict(Baller currentBaller)
    {
        // Cross-charge after a block: the holder pays 0.08 times the defender's compete, and the
        // defender pays 0.08 times the holder's. For example, compete 50 costs 4. Both calls pass
        // isHoldBallBaller as true.
        bool isHoldBallBaller = true;
        //持球者 和 被动触发后 防御者 的消耗速度
        float holdEnergy = caculateHoldingBallerHP(currentBaller);
        float defendEnergy = caculateDefenderBallerHP(currentBaller);

        currentBaller.consumeEnergy(holdEnergy, isHoldBallBaller);
        //Defender HP
        var defender = currentBaller.lastDefenseBaller;
        if (defender)
        {
            defender.consumeEnergy(defendEnergy, isHoldBallBaller);
        }
    }
    /// <summary>
    /// 因为挡拆产生的持球者体力消耗
    /// caculates the holding baller HP.
    /// </summary>
    /// <returns>The holding baller HP(体力消耗).</returns>
    /// <param name="currentBaller">防守球员</param>
    protected virtual float caculateHoldingBallerHP(Baller currentBaller)
    {
        // Returns no cost when there is no recorded defender, so the holder loses nothing.
        var defender = currentBaller.lastDefenseBaller;
        if (defender == null)
        {
            return 0;
        }
        var defendComepete = defender.dataRevise.compete;
        var defenderModules = 0.08f;
        return defendComepete * defenderModules;
    }
    /// <summary>
    /// 因为挡拆产生的防守球员体力消耗
    /// Caculates the degree HP consume of the defender baller.
    /// </summary>
    /// <returns>The baller HP(体力消耗).</returns>
    /// <param name="currentBaller">防守球员</param>
    protected virtual float caculateDefenderBallerHP(Baller currentBaller)
    {
        // Here the parameter itself is the holder whose compete is charged to the defender.
        var holdingBall = currentBaller;
        if (holdingBall == null)
        {
            return 0;
        }
        var holdingComepete = holdingBall.dataRevise.compete;
        var holdingModules = 0.08f;
        return holdingComepete * holdingModules;
    }
    /// <summary>
    /// Generates the new point.
    /// </summary>
    /// <returns>The new point.</returns>
    /// <param name="xOffsetAngle">X offset angle.</param>
    /// <param name="yOffsetAngle">Y offset angle.</param>
    /// <param name="distance">Distance.</param>
    protected virtual Vector3 generateNewPoint(float xOffsetAngle, float yOffsetAngle, float distance)
    {
        // Rotates this component's own rotation by the two offsets and steps distance along the
        // result. Taking the absolute value of y keeps the point at or above the ground plane. For
        // example, offsets 0 and 90 with distance 2 give a point 2 units to the right.
        var tempRotation = Quaternion.Euler(transform.rotation.eulerAngles.x + xOffsetAngle,
                                            transform.rotation.eulerAngles.y + yOffsetAngle,
                                            transform.rotation.eulerAngles.z);
        var newPoint = transform.position + tempRotation * Vector3.forward * distance;
        newPoint = new Vector3(newPoint.x, Mathf.Abs(newPoint.y), newPoint.z);
        return newPoint;
    }
    /// <summary>
    /// Exes the action AI.
    /// </summary>
    /// <param name="baller">Baller.</param>
    /// <param name="className">Class name.</param>
    protected void exeActionAI(Baller baller, string className)
    {
        // A missing or destroyed baller is ignored, since a Unity object counts as false in that
        // case.
        if (!baller)
        {
            return;
        }

        //因为防守动作如果执行了 接应动作 也无法取消了
        //只有在防守后 判断是否需要
        if (baller.isShowBlockTackleUnionReceiveAI(baller))
        {
            // The named AI is only queued when it is not already executing, so a running action is
            // never reset to ready.
            var tmpAI = baller.getPriorityAI(className);
            if (tmpAI != null && tmpAI.executeState != AIExecuteState.Executing)
            {
                tmpAI.executeState = AIExecuteState.ReadyForExecuting;
            }
        }
    }
    /// <summary>
    /// Exes the self action AI.
    /// </summary>
    /// <param name="baller">Baller.</param>
    /// <param name="className">Class name.</param>
    protected void exeSelfActionAI(Baller baller, string className)
    {
        if (!baller)
        {
            return;
        }

        // Same queuing rule as exeActionAI, but gated on the skill-shoot condition instead of the
        // block-tackle receive condition.
        if (baller.isSkillShootWithBaller(baller))
        {
            var tmpAi = baller.getPriorityAI(className);
            if (tmpAi != null && tmpAi.executeState != AIExecuteState.Executing)
            {
                tmpAi.executeState = AIExecuteState.ReadyForExecuting;
            }
        }
    }
    /// <summary>
    /// Resets the position of the trigger.
    /// </summary>
    /// <param name="currentBaller">Current baller.</param>
    public virtual void resetTriggerPosition(Baller currentBaller)
    {
        // Uses the current targetPos, so it must run after the target is set. It places the ball
        // first, so the trigger position records the ball's new spot flattened to the ground.
        Football football = CoreGameManager.current.football;
        ResetFootballPos(currentBaller, targetPos, football);

        currentBaller.triggerPosition = football.transform.position;
        currentBaller.triggerPosition.y = 0;
        // daiqiuT and countTotal restart at zero with each new ball placement.
        currentBaller.daiqiuT = 0;
        countTotal = 0;
    }
}
