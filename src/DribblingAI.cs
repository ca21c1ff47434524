/*
 * Drives the ball holder's dribble as a per-frame coroutine and holds helpers that subclasses
 * reuse. execute picks a target with getTarget. When the target is 45 degrees or more off the
 * facing, it first plays a turning footing animation. It then steers toward the target each frame
 * until the target is reached, time runs out, possession changes, or a block-tackle, pass, shoot
 * or tiki-taka check ends the run. Those exits leave flags on the baller, such as
 * isDribblingThinkOK with blockTackleRandomNumber, or isDribblingThinkPassOK, which other AIs read
 * in think. CoreGameManager.lastPossessingBaller and the cut-in fields carry state across repeat
 * runs by the same baller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class DribblingAI : HoldingBallAI {

    protected float dribblingTimeLimit = 100;
    protected const float sqr_slow_distance = 10 * 10;
    /// <summary>
    /// canBlockTackle reads this as a plain distance: no block is attempted within 20 units of the
    /// centre of the opponent end line.
    /// </summary>
    protected const float sqr_stop_distance = 20;
    protected float currentVelocity;
    //盘带时间
    protected float dribblingTime_;

    protected float trunAngle;
    protected int countTotal;
    protected float limitZ = 35;

	/// <summary>
	/// The point the dribble steers toward. moveTarget exposes it, and cut-in and skill logic
	/// rewrite it during the loop.
	/// </summary>
	protected Vector3 targetPos = Vector3.zero;

    //是否做过射门思考的操作
    protected float lastThinkShootTime;

    /// <summary>
    /// These flags live on the AI instance and survive between runs. execute clears isLastOne,
    /// isCutIn, isKuangFeng and isDribblingInGoal only when a different baller takes over, and
    /// clears isExe8m on every run.
    /// </summary>
    private bool isLastOne;
    private bool isCutIn;
    private bool isKuangFeng;
    private bool isDribblingInGoal;
    private bool isExe8m;
    private bool stopJoinReceive;

    public DribblingAI()
        : base() {
        this.ratio = 0.132f;
        this.priority = AIPriority.Low;//优先级
        this.level++;
        this.param = AnimatorParam.Dribbling;
        this.colorButton = 4;
    }

    /// <summary>
    /// Dribbling is allowed only in the normal match state and the three listed training states;
    /// both groups defer to baseReady.
    /// </summary>
    protected override bool ready(Baller currentBaller) {
        if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass
            || CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter
            || CoreGameManager.current.matchState == MatchState.TrainLongPassBall) {
            return baseReady(currentBaller);
        }
        else if (CoreGameManager.current.matchState == MatchState.Normal) {
            return baseReady(currentBaller);
        }
        else {
            return false;
        }

    }

    /// <summary>
    /// Rejects goalkeepers; other ballers need a normal match and current possession.
    /// </summary>
    protected override bool think(Baller currentBaller) {
        if (currentBaller.scopeOfActivities.cardPosition == CardPostion.GK) {
            return false;
        }
        return this.isMatchNormal() && (CoreGameManager.current.possessingBaller == currentBaller);
    }


    protected override IEnumerator execute(Baller currentBaller) {

        Football football = CoreGameManager.current.football;
        float maxX = GM.current.field.Length * 0.5f;

        // sign is +1 or -1 depending on which end holds the opponent goal. firstTempGK is the
        // point at x = 0, half a unit beyond half the field length at that end, and serves as the
        // cut-in destination.
        float sign = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        Vector3 firstTempGK = new Vector3(0, 0, (maxX + 0.5f) * sign);

        currentBaller.isDribblingThinkOK = false;
        exePassive(currentBaller);

        reset(currentBaller);
        dribblingTime_ = 0;
        currentBaller.dribllingTime = dribblingTime_;
        trunAngle = CCMath.Randaom1_101();
        if (trunAngle >= 50) {
            trunAngle = 45;
        } else {
            trunAngle = -45;
        }
        //设置最后一个AI进入狂风和切入，最后一个AI只用切入命令
        if (CoreGameManager.current.lastPossessingBaller != currentBaller) {
            //当前拿球球员不是上一次拿球球员，防止高速短时间多次带球进入
            CoreGameManager.current.lastPossessingBaller = currentBaller;
            isLastOne = false;
            isCutIn = false;
            isKuangFeng = false;
            isDribblingInGoal = false;
        } else {
            // A repeat run by the same baller keeps the cut-in and skill flags from the previous
            // run, so a cut-in already under way heads straight to firstTempGK.
            isLastOne = true;
        }
        isExe8m = false;

        // Only a repeat run with a pending cut-in skips getTarget.
        if (isLastOne && isCutIn) {
            this.targetPos = firstTempGK;
        } else {
            targetPos = getTarget(currentBaller);
        }
        // Moves the ball toward the new target and records that spot as the trigger position, so
        // the target must be chosen first.
        resetTriggerPosition(currentBaller);

        //交互处理
        if (Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime) {
            // Once the time since lastReceiveBallTime exceeds heartTime, the timestamp is
            // refreshed and a new random interval is drawn.
            currentBaller.lastReceiveBallTime = Time.time;
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }
        // Turn-in-place step: before the dribble starts, plays a footing animation that matches
        // the angle between the current facing and the target.
        if (needJoinReceiveAction(currentBaller, this.targetPos)) {
            Vector3 direction = currentBaller.transform.forward;
            Vector3 facingDir = direction.normalized;
            direction = targetPos - currentBaller.transform.position;
            Vector3 targetDir = direction.normalized;
            facingDir.y = 0f;
            targetDir.y = 0f;
            // A negative local x puts the target on the baller's left, and the L suffix is then
            // used for both the player and the ball animations.
            bool isLeft = currentBaller.transform.InverseTransformPoint(targetPos).x < 0;

            float angle = Vector3.Angle(facingDir, targetDir);
            AnimatorParam footingParam;
            // Angles are grouped around 45, 90 and 135 degrees. Example: 100 degrees falls in the
            // 62.5 to 112.5 band and picks FootingSide90New; anything above 157.5 uses the back
            // turn.
            if (angle <= 62.5f) {
                footingParam = AnimatorParam.FootingSide45New;
            } else if (angle <= 112.5f) {
                footingParam = AnimatorParam.FootingSide90New;
            } else if (angle <= 157.5f) {
                footingParam = AnimatorParam.FootingSide135New;
            } else {
                footingParam = AnimatorParam.FootingBackNew;
            }
            string stateName = footingParam.stateName;
            stateName += isLeft ? "L" : "R";
            string footStateName = stateName;

            // stopTickMoveTo and useRootMotionBySkill stay set for the whole footing animation and
            // are cleared on both the abort path and the normal path.
            currentBaller.stopTickMoveTo = true;
            currentBaller.useRootMotionBySkill = true;
            currentBaller.animator.SetFloat(footingParam.paramName, footingParam.startParamValue);
            currentBaller.animator.Play(stateName, 0, 0f);
            currentBaller.animator.Update(0);
            CoreGameManager.current.stopKinetic();
            CoreGameManager.current.footBallAnimatorController.playStateName(currentBaller, footStateName);

            float startExeTime = 0;
            // The animation is held for the param's waitingTimeWhenEnding, counted by adding
            // deltaTime.
            float checkTime = footingParam.waitingTimeWhenEnding;
            //控制时间
            while (startExeTime <= checkTime) {
                startExeTime += GM.current.deltaTime;
                if (currentBaller.stopAI
                    || currentBaller != CoreGameManager.current.lastHoldingBaller
                    || CoreGameManager.current.possessingBaller != currentBaller
                    || CoreGameManager.current.notNormalGame()) {
                    //停止动画
                    currentBaller.useRootMotionBySkill = false;
                    currentBaller.stopTickMoveTo = false;
                    stopThisAi(currentBaller);
                    // Clearing lastPossessingBaller makes the next run by this baller count as a
                    // fresh possession.
                    CoreGameManager.current.lastPossessingBaller = null;
                    CoreGameManager.current.footBallAnimatorController.stopAnimator();
                    currentBaller.animator.SetFloat(footingParam.paramName, footingParam.endParamValue);
                    yield break;
                } else {
                    yield return new WaitForEndOfFrame();
                }
            }
            CoreGameManager.current.footBallAnimatorController.stopAnimator();
            currentBaller.animator.SetFloat(footingParam.paramName, footingParam.endParamValue);
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();

        currentBaller.useRootMotionBySkill = false;
        currentBaller.stopTickMoveTo = false;
        //播放动画
        CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out this.dribblingTimeLimit);
        this.dribblingTimeLimit = 1f;
        // Counts down only in frames where a pass is possible. A pass exit needs it below 0, so
        // passing waits for more than 0.5 s of pass-ready frames in this run.
        float xiaoFeiXiaoMinTime = 0.5f;
        //执行盘带
        while ((CoreGameManager.current.matchState == MatchState.Normal
                || CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
            && (targetPos - currentBaller.transform.position).sqrMagnitude >= 0.16f
            && dribblingTime_ < dribblingTimeLimit
            && !CoreGameManager.current.football.GetComponent<Collider>().enabled
            && CoreGameManager.current.possessingBaller == currentBaller
            && !currentBaller.stopAI) {
            // The loop continues while all of these hold: the match is normal or in 3-person-pass
            // training, the baller is at least 0.4 units from the target (0.16 squared), the time
            // limit has not been reached, the ball's collider is disabled, and the baller still
            // has possession without stopAI.
            bool isToBlockTackle = canBlockTackle(currentBaller);
            bool isToShoot = canShoot(currentBaller);
            bool isToPass = canPass(currentBaller);
            bool isToTika = currentBaller.isSkillTikiTaka();
            if (isToPass) {
                xiaoFeiXiaoMinTime -= GM.current.deltaTime;
                //双边带球不能射门
                if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM
                    || currentBaller.formationPosInfo.cardPosition == CardPostion.LM) {
                    isToShoot = false;
                }
            }
            // Exit priority is block tackle, then pass, then shoot, then tiki-taka. A pass-ready
            // frame that fails the XiaoFeiXiao or countdown test falls through to the shoot check;
            // if no branch exits, the dribble goes on.
            if (isToBlockTackle || isToShoot || isToPass || isToTika) {
                if (isToBlockTackle) {
                    CoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    // A new defender restarts the block count, which BlockTackleAI reads as
                    // loopNum. lastLastDefenseBaller then remembers this defender for the next
                    // comparison and for canBlockTackle's repeat limit.
                    if (currentBaller.lastDefenseBaller != currentBaller.lastLastDefenseBaller) {
                        //currentBaller被另外一个人拦截
                        currentBaller.blockTackleNum = 0;
                    } 
                    currentBaller.lastLastDefenseBaller = currentBaller.lastDefenseBaller;
                    currentBaller.isDribblingThinkOK = true;
                    // Random.Range on ints excludes the upper bound, giving 1 to 6.
                    // BlockTackleAI's think fires only on 1, and its execute maps each value to a
                    // receive variant.
                    currentBaller.blockTackleRandomNumber = UnityEngine.Random.Range(1, 7);
                    yield break;
                } else if (isToPass && currentBaller.isSkillXiaoFeiXiao() == false && xiaoFeiXiaoMinTime < 0) {
                    CoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    currentBaller.isDribblingThinkPassOK = true;
                    yield break;
                } else if (isToShoot) {
                    CoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    yield break;
                } else if (isToTika &&
                    CoreGameManager.current.playMode == PlayMode.AutoPlay &&
                    canTika(currentBaller)) {
                    // The tiki-taka exit applies only in AutoPlay when canTika allows it, and
                    // reuses the pass flag for the hand-off.
                    CoreGameManager.current.lastPossessingBaller = null;
                    stopThisAi(currentBaller);
                    currentBaller.isDribblingThinkPassOK = true;
                    yield break;
                }
            } 
            
            //进入最终AI状态
            dribblingTime_ += GM.current.deltaTime;
            // The running time is copied to the baller each frame, and stopThisAi sets both back
            // to zero.
            currentBaller.dribllingTime = dribblingTime_;
            Debug.DrawLine(currentBaller.transform.position, targetPos, Color.yellow, 0.1f);

            //---日志AI开始---
            if (CoreGameManager.current.teamA == currentBaller.team) {
                float playerPosX = currentBaller.transform.position.x;
                float playerPosZ = currentBaller.transform.position.z;
                if (Mathf.Abs(playerPosZ - 0f) <= 0.5f
                    || Mathf.Abs(playerPosZ - 10) <= 0.5f
                    || Mathf.Abs(playerPosZ - 20) <= 0.5f
                    || Mathf.Abs(playerPosZ - 30) <= 0.5f) {
                    //发起进攻
                    UnityEngine.Random.Range(0, 100);
                    if (playerPosX < -14) {
                        CMM.current.playCommentary(CommentaryAudioNames.AudioName._17take_ball_left, 2);
                    } else if (playerPosX <= 14) {
                        CMM.current.playCommentary(CommentaryAudioNames.AudioName._18take_ball_mid, 2);
                    } else if (playerPosX > 14) {
                        CMM.current.playCommentary(CommentaryAudioNames.AudioName._19take_ball_right, 2);
                    }
                    CMM.current.playCommentary(CommentaryAudioNames.AudioName._20___ + "" + UnityEngine.Random.Range(1, 3), 2);
                }
            }
            //---日志AI结束---
            if (!this.isCutIn) {
                //判断是否切入
                if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB
                    || currentBaller.formationPosInfo.cardPosition == CardPostion.LM
                    || currentBaller.formationPosInfo.cardPosition == CardPostion.LW
                    || currentBaller.formationPosInfo.cardPosition == CardPostion.RB
                    || currentBaller.formationPosInfo.cardPosition == CardPostion.RM
                    || currentBaller.formationPosInfo.cardPosition == CardPostion.RW) {
                    //所有边卡发起进攻时进行判定
                    float currentZ = currentBaller.transform.position.z;
                    // Cut-in tests for wide positions, checked in order. Within 3 units of maxX in
                    // |z| always cuts in. Within 8 units there is one random roll per run, guarded
                    // by isExe8m. Otherwise, within 20 of the goal-line centre, the opponent's
                    // best defender must be more than 5 away and more than 60 degrees off the line
                    // to goal. Example: maxX 50 and |z| 44 leave a gap of 6, so only the roll
                    // applies.
                    float disToGoalMouth = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0, 0, sign * 52.5f));

                    currentZ = Mathf.Abs(currentZ);
                    if ((maxX - currentZ) <= 3) {
                        this.isCutIn = true;

                    } else if ((maxX - currentZ) <= 8 && !this.isExe8m) {
                        //离禁区8米处1/2概率产生切入
                        this.isExe8m = true;
                        if (CCMath.Randaom1_101() > 50) {
                            this.isCutIn = true;
                        }
                    } else if (disToGoalMouth <= 20 && currentBaller.theOtherTeam.myTeamBestDefender != null) {
                        //离禁区20米，如果有对方后防员，并且在切入门柱范围里，只用第一人切入
                        float disBetweenTwo = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
                        Vector3 toGoalLine = new Vector3(0, 0, sign * 52.5f) - base.transform.position;
                        Vector3 toBestDefender = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - base.transform.position;
                        float bestDefenderAngle = Vector3.Angle(toGoalLine.normalized, toBestDefender.normalized);
                        if (disBetweenTwo > 5 && bestDefenderAngle > 60) {
                            this.isCutIn = true;
                        }
                    }
                    if (this.isCutIn) {
                        // The target becomes the point half a unit past the end at x = 0, the same
                        // point as firstTempGK.
                        this.targetPos = new Vector3(0f, 0f, (maxX + 0.5f) * sign);
                    }
                }
            }

            if (this.isCutIn) {
                // The cut-in flag clears once the baller is within 0.2 of firstTempGK, which lets
                // the wide-position tests run again on later frames.
                float distanceToTargetPos = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, firstTempGK);
                if (distanceToTargetPos < 0.2f) {
                    this.isCutIn = false;
                }
            }

            // Skills override the target every frame. XiaoFeiXiao cancels a cut-in and aims at the
            // goal mouth centre. KuangFeng runs straight up the field at the current x, unless a
            // repeat run is already cutting in.
            if (currentBaller.isSkillXiaoFeiXiao()) {
                this.isCutIn = false;
                if (this.targetPos != currentBaller.theOtherTeam.goalmouthCenterPoint) {
                    this.targetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
                }
            } else if (currentBaller.isSkillKuangFeng()) {
                //先有切入，其余带球员取消
                if (this.isLastOne && this.isCutIn) {
                    this.isKuangFeng = false;
                } else {
                    this.isKuangFeng = true;
                    this.targetPos = new Vector3(currentBaller.transform.position.x, 0, currentBaller.team.attackForward.z * 52.5f);
                }
            }

            //判断带球是否进入门区
            if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35 && Mathf.Abs(currentBaller.transform.position.x) <= 20 && !isDribblingInGoal) {
                //带球进入门区，挡是否做铲球堵截判断
                isDribblingInGoal = true;
                // Entering the zone at 35 or more along the attack direction with |x| ≤ 20
                // triggers checkDribblingBall once per possession sequence, because
                // isDribblingInGoal resets only when a new baller takes over.
                currentBaller.checkDribblingBall(targetPos);
            }
            currentBaller.isNormalDribbling = true;
            // Each frame reads the maximum velocity again and steers toward targetPos at that
            // speed.
            currentVelocity = currentBaller.getMaxVelocity();
            Debug.DrawLine(currentBaller.transform.position, targetPos, Color.yellow, 0.1f);
            currentBaller.ForwardTo(targetPos, currentVelocity, targetPos);
            

            // Once the ball's |z| reaches 52.5, the goal check is opened on each frame.
            if (Mathf.Abs(football.transform.position.z) >= 52.5f) {
                football.openGoalCheck();
            }

            // Energy drains each frame only while time runs and the last defender, if there is
            // one, is not force-snatching.
            if(Time.timeScale != 0) {
                //对手非夺取状态时消耗能量
                if ((currentBaller.lastDefenseBaller == null) || ( currentBaller.lastDefenseBaller != null &&!currentBaller.lastDefenseBaller.isForceSnatch)) {
                    ConsumeEnergy(currentBaller);
                }
            }
            yield return new WaitForEndOfFrame();
        }//end while
        // Reached when a loop condition fails; the early exits above call stopThisAi themselves
        // before yield break.
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// 这个机制就是处理队友来接球的时候，currentBaller球员要就行转身，这个引起的动画问题
    /// </summary>
    private IEnumerator executeJoinReceiveAction(Baller currentBaller, Vector3 newPositionForBall) {
        this.stopJoinReceive = false;
        yield break;
    }

    /// <summary>
    /// Velocity is zeroed and stopTickMoveTo cleared only outside MatchState.Normal. In every state
    /// the dribble ball animator stops, the dribbling timers reset and lastExitDribblingAITime
    /// records the exit.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller) {
        if (CoreGameManager.current.matchState != MatchState.Normal) {

            currentBaller.setTempVelocity(Vector3.zero);
            if (currentBaller.stopTickMoveTo) {
                currentBaller.stopTickMoveTo = false;
            }
        }
        CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        dribblingTime_ = 0;
        currentBaller.dribllingTime = dribblingTime_;
        countTotal = 0;
        currentBaller.lastExitDribblingAITime = Time.time;
    }

    /// <summary>
    /// Triggers the SinglePoleAICondition passive skill when no opponent other than their
    /// goalkeeper is ahead of the dribbler along the attack direction. Example: attacking toward +z
    /// from z = 30, an opponent at z = 31 clears isDouble, while opponents at 30 or below leave it
    /// set.
    /// </summary>
    protected virtual void exePassive(Baller currentBaller) {
        //是否触发非常规球员单门被夹判断
        float distanceMin = float.MaxValue;
        bool isDouble = true;
        Baller tempballer = null;
        int sign = currentBaller.team.attackForward.z > 0 ? 1 : -1;
        for (int index = 0, length = currentBaller.theOtherTeam.ballers.Length; index < length; index++) {
            tempballer = currentBaller.theOtherTeam.ballers[index];
            if (tempballer == currentBaller.theOtherTeam.GKBaller || tempballer == currentBaller) continue;
            if (sign == 1 && tempballer.transform.position.z > currentBaller.transform.position.z
                || sign == -1 && tempballer.transform.position.z < currentBaller.transform.position.z) {
                isDouble = false;
            }
            float distance = Vector3.Distance(currentBaller.transform.position, tempballer.transform.position);
            if (distance < distanceMin) {
                distanceMin = distance;
            }
        }

        if (isDouble) {
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
        }
    }

    /// <summary>
    /// Decides whether the dribble should stop for a block tackle. It refuses within 5 units of a
    /// side or end line, with no last defender, within 20 of the opponent end line's centre, when
    /// the dribbler is already past the defender, or when the count is above 1 against the same
    /// remembered defender.
    /// </summary>
    protected bool canBlockTackle(Baller currentBaller) {
        Baller defender = currentBaller.lastDefenseBaller;
        float angle_Max_StrongBlockTackle = 60; //强逼抢角度限定
        float distance_Max_StrongBlockTackle = 3; //强逼抢最大范围
        float distance_Min_StrongBlockTackle = 1.5f; //强逼抢最小范围
        float distance_Min_WeakBlockTackle = 0.5f; //弱逼抢最小范围
        float maxBlockDistance = 5f;//防守边界
        float sqrStopDistance = sqr_stop_distance;
        if (GM.current.field.Width * 0.5f - Mathf.Abs(currentBaller.transform.position.x) < maxBlockDistance) {
            return false;
        }
        if (GM.current.field.Length * 0.5f - Mathf.Abs(currentBaller.transform.position.z) < maxBlockDistance) {
            return false;
        }
        if (defender == null) return false;

        //判断带球人距离对方底线的距离
        float sign = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0, 0, sign * GM.current.field.Length * 0.5f)) < sqrStopDistance)
            return false;

        //判断带球人比防守人是否更加具有前威胁性
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z > defender.transform.position.z * currentBaller.team.attackForward.z)
            return false;

        //判断当前逼抢是为了限制运动员过分剃刀无法控球导致连续逼抢操作无效问题
        if (currentBaller.blockTackleNum > 1 && defender == currentBaller.lastLastDefenseBaller)
            return false;

        if (defender != null) {
            //1.进入合法逼抢范围
            //2.在合法角度范围60度之内
            //3.以上满足才能真正进入夺取区域夺取逻辑
            float distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, defender.transform.position);
            Vector3 toGoal = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
            Vector3 toDefender = defender.transform.position - currentBaller.transform.position;
            float angle = Vector3.Angle(toGoal.normalized, toDefender.normalized);
            bool isEffection = false;

            // The first block (count 0) only needs the defender within 3 units, at any angle.
            // Later blocks need 0.5 to 3 units, the two bands meeting at 1.5, and the defender
            // within 60 degrees of the line to goal. Example: count 1, distance 2, angle 70
            // returns false.
            if (currentBaller.blockTackleNum == 0) {
                //第一次逼抢是使用
                if (distance <= distance_Max_StrongBlockTackle) {
                    isEffection = true;
                }
            } else {
                if (distance >= distance_Min_StrongBlockTackle && distance <= distance_Max_StrongBlockTackle && Mathf.Abs(angle) <= angle_Max_StrongBlockTackle) {
                    isEffection = true;
                }
                if (distance >= distance_Min_WeakBlockTackle && distance <= distance_Min_StrongBlockTackle && Mathf.Abs(angle) <= angle_Max_StrongBlockTackle) {
                    isEffection = true;
                }
            }
            if (isEffection) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks at most once every 0.2 s; calls in between return false, and the timestamp moves even
    /// when the check fails. Only AutoPlay or teamB can shoot from a dribble.
    /// </summary>
    protected bool canShoot(Baller currentBaller) {
        if (Time.time - lastThinkShootTime > 0.2f)
        {
            lastThinkShootTime = Time.time;
            return (CoreGameManager.current.playMode == PlayMode.AutoPlay
                || currentBaller.team == CoreGameManager.current.teamB)
                && currentBaller.canDribblingShoot();
        }

        return false;
    }

    /// <summary>
    /// Uses the same team gate as canShoot but is evaluated on every call.
    /// </summary>
    protected bool canPass(Baller currentBaller) {
        return (CoreGameManager.current.playMode == PlayMode.AutoPlay
            || currentBaller.team == CoreGameManager.current.teamB)
            && currentBaller.canDribblingPass(currentBaller);
    }

    /// <summary>
    /// Away from the out line, more than 5 units short of getOutLineZ in the attack direction,
    /// tiki-taka is always allowed. Near it, a defender must be within 5 units and within 60
    /// degrees of the line to goal.
    /// </summary>
    protected bool canTika(Baller currentBaller) {
        Baller defender = currentBaller.lastDefenseBaller;
        float angle_Max_StrongBlockTackle = 60; //强逼抢角度限定
        float maxBlockDistance = 5f;//防守边界
        bool isNearBound = false;
        float curentBoundZ = CoreGameManager.current.getOutLineZ();
        if (currentBaller.team.attackForward.z > 0) {
            if (currentBaller.transform.position.z >= curentBoundZ - 5f) {
                isNearBound = true;
            }
        } else {
            if (currentBaller.transform.position.z <= curentBoundZ + 5f) {
                isNearBound = true;
            }
        }
        if (!isNearBound) return true;
        if (isNearBound && defender != null) {
            float distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, defender.transform.position);
            Vector3 toGoal = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
            Vector3 toDefender = defender.transform.position - currentBaller.transform.position;
            float angle = Vector3.Angle(toGoal.normalized, toDefender.normalized);
            if (distance <= maxBlockDistance && Mathf.Abs(angle) <= angle_Max_StrongBlockTackle) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A turning animation is needed only on a fresh possession, without the TikiTaka skill, when
    /// canDribblingTurn allows it and the target is at least 45 degrees off the flattened facing.
    /// </summary>
    private bool needJoinReceiveAction(Baller currentBaller, Vector3 newPositionForBall) {
        if (isLastOne) return false;
        if (currentBaller.isSkillTikiTaka()) return false;
        //球员正侧身带球，并且带球方向需要大幅度与当前方向差异(直接判断，此时值取45"为直线方向" 90度为侧面方向， 135度
        // 度为侧回跑方向。)
        //不能中断，如果是正常状态
        if (!currentBaller.canDribblingTurn()) return false;
        Vector3 ownDir = currentBaller.transform.forward.normalized;
        Vector3 newDir = (newPositionForBall - currentBaller.transform.position).normalized;
        ownDir.y = 0;
        newDir.y = 0;
        if (Vector3.Angle(ownDir, newDir) < 45) return false;
        return true;
    }

    /// <summary>
    /// Hook called at the start of each execute, before any target is chosen; empty here.
    /// </summary>
    protected virtual void reset(Baller currentBaller) {
    }

    virtual public Vector3 moveTarget() {
        return targetPos;
    }

    /// <summary>
    /// Default ball placement, which BreakThroughAI overrides.
    /// </summary>
    protected virtual Vector3 GenerateBallNewPosition(Baller baller, Football football) {
        return baller.generateBallNextAttackPosition(0f);
    }

    /// <summary>
    /// 这个目标是设置看的
    /// </summary>
    protected virtual UnityEngine.Vector3 getTarget(Baller currentBaller) {
        float xMax = 0;
        float maxX = GM.current.field.Length * 0.5f;
        float sign = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        currentVelocity = currentBaller.getMaxVelocity();
        float reviseMaxVelocity = currentBaller.getMaxVelocity();
        float sginTeam = currentBaller.team.attackForward.z;

        Baller[] ballersInit = currentBaller.team.ballers
            .Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition)
            .OrderBy(a => a.tableFormationPosition.x).ToArray();
        int lenBallerInit = ballersInit.Length;
        int index = 0;
        for (int i = 0; i < ballersInit.Length; i++) {
            // The lane index is found by matching tableFormationPosition.x; with no match it stays
            // 0.
            if (currentBaller.tableFormationPosition.x == ballersInit[i].tableFormationPosition.x) {
                index = i;
                break;
            }
        }

        float perx;
        float minX;
        float x;
        float z;

        // X1 to X2 is cut into equal lanes, one per teammate sharing this card position, and a
        // random x is drawn inside this baller's lane. attackForward.z mirrors the lane for a team
        // attacking toward -z. Example: X1 -20, X2 20, two such teammates and attackForward.z 1
        // give perx 20, so index 0 draws x in [-20, 0] and index 1 in [0, 20].
        perx = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / lenBallerInit * sginTeam;
        minX = currentBaller.attackScope.X1 * sginTeam + (perx) * (index );
        xMax = currentBaller.attackScope.X1 * sginTeam + (perx) * (index + 1);
        x = UnityEngine.Random.Range(minX, xMax);
        z = (currentBaller.attackScope.Y1 + 55.384617f) * sginTeam;

        // Central positions keep the lane target until the baller is within 0.5 of its depth, then
        // aim at x = 0 just past the end of the field.
        if (currentBaller.formationPosInfo.cardPosition == CardPostion.CAM
            || currentBaller.formationPosInfo.cardPosition == CardPostion.CB
            || currentBaller.formationPosInfo.cardPosition == CardPostion.CDM
            || currentBaller.formationPosInfo.cardPosition == CardPostion.CM
            || currentBaller.formationPosInfo.cardPosition == CardPostion.ST) {
            float ballZ = Mathf.Abs(currentBaller.transform.position.z);
            float zMax = Mathf.Abs(z);
            if (ballZ >= zMax - 0.5f) {
                x = 0f;
                z = (maxX + 0.5f) * sign;
            }
        } else if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB
            || currentBaller.formationPosInfo.cardPosition == CardPostion.LM
            || currentBaller.formationPosInfo.cardPosition == CardPostion.LW
            || currentBaller.formationPosInfo.cardPosition == CardPostion.RB
            || currentBaller.formationPosInfo.cardPosition == CardPostion.RM
            || currentBaller.formationPosInfo.cardPosition == CardPostion.RW) {
            // Wide positions split the scope width into thirds: left-side cards take the first
            // third and right-side cards the last. LM and RM then replace both bounds with fixed
            // values 26 to 33, negative for LM. z is 20 units ahead, capped at maxX - 4. Example:
            // sign 1, z 40, maxX 50 gives min(60, 46) = 46.
            float angeleUnite = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / 3;
            float smallangleIn = currentBaller.attackScope.X1 * sginTeam + angeleUnite * 2 * sginTeam;
            float smallangleOut = currentBaller.attackScope.X1 * sginTeam + angeleUnite * 3 * sginTeam;
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB
             || currentBaller.formationPosInfo.cardPosition == CardPostion.LM
             || currentBaller.formationPosInfo.cardPosition == CardPostion.LW
                ) {
                smallangleIn = currentBaller.attackScope.X1 * sginTeam;
                smallangleOut = currentBaller.attackScope.X1 * sginTeam + angeleUnite * 1 * sginTeam;
            } else {
                smallangleIn = currentBaller.attackScope.X1 * sginTeam + angeleUnite * 2 * sginTeam;
                smallangleOut = currentBaller.attackScope.X1 * sginTeam + angeleUnite * 3 * sginTeam;
            }
          
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LM) {
                smallangleIn = -26f * sginTeam;
                smallangleOut = -33f * sginTeam;
            } else if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM) {
                smallangleIn = 26f * sginTeam;
                smallangleOut = 33f * sginTeam;
            }
            x = UnityEngine.Random.Range(smallangleIn, smallangleOut);
            z = Mathf.Min((currentBaller.transform.position.z + 20 * sign) * sign, maxX - 4) * sign;
            // Within 25 of the goal centre, the target switches to the goal centre itself, unless
            // a non-goalkeeper opponent is deeper in |z| and within 60 degrees of the line to
            // goal. The scan starts at index 1, so ballers[0] is not checked.
            if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position,
                currentBaller.theOtherTeam.goalmouthCenterPoint) < 25) {
                //插入射门点
                bool isExistEnemy = false;
                for (int i = 1; i < currentBaller.theOtherTeam.ballers.Length; i++) {
                    Baller tempBaller = currentBaller.theOtherTeam.ballers[i];
                    //不是守门员，并且在前面并且角度范围不超过60°
                    if (tempBaller.formationPosInfo.cardPosition != CardPostion.GK) {
                        Vector3 toGoal = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
                        Vector3 toOpponent = tempBaller.transform.position - currentBaller.transform.position;
                        float angle = Vector3.Angle(toGoal.normalized, toOpponent.normalized);
                        if (
                            Mathf.Abs(tempBaller.transform.position.z) > Mathf.Abs(currentBaller.transform.position.z)
                            && Mathf.Abs(angle) <= 60) {
                            isExistEnemy = true;
                            break;
                        }
                    }
                }
                if (!isExistEnemy) {
                    x = currentBaller.theOtherTeam.goalmouthCenterPoint.x;
                    z = currentBaller.theOtherTeam.goalmouthCenterPoint.z;
                }
            }
        }
        // When the baller's |x| is 4 or more, z is kept within ±51; nearer the centre line no
        // clamp applies.
        if (Mathf.Abs(currentBaller.transform.position.x) >= 4) {
            if (z >= 52) {
                z = 51;
            } else if (z <= -52) {
                z = -51;
            }
        }
        return new Vector3(x, 0, z);
    }

    /// <summary>
    /// Skipped while paused. Otherwise the ball is placed 0.31 units from the baller toward target,
    /// at a random height between 0.12 and 0.13.
    /// </summary>
    protected virtual void ResetFootballPos(Baller currentBaller, Vector3 target, Football footBall) {
        if (Time.timeScale != 0) {
            Vector3 pos = currentBaller.transform.position + 0.31f * (target - currentBaller.transform.position).normalized;
            float height = UnityEngine.Random.Range(0.12f, 0.13f);
            pos.y = height;
            footBall.transform.position = pos;
        }
    }

    /// <summary>
    /// Per-frame drain. It multiplies a quadratic in speed / 10000, then (0.66 + 0.14 × steps),
    /// then 2700 over (time factor × target frame rate), then 0.33. Example: speed 8000, steps 2,
    /// factor 1 and 60 fps give 0.9504 × 0.94 × 45 × 0.33 ≈ 13.27. steps of -99 counts as 0.
    /// </summary>
    protected virtual void ConsumeEnergy(Baller currentBaller) {
        bool isMyselfTeam = false;
        float A = -0.84f, B = 1.76f, C = 0.08f, D = 0.66f, E = 0.14f;
        float tempTimeScale = CoreGameManager.current.getTimeDynamicFactor();
        int tempFrame = Application.targetFrameRate;
        float speed = currentBaller.dataRevise.speed;
        int steps = currentBaller.data.steps;
        if (steps == -99)
        {
            steps = 0;
        }
        float energy = (Mathf.Pow(speed / 10000, 2) * A + speed / 10000 * B + C) *
            (D + E * steps) *
            //2700.0f为系统校准数值
            (2700.0f / (tempTimeScale * tempFrame));
        energy *= 0.33f;
        currentBaller.consumeEnergy(energy, isMyselfTeam);

    }

    /// <summary>
    /// 体能是否存在问题，在截持球AI中统一扣除
    /// </summary>
    /// <param name="currentBaller"></param>
    protected virtual void ConsumeEnergyConflict(Baller currentBaller) {
        //计算球员和防守球员冲突造成的体能损负
        bool isMyselfTeam = true;
        // Both sides are charged once per clash with isMyselfTeam true; the defender charge is
        // skipped when lastDefenseBaller is missing.
        float attaclerHP = caculateHoldingBallerHP(currentBaller);
        float defenderHP = caculateDefenderBallerHP(currentBaller);

        currentBaller.consumeEnergy(attaclerHP, isMyselfTeam);
        Baller defender = currentBaller.lastDefenseBaller;
        if (defender)
            defender.consumeEnergy(defenderHP, isMyselfTeam);

    }

    /// <summary>
    /// 成功盘带一步，计算持球人的牛和防守方的牛
    /// </summary>
    /// <returns></returns>
    protected virtual float caculateHoldingBallerHP(Baller attackBaller) {
        // The attacker's cost is 8% of the defender's compete, capped at 10% of the attacker's
        // hpMaxValue, and 0 with no defender. Example: compete 500 gives 40; with hpMaxValue 300
        // the cap of 30 applies.
        Baller defenderBaller = attackBaller.lastDefenseBaller;
        if (defenderBaller == null) return 0;
        float defenderForce = defenderBaller.dataRevise.compete;
        float betweenValue = 0.08f;
        float changeCount = defenderForce * betweenValue;
        float maxChangeCount = attackBaller.hpMaxValue * 0.1f;
        if (changeCount > maxChangeCount) {
            changeCount = maxChangeCount;
        }
        return changeCount;
    }
    /// <summary>
    /// 成功盘带一步，计算持球人的牛和防守方的牛
    /// </summary>
    /// <returns></returns>
    protected virtual float caculateDefenderBallerHP(Baller defenderBaller) {
        // Uses the same 8% rate and 10% cap, but compete and hpMaxValue both come from the baller
        // passed in; null gives 0.
        Baller dribblingBaller = defenderBaller;
        if (dribblingBaller == null) return 0;
        float dribblingForce = dribblingBaller.dataRevise.compete;
        float betweenValue = 0.08f;
        float changeCount = dribblingForce * betweenValue;
        float maxChangeCount = defenderBaller.hpMaxValue * 0.1f;
        if (changeCount > maxChangeCount) {
            changeCount = maxChangeCount;
        }
        return changeCount;
    }

    /// <summary>
    /// Uses this component's own transform, not a baller's. Pitch and yaw are offset by the given
    /// angles, the point lies distance ahead along that rotation, and a negative y is mirrored
    /// above ground.
    /// </summary>
    protected virtual Vector3 generateNewPoint(float xOffsetAngle, float yOffsetAngle, float distance) {
        Quaternion aroundFacingRot = Quaternion.Euler(transform.rotation.eulerAngles.x + xOffsetAngle,
                                        transform.rotation.eulerAngles.y + yOffsetAngle,
                                        transform.rotation.eulerAngles.z);
        Vector3 newPos = transform.position + aroundFacingRot * Vector3.forward * distance;
        newPos = new Vector3(newPos.x, Mathf.Abs(newPos.y), newPos.z);
        return newPos;
    }

    /// <summary>
    /// Marks the named AI on baller as ReadyForExecuting when isShowBlockTackleUnionReceiveAI holds
    /// for that baller. An AI already executing is left alone, and a null baller or a missing AI
    /// does nothing.
    /// </summary>
    protected void exeActionAI(Baller baller, string className) {
        if (!baller)
            return;
        if (baller.isShowBlockTackleUnionReceiveAI(baller)) {
            AI<Baller> findAI = baller.getPriorityAI(className);
            if (findAI != null) {
                if (findAI.executeState != AIExecuteState.Executing) {
                    findAI.executeState = AIExecuteState.ReadyForExecuting;
                }
            }
        }
    }
    /// <summary>
    /// 带球前行时球员的动画和铲球窗口之前强制结束，这个逻辑就是填写结束用的
    /// </summary>
    protected void exeSelfActionAI(Baller baller, string className) {
        if (!baller)
            return;
        //切换盘带状态，结束接应AI
        if (baller.isSkillShootWithBaller(baller)) {
            // Follows the same pattern as exeActionAI, but the gate is isSkillShootWithBaller.
            AI<Baller> findAI = baller.getPriorityAI(className);
            if (findAI != null) {
                if (findAI.executeState != AIExecuteState.Executing) {
                    findAI.executeState = AIExecuteState.ReadyForExecuting;
                }
            }
        }
    }

    /// <summary>
    /// Order matters: the ball is moved toward targetPos first, then its position, flattened to y =
    /// 0, becomes the trigger position, and daiqiuT and countTotal restart.
    /// </summary>
    public virtual void resetTriggerPosition(Baller currentBaller) {
        Football football = CoreGameManager.current.football;
        ResetFootballPos(currentBaller, targetPos, football);
        currentBaller.triggerPosition = football.transform.position;
        currentBaller.triggerPosition.y = 0;
        currentBaller.daiqiuT = 0;
        countTotal = 0;
    }
}
