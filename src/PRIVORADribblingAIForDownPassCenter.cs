/*
 * Runs a ball carrier's dribble toward a chosen target point as a coroutine that advances once per
 * end of frame. ready admits the AI in normal play or one of three training states, and think also
 * requires a non-goalkeeper who currently holds the ball. execute prepares the carrier
 * (exePassive, reset, getTarget, resetTriggerPosition) and starts the dribble animation, which
 * also supplies the time limit. Each frame it then either hands off, by setting flags on the
 * carrier when a tackle, shot or pass check succeeds, or steers toward targetPos, plays commentary
 * and drains stamina. stopThisAi undoes the carrier state that reset set; targetPos and the
 * dribble timer are the state these steps share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;
/// <summary>
/// Per-run state lives in fields. targetPos comes from getTarget and is read by the loop,
/// resetTriggerPosition and moveTarget. dribblingTime_ grows by the frame delta and is copied into
/// the carrier's dribllingTime. The initial 100 in dribblingTimeLimit is replaced by the out value
/// of playDaiQiu. lastThinkShootTime throttles canShoot, and countTotal is zeroed by both
/// resetTriggerPosition and stopThisAi.
/// </summary>
public class PRIVORADribblingAIForDownPassCenter : PRIVORAHoldingBallAI
{
    protected const float sqr_slow_distance = 10.0f * 10.0f;//减速距离的平方
    /// <summary>
    /// Read as a plain 20-unit value, not a square: getTarget moves wide players 20 units ahead,
    /// and execute treats z = 20 as one of its commentary marks.
    /// </summary>
    protected const float sqr_stop_distance = 20.0f;

    //计算属性值
    // 最大单帧移动速度
    protected float currentVelocity;

    // 执行带球的时间
    //计算属性值
    protected float dribblingTimeLimit = 100.0f;

    // AI实际带球时间
    protected float dribblingTime_;

    //返回状态
    protected float trunAngle;

    // 设置重心的
    protected Vector3 targetPos = Vector3.zero;

    // 设置回传球的界限
    protected float limitZ = 35.0f;

    // 规避进入两次方法的值
    protected int countTotal;

    /// <summary>
    ///     The last think time
    /// </summary>
    protected float lastThinkShootTime;

    // 是否结束附近人物(结成队伍的人)的动作的标志
    private bool stopJoinReceive = false;

    /// <summary>
    ///     The ai.
    /// </summary>
    public PRIVORADribblingAIForDownPassCenter() : base()
    {
        // Fixes this AI to low priority with the Dribbling animator parameter, and increments the
        // inherited level by one.
        this.ratio = 0.132f;
        this.priority = DFCAIPriority.Low;
        ++level;
        param = PRIVORAAnimatorParam.Dribbling;
        colorButton = 4;
    }

    // 最后一名后卫
    private bool isLastOne;
    // 切入的时候
    private bool isCutIn;
    /// <summary>
    ///     Exe last 8m stay .
    /// </summary>
    private bool isExe8m;

    #region 核心
    protected override bool ready(PRIVORABaller currentBaller)
    {
        // These training states defer to baseReady just as normal play does; every other state
        // refuses the AI.
        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass ||
        PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter ||
        PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall)
        {
            return this.baseReady(currentBaller);
        }

        if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
        {
            return this.baseReady(currentBaller);
        }
        return false;
    }
    /// <summary>
    /// 判断该AI是否思考
    /// </summary>
    /// <param name="currentBaller"></param>
    /// <returns></returns>
    protected override bool think(PRIVORABaller currentBaller)
    {
        // Goalkeepers never use this dribble; other players need a normal match and must be the
        // current possessor.
        if (currentBaller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK)
        {
            return false;
        }
        return this.isMatchNormal() &&
               PRIVORACoreGameManager.current.possessingBaller == currentBaller;
    }

    /// <summary>
    ///     The can block tackle.能否将球铲走（铲球）
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    /// <returns>
    ///     The <see cref="bool" />.
    /// </returns>
    protected bool canBlockTackle(PRIVORABaller currentBaller)
    {
        // Decides whether the carrier should try to get past its last defender this frame. The
        // field-edge, goal-distance, passed-defender and repeat checks each return false first,
        // and only then are distance and angle to the defender tested.
        PRIVORABaller defender = currentBaller.lastDefenseBaller;

        float angle = 60.0f;
        float limitlardeventinamount = 3.0f;
        float runVelocitynearestndgainfar = 1.5f;
        float closeVelocitynearestndgainfar = 0.5f;

        float width = 5;

        float stopDistance = 20;

        //射门
        if (DFCGM.current.field.Width * 0.5f - Mathf.Abs(currentBaller.transform.position.x) < width)
        {
            // Within 5 units of either touchline no attempt is made; for a half-width of 34 and x
            // = 30, 34 − 30 = 4 < 5 gives false.
            return false;
        }

        // 到达底线再走一点距离射门
        if (DFCGM.current.field.Length * 0.5f - Mathf.Abs(currentBaller.transform.position.z) < width)
        {
            // The same 5-unit margin is applied against the goal lines, measured on z.
            return false;
        }

        // 如果没有防守人
        if (defender == null)
        {
            return false;
        }

        // symbol is +1 or −1, the sign of the opposing goal's z, so the next check measures from
        // the center of the goal line this team attacks.
        var symbol = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        // Within 20 units of that goal-line center the carrier does not attempt to beat the
        // defender.
        if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, symbol * DFCGM.current.field.Length * 0.5f)) < stopDistance)
        {
            return false;
        }

        // Multiplying both z values by the attack direction turns "further forward" into a plain
        // comparison for either side; a carrier already past the defender has nobody to beat.
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >
            defender.transform.position.z * currentBaller.team.attackForward.z)
        {
            return false;
        }

        // After more than two attempts against the same defender, stop trying; execute zeroes
        // blockTackleNum when the defender changes.
        if (currentBaller.blockTackleNum > 2 && defender == currentBaller.lastLastDefenseBaller)
        {
            return false;
        }

        //铲球操作
        if (defender != null)
        {
            float disble = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, defender.transform.position);
            Vector3 vec1 = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
            Vector3 vec2 = defender.transform.position - currentBaller.transform.position;

            // Angle between the direction to the opposing goal center and the direction to the
            // defender; 0 means the defender stands straight in the path, and Vector3.Angle
            // returns 0 to 180.
            float an = Vector3.Angle(vec1.normalized, vec2.normalized);

            bool isKick = false;

            // On the first attempt, any defender within 3 units qualifies whatever the angle;
            // later attempts also need the defender within 60° of the goal direction.
            if (currentBaller.blockTackleNum == 0)
            {
                if (disble <= limitlardeventinamount)
                {
                    isKick = true;
                }
            }
            else
            {
                // The two bands join into 0.5 to 3 units. For example, a defender 1.0 away at 30°
                // passes the second test, while one 0.3 away passes neither.
                if (disble >= runVelocitynearestndgainfar && disble <= limitlardeventinamount && Mathf.Abs(an) <= angle)
                {
                    isKick = true;
                }
                if (disble >= closeVelocitynearestndgainfar && disble <= runVelocitynearestndgainfar && Mathf.Abs(an) <= angle)
                {
                    isKick = true;
                }
            }

            if (isKick)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    ///     The can shoot.
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    /// <returns>
    ///     The <see cref="bool" />.
    /// </returns>
    protected bool canShoot(PRIVORABaller currentBaller)
    {
        // Evaluates at most once per 0.2 seconds; calls in between return false, and the timestamp
        // updates even when the shot check then fails.
        if (Time.time - this.lastThinkShootTime > 0.2f)
        {
            this.lastThinkShootTime = Time.time;
            // Only in auto-play, or for teamB's players, does the carrier's canDribblingShoot
            // decide; otherwise no shot is chosen here.
            return (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB) &&
                currentBaller.canDribblingShoot();
        }
        return false;
    }

    /// <summary>
    ///     The can shoot.
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    /// <returns>
    ///     The <see cref="bool" />.
    /// </returns>
    protected bool canPass(PRIVORABaller currentBaller)
    {
        // Uses the same auto-play or teamB gate as canShoot, but has no 0.2-second throttle, so it
        // is evaluated every frame.
        return (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay ||
        currentBaller.team == PRIVORACoreGameManager.current.teamB) && currentBaller.canDribblingPass(currentBaller);
    }

    /// <summary>
    ///     The need join receive action.
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    /// <param name="newPositionForBall"> The new position for ball.
    /// </param>
    /// <returns>
    ///     The <see cref="bool" />.
    /// </returns>
    private bool needJoinReceiveAction(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        // 如果不能启动附近的人，则不进行获取人物进行结队，并进行接球动作
        if (!currentBaller.canDribblingTurn())
        {
            // Requires a carrier that is able to turn. A turn then counts as needed when the
            // ball's new spot lies 45° or more from the facing direction on the ground plane.
            return false;
        }

        // 小球员位置与球位置的向量（带球人物转向时的向量）
        Vector3 ballerToTargetDirection = (newPositionForBall - currentBaller.transform.position).normalized;
        // 获取带球人物的朝向单位向量
        Vector3 ballerForwardDirection = (currentBaller.transform.forward - Vector3.zero).normalized;

        // Zeroing y after normalizing can leave vectors shorter than 1; Vector3.Angle uses only
        // their directions, so the angle is still the ground-plane one.
        ballerForwardDirection.y = 0;
        ballerToTargetDirection.y = 0.0f;

        // 求出两个单位向量的夹角，传入的单位向量是一个方向的向量
        if (Vector3.Angle(ballerForwardDirection, ballerToTargetDirection) < 45.0f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    ///     The execute join receive action.
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    /// <param name="newPositionForBall"> The new position for ball.
    /// </param>
    /// <returns>
    ///     The <see cref="IEnumerator" />.
    /// </returns>
    private IEnumerator executeJoinReceiveAction(PRIVORABaller currentBaller, Vector3 newPositionForBall)
    {
        // Only clears stopJoinReceive and ends at once without yielding a value.
        this.stopJoinReceive = false;
        yield break;
    }

    /// <summary>
    ///     The execute.
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    /// <returns>
    ///     The <see cref="IEnumerator" />.
    /// </returns>
    protected override IEnumerator execute(PRIVORABaller currentBaller)
    {
        // Clears the hand-off flag for this run; it is set again only when a tackle is chosen in
        // the loop.
        currentBaller.isDribblingThinkOK = false;
        this.exePassive(currentBaller);
        // reset turns the body collider off and leaves only rotation frozen. Every exit from the
        // loop goes through stopThisAi, which turns the collider back on.
        this.reset(currentBaller);

        // The timer restarts at zero and is copied into the carrier so other code can read it.
        this.dribblingTime_ = 0;
        currentBaller.dribllingTime = this.dribblingTime_;
        /**获取球的下一个最佳位置点*/
        this.targetPos = this.getTarget(currentBaller);
        // A carrier whose data id is 90007 ignores getTarget and heads for z = 55 along its
        // current x.
        if (currentBaller.data.id == 90007)
        {
            this.targetPos = new Vector3(currentBaller.transform.position.x, 0, 55f);
        }
        // getTarget here returns y = 0; the clamp guards overrides of getTarget that return a
        // negative y.
        if (this.targetPos.y < 0)
        {
            this.targetPos.y = 0;
            Debug.LogError("this.targetPos:" + this.targetPos);
        }

        // This must follow the targetPos assignment, because it places the ball 0.31 units from
        // the carrier toward that target and records the trigger point.
        this.resetTriggerPosition(currentBaller);
        //当前baller接球之后的时间
        if (Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime)
        {
            //重置时间
            currentBaller.lastReceiveBallTime = Time.time;
            // A new random heart interval starts only after the previous interval has elapsed
            // since the last receive time.
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }
        //重置速度，以免上次为跑位，发生误判
        currentBaller.resetTempVelocity();

        yield return new WaitForEndOfFrame();

        currentBaller.useRootMotionBySkill = false;
        // playDaiQiu also writes this run's time limit into dribblingTimeLimit, replacing any
        // earlier value.
        PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out this.dribblingTimeLimit);
        var football = PRIVORACoreGameManager.current.football;

        // Runs one pass per frame; every exit calls stopThisAi first.
        while (true)
        {
            // TrainLongPassBall passes ready but is not listed here, so in that state the loop
            // stops on its first pass.
            if (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal ||
                PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass ||
                PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter)
            {
                // Ends the run within 0.4 units of the target (squared distance 0.16), at the time
                // limit, when the ball's collider is on, when possession moves, or when stopAI is
                // set.
                if (((this.targetPos - currentBaller.transform.position).sqrMagnitude < 0.4f * 0.4f ||
                    this.dribblingTime_ >= this.dribblingTimeLimit ||
                    //踢球过程，同步足球待更新坐标
                    PRIVORACoreGameManager.current.football.GetComponent<Collider>().enabled ||
                    PRIVORACoreGameManager.current.possessingBaller != currentBaller ||
                    currentBaller.stopAI))
                {
                    this.stopThisAi(currentBaller);
                    yield break;
                }
            }
            else
            {
                this.stopThisAi(currentBaller);
                yield break;
            }

            // All three checks run every frame, so canShoot's timestamp advances even on a frame
            // where a tackle is chosen.
            bool isCanBlock = this.canBlockTackle(currentBaller);
            bool isCanShoot = this.canShoot(currentBaller);
            bool isCanPass = this.canPass(currentBaller);

            if (isCanBlock || isCanShoot || isCanPass)
            {
                // Clears the previous possessor and stops the dribble before the choice is
                // recorded as flags on the carrier.
                PRIVORACoreGameManager.current.lastPossessingBaller = null;
                this.stopThisAi(currentBaller);
                if (isCanBlock)
                {
                    // A new defender restarts the attempt count and then becomes the remembered
                    // one, so canBlockTackle's "more than two attempts" rule applies per defender.
                    if (currentBaller.lastDefenseBaller != currentBaller.lastLastDefenseBaller)
                    {
                        currentBaller.blockTackleNum = 0;
                    }

                    currentBaller.lastLastDefenseBaller = currentBaller.lastDefenseBaller;
                    // The next line calls Random.Range with ints, which excludes the upper bound,
                    // so it draws 1 to 6.
                    currentBaller.isDribblingThinkOK = true;
                    //随机出铲球的名字编码
                    currentBaller.blockTackleRandomNumber = UnityEngine.Random.Range(1, 7);
                }

                // A shot sets no flag here; only the tackle and pass paths mark the carrier.
                if (isCanPass)
                {
                    currentBaller.isDribblingThinkPassOK = true;
                }

                yield break;
            }

            // While isXiaoFeiXia is above zero, the target is replaced by the opposing goal center
            // whenever the two differ.
            if (currentBaller.data.isXiaoFeiXia > 0 && this.targetPos != currentBaller.theOtherTeam.goalmouthCenterPoint)
            {
                this.targetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
            }

            // The timer uses CMM's delta, so dribblingTimeLimit is measured on that clock.
            this.dribblingTime_ += CMM.current.deltaTime;
            currentBaller.dribllingTime = this.dribblingTime_;

            // Commentary is played only for teamA, when the carrier's z lies within 0.5 of 0, 10,
            // 20 or 30. These bands are 1 unit wide, so the calls can repeat on consecutive frames
            // while the carrier is inside a band.
            if (PRIVORACoreGameManager.current.teamA == currentBaller.team)
            {
                float x = currentBaller.transform.position.x;
                float z = currentBaller.transform.position.z;
                if (Mathf.Abs(z - 0) <= 0.5f || Mathf.Abs(z - 10) <= 0.5f || Mathf.Abs(z - sqr_stop_distance) <= 0.5f || Mathf.Abs(z - 30f) <= 0.5f)
                {
                    // x below −14 picks the left line, −14 to 14 the middle line and above 14 the
                    // right line; for example, x = −20 at z = 10.2 plays the left line.
                    if (x < -14f)
                    {
                        CMM.current.playCommentary("_17take_ball_left", 2);
                    }
                    else if (x <= 14f)
                    {
                        CMM.current.playCommentary("_18take_ball_mid", 2);
                    }
                    else if (x > 14f)
                    {
                        CMM.current.playCommentary("_19take_ball_right", 2);
                    }
                    // Random.Range(1, 3) on ints yields 1 or 2, choosing between two follow-up
                    // lines.
                    CMM.current.playCommentary("_20___" + UnityEngine.Random.Range(1, 3).ToString(), 2);
                }
            }

            currentBaller.isNormalDribbling = true;

            // The speed is fixed at 6.4 every frame, overriding the max velocity that getTarget
            // stored.
            currentVelocity = 6.4f;

            currentBaller.ForwardTo(this.targetPos, this.currentVelocity, this.targetPos);

            // Once the ball's |z| reaches 52.5, the football's goal check is switched on.
            if (Mathf.Abs(football.transform.position.z) >= 52.5f)
            {
                football.openGoalCheck();
            }

            // No stamina is used while the game is paused, or while the last defender is
            // force-snatching.
            if (Time.timeScale != 0)
            {
                if (currentBaller.lastDefenseBaller == null ||
                    (currentBaller.lastDefenseBaller != null && currentBaller.lastDefenseBaller.isForceSnatch == false))
                {
                    this.ConsumeEnergy(currentBaller);
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion

    #region  核心方法

    /// <summary>
    /// 当行的AI执行，即当球在别人脚下，我追着去铲.
    /// </summary>
    /// <param name="currentBaller">The current baller.</param>
    protected virtual void exePassive(PRIVORABaller currentBaller)
    {
        // Scans outfield opponents; if none is further toward the attacked goal than the carrier,
        // the carrier is alone and the passive skill condition is tried. symbol is +1 when
        // attacking toward positive z, otherwise −1.
        float distance = float.MaxValue;
        bool isOnlyBall = true;
        PRIVORABaller enemy = null;
        int symbol = currentBaller.team.attackForward.z > 0 ? 1 : -1;
        for (int i = 0, lenght = currentBaller.theOtherTeam.ballers.Length; i < lenght; i++)
        {
            enemy = currentBaller.theOtherTeam.ballers[i];
            // The opposing keeper is skipped, so a run past every outfield opponent still counts
            // as alone.
            if (enemy == currentBaller.theOtherTeam.GKBaller || enemy == currentBaller)
                continue;
            if ((symbol == 1 && enemy.transform.position.z > currentBaller.transform.position.z) ||
                (symbol == -1 && enemy.transform.position.z < currentBaller.transform.position.z))
            {
                isOnlyBall = false;
            }
            float distanceTemp = Vector3.Distance(currentBaller.transform.position, enemy.transform.position);
            if (distanceTemp < distance)
            {
                distance = distanceTemp;
            }
        }
        if (isOnlyBall)
        {
            //Ai的处理方式
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
        }
    }
    /// <summary>
    /// 停止执行该AI
    /// </summary>
    /// <param name="currentBaller">The current baller</param>
    protected override void stopThisAi(PRIVORABaller currentBaller)
    {
        // Undoes the setup from execute and reset: temp velocity zeroed, dribble animation
        // stopped, timer cleared, collider back on, and the exit time stamped.
        currentBaller.setTempVelocity(Vector3.zero);
        PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();

        this.dribblingTime_ = 0;
        currentBaller.dribllingTime = this.dribblingTime_;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        this.countTotal = 0;

        currentBaller.lastExitDribblingAITime = Time.time;
    }

    /// <summary>
    /// 执行该AI时的初始化
    /// </summary>
    /// <param name="currentBaller"></param>
    protected virtual void reset(PRIVORABaller currentBaller)
    {
        // The collider stays off for the whole run; stopThisAi restores it.
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.isHeadIKEnabled = false;
        // 影响追逐判断，给一个追逐控球判断条件
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        // Assigning FreezeRotation replaces any other constraint flags, so position stays free
        // while physics cannot rotate the body.
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }

    /// <summary>
    /// 返回用于切换结束AI的目标点
    /// </summary>
    /// <returns></returns>
    public virtual Vector3 moveTarget()
    {
        // Returns the current run's target; stopThisAi does not clear it, so after a run ends it
        // still holds the last value.
        return this.targetPos;
    }
    #endregion

    #region  方法

    /// <summary>
    ///     The generate ball new position.
    /// </summary>
    /// <param name="baller"> The baller. 持球的人员
    /// </param>
    /// <param name="football"> The football. 足球实体
    /// </param>
    /// <returns>
    ///     The <see cref="Vector3" />. 产生球一个新的位置
    /// </returns>
    protected virtual Vector3 GenerateBallNewPosition(PRIVORABaller baller, PRIVORAFootball football)
    {
        return baller.generateBallNextAttackPosition();
    }

    /// <summary>
    /// 重新设置足球的位置
    /// 刚开始球员是朝着目标点，足球就在球员目标点的0.31距离，
    /// 后续的话，要足球重新位置进行计算，
    /// 假设：带球人为Ml,其目标位置为M，足球的位置N;可得到如下公式的向量：M-Ml+N（X，Y，Z值）
    /// 如果带球在移动时，足球位置是不断更新变化
    /// </summary>
    /// <param name="currentballer">The current baller.</param>
    /// <param name="target">The target.</param>
    /// <param name="footBall">The foot ball.</param>
    protected virtual void ResetFootballPos(PRIVORABaller currentBaller, Vector3 target, PRIVORAFootball footBall)
    {
        // Does nothing while paused. Otherwise it puts the ball 0.31 units toward the target at a
        // height from 0.12 to 0.13; a carrier at the origin aiming at (0,0,10) gets about (0,
        // 0.125, 0.31), and a target equal to the position leaves the ball at the carrier.
        if (UnityEngine.Time.timeScale == 0)
            return;

        Vector3 direction = (target - currentBaller.transform.position).normalized;
        Vector3 vec3 = currentBaller.transform.position + 0.31f * direction;
        // 修复碰撞体错位bug
        var y = UnityEngine.Random.Range(0.12f, 0.13f);
        vec3.y = y;
        footBall.transform.position = vec3;
    }

    /// <summary>
    ///     The get target.
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    /// <returns>
    ///     The <see cref="Vector3" />.
    /// </returns>
    protected virtual Vector3 getTarget(PRIVORABaller currentBaller)
    {
        // ylen is half the field length, the distance from the center to each goal line; symbol is
        // the sign of the opposing goal's z.
        var ylen = DFCGM.current.field.Length * 0.5f;

        var symbol = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        this.currentVelocity = currentBaller.getMaxVelocity();
        float pz = currentBaller.getMaxVelocity();
        float fz = currentBaller.team.attackForward.z;

        // Teammates sharing this carrier's formation position, sorted by table x; the carrier's
        // index among them picks its lane.
        var bollers = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a => a.tableFormationPosition.x).ToArray();

        var count = bollers.Length;
        var sliceIndex = 0;
        // The index is found by matching table x, so equal x values resolve to the first match,
        // and the lane stays 0 if none matches.
        for (int i = 0; i < bollers.Length; i++)
        {
            if (currentBaller.tableFormationPosition.x == bollers[i].tableFormationPosition.x)
            {
                sliceIndex = i;
                break;
            }
        }
        // Splits the attack scope's X width into count equal lanes, sign-flipped by the attack
        // direction, and draws x inside the carrier's lane. Example: X1 = −20, X2 = 20, count 2,
        // fz = 1 gives offset 20, so lane 1 draws x from 0 to 20.
        var offset = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / count * fz;
        var n1 = currentBaller.attackScope.X1 * fz + offset * sliceIndex;
        var n2 = currentBaller.attackScope.X1 * fz + offset * (sliceIndex + 1);
        var x = UnityEngine.Random.Range(n1, n2);
        // z is the scope's Y1 shifted by 55.384617 and flipped by the attack direction.
        var z = (currentBaller.attackScope.Y1 + 55.384617f) * fz;

        // 如果跑动区域是中路四个：CAM,CB,DM,CM 
        // 根据限制区域的下限，判断球员是否已经进入，如果已经进入，则其坐标设为禁区弧顶点，做横敍运动
        if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CAM ||
        currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CB ||
        currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CDM ||
        currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.CM ||
        currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.ST)
        {
            // Central roles (CAM, CB, CDM, CM, ST): once the carrier's |z| comes within 0.5 of the
            // target's |z|, the target becomes x = 0 at ylen + 0.5 toward the opposing goal, e.g.
            // 53 for a ylen of 52.5.
            var z1 = Mathf.Abs(currentBaller.transform.position.z);
            var z2 = Mathf.Abs(z);
            if (z1 >= z2 - 0.5f)
            {
                x = 0;
                z = (ylen + 0.5f) * symbol;
            }
        }
        else if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
                 currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
                 currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW ||
                 currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RB ||
                 currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RM ||
                 currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.RW)
        {
            // Wide roles split the scope into thirds. Left-side roles draw x from the first third
            // and right-side roles from the last third; both branches overwrite m1 and m2.
            var offsets = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / 3;

            var m1 = currentBaller.attackScope.X1 * fz + offsets * 2 * fz;
            var m2 = currentBaller.attackScope.X1 * fz + offsets * 3 * fz;
            if (currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LB ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == PRIVORACardPostion.LW)
            {
                m1 = currentBaller.attackScope.X1 * (fz);
                m2 = currentBaller.attackScope.X1 * fz + offsets * 1 * (fz);
            }
            else
            {
                m1 = currentBaller.attackScope.X1 * fz + offsets * 2 * (fz);
                m2 = currentBaller.attackScope.X1 * fz + offsets * 3 * (fz);
            }

            x = UnityEngine.Random.Range(m1, m2);
            // Moves the target 20 units toward the opposing goal, but no closer than 4 units from
            // the goal line. For symbol 1, z 40 and ylen 52.5, min(60, 48.5) gives 48.5; for
            // symbol −1 and z −40 the result is −48.5.
            z = Mathf.Min((currentBaller.transform.position.z + sqr_stop_distance * symbol) * symbol, ylen - 4f) * symbol;
        }
        // For carriers 4 or more units off the center line, a target |z| of 52 or more is pulled
        // to 51; central carriers keep a goal-mouth target.
        if (Mathf.Abs(currentBaller.transform.position.x) >= 4f)
        {
            if (z >= 52f)
            {
                z = 51f;
            }
            else if (z <= -52f)
            {
                z = -51f;
            }
        }
        return new Vector3(x, 0, z);
    }

    /// <summary>
    /// 消耗带球AI行为的体力
    /// </summary>
    /// <param name="currentBaller">The current baller.</param>
    protected virtual void ConsumeEnergy(PRIVORABaller currentBaller)
    {
        // The per-frame cost is a quadratic in speed/10000, times (0.66 + 0.14·steps), times
        // 2700/(dynamicFactor·targetFrameRate), times 0.33. Example: speed 5000 gives 0.75, steps
        // 0 gives 0.66, factor 1 at 30 fps gives 90, so about 14.7.
        bool canHandle = false;
        float a = -0.84f;
        float b = 1.76f;
        float c = 0.08f;
        float d = 0.66f;
        float e = 0.14f;
        var dynamicFactor = PRIVORACoreGameManager.current.getTimeDynamicFactor();

        var targetFrameRate = Application.targetFrameRate;
        var speed = currentBaller.dataRevise.speed;

        var step = currentBaller.data.steps;
        // A steps value of −99 is treated as 0.
        if (step == -99)
        {
            step = 0;
        }

        float consumeEnergy = (Mathf.Pow(speed / 10000, 2) * a + (speed / 10000) * b + c) * (d + e * step) * (2700 / (dynamicFactor * targetFrameRate));
        //消耗变慢
        consumeEnergy *= 0.33f;
        currentBaller.consumeEnergy(consumeEnergy, canHandle);
    }

    /// <summary>
    /// 冲突双方消耗带球AI行为的体力
    /// </summary>
    /// <param name="currentBaller">The current baller.</param>
    protected virtual void ConsumeEnergyConflict(PRIVORABaller currentBaller)
    {
        // Both sides pay, with canHandle true here and false in ConsumeEnergy. The carrier's cost
        // comes from the defender's compete value; the defender's comes from
        // caculateDefenderBallerHP, which reads the compete value of the baller it is passed.
        bool canHandle = true;
        float holdingBallerCostHP = this.caculateHoldingBallerHP(currentBaller);
        float defenderBallerCostHP = this.caculateDefenderBallerHP(currentBaller);

        currentBaller.consumeEnergy(holdingBallerCostHP, canHandle);

        PRIVORABaller compeleterB = currentBaller.lastDefenseBaller;
        // The defender pays only when lastDefenseBaller passes Unity's object truth test.
        if (compeleterB)
        {
            compeleterB.consumeEnergy(defenderBallerCostHP, canHandle);
        }
    }

    /// <summary>
    /// 计算持球人在带球过程中消耗的HP
    /// </summary>
    /// <param name="currentBaller">The current baller</param>
    /// <returns>消耗的HP</returns>
    protected virtual float caculateHoldingBallerHP(PRIVORABaller currentBaller)
    {
        // 获取防守球员
        PRIVORABaller defenderBaller = currentBaller.lastDefenseBaller;
        if (defenderBaller == null)
        {
            return 0.0f;
        }

        // 消耗的体力
        float defenderBallerCompete = defenderBaller.dataRevise.compete;
        // The cost is 8% of the defender's compete value, so compete 50 costs 4; with no defender
        // nothing is charged.
        const float RadioA = 0.08f;
        return defenderBallerCompete * RadioA;
    }

    /// <summary>
    /// 计算防守人员在带球过程中消耗的HP
    /// </summary>
    /// <param name="currentBaller">The current baller</param>
    /// <returns>消耗的HP</returns>
    protected virtual float caculateDefenderBallerHP(PRIVORABaller currentBaller)
    {
        // 获取防守球员
        PRIVORABaller defenderBaller = currentBaller;
        if (defenderBaller == null)
        {
            return 0.0f;
        }

        // 消耗的体力
        float defenderBallerCompete = defenderBaller.dataRevise.compete;
        // Applies the same 0.08 rate to the compete value of the passed baller.
        const float RadioA = 0.08f;

        return defenderBallerCompete * RadioA;
    }

    /// <summary>
    /// Executes the action ai.
    /// </summary>
    /// <param name="baller">The baller.</param>
    /// <param name="className">Name of the class.</param>
    protected void exeActionAI(PRIVORABaller baller, string className)
    {
        // Queues the AI named className as ReadyForExecuting when the baller's
        // isShowBlockTackleUnionReceiveAI check passes, unless that AI is already executing; a
        // missing AI is ignored.
        if (!baller)
        {
            return;
        }

        if (baller.isShowBlockTackleUnionReceiveAI(baller))
        {
            DFCAI<PRIVORABaller> ai1 = baller.getPriorityAI(className);
            if (ai1 != null && ai1.executeState != DFCAIExecuteState.Executing)
            {
                ai1.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }

    /// <summary>
    /// Executes the action ai.
    /// </summary>
    /// <param name="baller">The baller.</param>
    /// <param name="className">Name of the class.</param>
    protected void exeSelfActionAI(PRIVORABaller baller, string className)
    {
        if (!baller)
        {
            return;
        }

        // Queues the AI the same way as exeActionAI, but gated on isSkillShootWithBaller.
        if (baller.isSkillShootWithBaller(baller))
        {
            DFCAI<PRIVORABaller> ai1 = baller.getPriorityAI(className);
            if (ai1 != null && ai1.executeState != DFCAIExecuteState.Executing)
            {
                ai1.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }

    /// <summary>
    ///     The reset trigger position.
    /// </summary>
    /// <param name="currentBaller"> The current baller.
    /// </param>
    public virtual void resetTriggerPosition(PRIVORABaller currentBaller)
    {
        /**回归到向量定义中去*/
        PRIVORAFootball football = PRIVORACoreGameManager.current.football;

        // Places the ball first, then takes its ground position as the carrier's trigger point;
        // daiqiuT and countTotal restart from 0.
        this.ResetFootballPos(currentBaller, this.targetPos, football);

        currentBaller.triggerPosition = football.transform.position;
        currentBaller.triggerPosition.y = 0;

        currentBaller.daiqiuT = 0;
        this.countTotal = 0;
    }

    /// <summary>
    /// Returns a point distance ahead along this object's rotation, turned by the given pitch and
    /// yaw offsets, with y made non-negative. For example, a yaw offset of 90 on an unrotated
    /// object at the origin with distance 2 gives (2, 0, 0).
    /// </summary>
    protected virtual Vector3 generateNewPoint(float xOffsetAngle, float yOffsetAngle, float distance)
    {
        var currentRotation = transform.rotation;
        var newRotation = Quaternion.Euler(currentRotation.eulerAngles.x + xOffsetAngle, currentRotation.eulerAngles.y + yOffsetAngle, currentRotation.eulerAngles.z);
        var newPoint = transform.position + newRotation * Vector3.forward * distance;
        newPoint = new Vector3(newPoint.x, Mathf.Abs(newPoint.y), newPoint.z);
        return newPoint;
    }

    #endregion
}
