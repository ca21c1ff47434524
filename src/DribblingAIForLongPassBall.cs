/*
 * Runs a ball holder's dribble as a coroutine toward a computed target, in normal play and in
 * three training match states. execute prepares the baller (passive skill check, body collider
 * off, ball set just ahead), picks a target with getTarget, starts the dribble animation that
 * supplies the time limit, then loops once per end of frame. Each pass it moves the baller, may
 * play commentary for teamA, and drains energy. Each pass also checks canBlockTackle, canShoot and
 * canPass; if any is true it stops and leaves result flags on the baller. stopThisAi undoes the
 * setup done by reset, and targetPos, dribblingTime_ and countTotal are instance state shared
 * between these calls.
 */
#pragma warning disable 109
using System;
using System.Collections;
using UnityEngine;
using UniLinq;
using IFix.Core;
/// <summary>
/// Dribbling behaviour built on HoldingBallAI; the base class decides when ready, think and execute
/// are called.
/// </summary>
public class DribblingAIForLongPassBall : HoldingBallAI
{
    protected const float sqr_slow_distance = 100.0f;
    /// <summary>
    /// Value 20 is used as a plain distance in canBlockTackle, as a forward step in metres in
    /// getTarget and as a z mark in execute, never squared.
    /// </summary>
    protected const float sqr_stop_distance = 20.0f;
    /// <summary>
    /// Initial value only; execute overwrites it through the out parameter of playDaiQiu before the
    /// loop reads it.
    /// </summary>
    protected float dribblingTimeLimit = 100.0f;
    protected Vector3 targetPos = Vector3.zero;
    /// <summary>
    /// getTarget sets this to the baller's max velocity, but each loop pass in execute replaces it
    /// with 6.4.
    /// </summary>
    protected float currentVelocity;
    /// <summary>
    /// Adds up the loop's frame times, is copied onto the baller's dribllingTime, and is zeroed in
    /// execute and stopThisAi.
    /// </summary>
    protected float dribblingTime_;
    protected float trunAngle;
    protected int countTotal;
    /// <summary>
    /// Time of the last real shoot check, so canShoot runs its full test at most every 0.2 s.
    /// </summary>
    protected float lastThinkShootTime;
    protected float limitZ = 35.0f;
    /// <summary>
    /// Cleared by executeJoinReceiveAction.
    /// </summary>
    private bool stopJoinReceive;
    private bool isLastOne;
    private bool isCutIn;
    private bool isExe8m;

    /// <summary>
    /// Sets the fields inherited from the base AI; level is raised by one from whatever the base
    /// gives it.
    /// </summary>
    public DribblingAIForLongPassBall()
    {
        ratio = 0.132f;
        priority = AIPriority.Low;
        level++;
        param = AnimatorParam.Dribbling;
        colorButton = 4;
    }

	/// <summary>
	/// The three training states and Normal all defer to baseReady; any other match state refuses.
	/// </summary>
	protected override bool ready(Baller currentBaller)
	{
		if (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass ||
			CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter || 
			CoreGameManager.current.matchState == MatchState.TrainLongPassBall)
		{
			return baseReady(currentBaller);
		}
		else if (CoreGameManager.current.matchState == MatchState.Normal)
		{
			return baseReady(currentBaller);
		}
		return false;
    }
    /// <summary>
    /// A goalkeeper never dribbles here; otherwise the match must be normal and this baller must
    /// hold the ball.
    /// </summary>
    protected override bool think(Baller currentBaller)
    {
        if (currentBaller.scopeOfActivities.cardPosition == CardPostion.GK)
            return false;
        return isMatchNormal() && CoreGameManager.current.possessingBaller == currentBaller;
    }

    /// <summary>
    /// Decides whether to stop dribbling and go into a block tackle against lastDefenseBaller. On
    /// the first attempt (blockTackleNum 0) any defender within 3 qualifies at any angle. On later
    /// attempts the defender must be 0.5 to 3 away and within 60 degrees of the goal direction.
    /// Example: blockTackleNum 1, distance 2.5, angle 70 gives false.
    /// </summary>
    protected bool canBlockTackle(Baller currentBaller)
    {
        var lastDefenseBaller = currentBaller.lastDefenseBaller;
        float angle_limit = 60.0f;
        float distance_limit1 = 3.0f;
        float distance_limit2 = 1.5f;
        float distance_limit3 = 0.5f;

        float xzDistance_limit = 5.0f;
        float distance_limit_goal = sqr_stop_distance;
        // Within 5 of a side line or an end line the baller never block tackles.
        if (GM.current.field.Width * 0.5f - Mathf.Abs(currentBaller.transform.position.x) < xzDistance_limit)
            return false;
        if (GM.current.field.Length * 0.5f - Mathf.Abs(currentBaller.transform.position.z) < xzDistance_limit)
            return false;
        if (lastDefenseBaller == null)
            return false;
        float sign = (currentBaller.theOtherTeam.goalmouthCenterPoint.z) / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        // Distance to the centre of the goal line being attacked; within 20 of it, no block
        // tackle.
        var distance_goal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0.0f, 0.0f, sign * GM.current.field.Length * 0.5f));
        if (distance_goal < distance_limit_goal)
        {
            return false;
        }
        // Scaling both z values by attackForward.z makes the test mean "already past the defender"
        // for either attack direction.
        if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >
            lastDefenseBaller.transform.position.z * currentBaller.team.attackForward.z)
            return false;
        // After more than two block tackles against the same defender as last time, no further one
        // is tried.
        if (currentBaller.blockTackleNum > 2 && lastDefenseBaller == currentBaller.lastLastDefenseBaller)
            return false;
        if (lastDefenseBaller != null)
        {
            var distance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, lastDefenseBaller.transform.position);
            Vector3 vFoe = currentBaller.theOtherTeam.goalmouthCenterPoint - currentBaller.transform.position;
            Vector3 vDefencer = lastDefenseBaller.transform.position - currentBaller.transform.position;
            // Angle in degrees between the direction to the goalmouth and the direction to the
            // defender.
            var angle = Vector3.Angle(vFoe.normalized, vDefencer.normalized);

            bool canBlocking = false;
            if (currentBaller.blockTackleNum == 0)
            {
                if (distance <= distance_limit1)
                {
                    canBlocking = true;
                }
            }
            else
            {
                if (distance >= distance_limit2 && distance <= distance_limit1 && Mathf.Abs(angle) <= angle_limit)
                {
                    canBlocking = true;
                }
                if (distance >= distance_limit3 && distance <= distance_limit2 && Mathf.Abs(angle) <= angle_limit)
                {
                    canBlocking = true;
                }
            }
            if (canBlocking)
            {
                return true;
            }
        }
        return false;
    }

    protected bool canShoot(Baller currentBaller)
    {
        // Calls inside the 0.2 s window return false without asking the baller.
        if (Time.time - lastThinkShootTime > 0.2f)
        {
            lastThinkShootTime = Time.time;
            // Parses as (AutoPlay || teamB) ? canDribblingShoot() : false, so in manual play teamA
            // never auto-shoots.
            return CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB ? currentBaller.canDribblingShoot() : false;
        }
        return false;
    }

    protected bool canPass(Baller currentBaller)
    {
        // Same gate as canShoot but with no time limit, so it is asked every frame.
        return CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB ? currentBaller.canDribblingPass(currentBaller) : false;
    }

    /// <summary>
    /// True only when the baller can turn and the horizontal direction to the new ball position is
    /// 45 degrees or more from the facing direction.
    /// </summary>
    private bool needJoinReceiveAction(Baller currentBaller, Vector3 newPositionForBall)
    {
        if (!currentBaller.canDribblingTurn())
            return false;

        Vector3 currentForward = currentBaller.transform.forward.normalized;
        Vector3 targetForward = (newPositionForBall - currentBaller.transform.position).normalized;
        currentForward.y = 0f;
        targetForward.y = 0f;
        if (Vector3.Angle(currentForward, targetForward) < 45f)
            return false;
        return true;
    }

    /// <summary>
    /// Clears stopJoinReceive and ends on its first step.
    /// </summary>
    IEnumerator executeJoinReceiveAction(Baller currentBaller, Vector3 newPositionForBall)
    {
        stopJoinReceive = false;
        yield break;
    }

    /// <summary>
    /// Main dribble coroutine. It ends through one of the three action checks, which set flags on
    /// the baller, or when the while condition fails, with stopThisAi run on both paths.
    /// </summary>
    protected override IEnumerator execute(Baller currentBaller)
    {
        // Cleared first so the flag is true only if this run ends in a block tackle.
        currentBaller.isDribblingThinkOK = false;
        exePassive(currentBaller);
        reset(currentBaller);
        dribblingTime_ = 0.0f;
        currentBaller.dribllingTime = dribblingTime_;
        targetPos = getTarget(currentBaller);
        // For a baller whose data id is 90041 the target becomes z 55 straight ahead of its
        // current x.
        if (currentBaller.data.id == 90041)
        {
            targetPos = new Vector3(currentBaller.transform.position.x, 0, 55.0f);
        }
        if (targetPos.y < 0)
        {
            targetPos.y = 0;
            UnityEngine.Debug.LogError("this.targetPos:" + this.targetPos);
        }

        // Needs targetPos already set, because the ball is placed 0.31 ahead toward it.
        resetTriggerPosition(currentBaller);
        // Refreshes heartTime with a new random value once the last one has expired.
        if (Time.time - currentBaller.lastReceiveBallTime > currentBaller.heartTime)
        {
            currentBaller.lastReceiveBallTime = Time.time;
            currentBaller.heartTime = currentBaller.getRadomHeart();
        }
        currentBaller.resetTempVelocity();
        // Waits one frame before turning off root motion and starting the dribble animation.
        yield return new WaitForEndOfFrame();
        currentBaller.useRootMotionBySkill = false;
        CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);

        var _football = CoreGameManager.current.football;
        var field_width = GM.current.field.Length;
        var sign = (currentBaller.theOtherTeam.goalmouthCenterPoint.z) / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        // The loop ends when the baller is within 0.4 of the target (0.16 is 0.4 squared), the
        // time limit passes, the ball's collider turns on, possession changes, stopAI is set, or
        // the match state leaves the four listed.
        while ((CoreGameManager.current.matchState == MatchState.Normal ||
                CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass ||
                CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter ||
                CoreGameManager.current.matchState == MatchState.TrainLongPassBall) &&
               (targetPos - currentBaller.transform.position).sqrMagnitude >= 0.16f &&
               dribblingTime_ < dribblingTimeLimit &&
               !CoreGameManager.current.football.GetComponent<Collider>().enabled &&
               CoreGameManager.current.possessingBaller == currentBaller &&
               !currentBaller.stopAI)
        {
            // All three checks run every frame, so canShoot's timestamp moves on even when a block
            // tackle is chosen.
            bool blockTackle = canBlockTackle(currentBaller);
            bool shoot = canShoot(currentBaller);
            bool pass = canPass(currentBaller);
            if (blockTackle || shoot || pass)
            {
                // This path stops the AI itself and returns, so the stopThisAi after the loop is
                // not reached.
                CoreGameManager.current.lastPossessingBaller = null;
                stopThisAi(currentBaller);
                if (blockTackle)
                {
                    // The tackle count restarts when the defender differs from the previous one,
                    // then the current defender is recorded for the next comparison.
                    if (currentBaller.lastDefenseBaller != currentBaller.lastLastDefenseBaller)
                    {
                        currentBaller.blockTackleNum = 0;
                    }
                    currentBaller.lastLastDefenseBaller = currentBaller.lastDefenseBaller;
                    currentBaller.isDribblingThinkOK = true;
                    // Integer Range excludes the upper bound, giving 1 to 6.
                    currentBaller.blockTackleRandomNumber = UnityEngine.Random.Range(1, 7);
                }
                if (pass)
                {
                    currentBaller.isDribblingThinkPassOK = true;
                }
                yield break;
            }
            // When isXiaoFeiXia is positive the target is forced to the goalmouth centre on every
            // pass.
            if(currentBaller.data.isXiaoFeiXia>0 && targetPos != currentBaller.theOtherTeam.goalmouthCenterPoint)
            {
                targetPos = currentBaller.theOtherTeam.goalmouthCenterPoint;
            }

            // Advanced by the frame time read from GM.current, compared against dribblingTimeLimit
            // in the loop condition.
            dribblingTime_ += GM.current.deltaTime;
            currentBaller.dribllingTime = dribblingTime_;
            Debug.DrawLine(currentBaller.transform.position, targetPos, Color.yellow, 0.1f);

            //if user control team dribbig
            if (CoreGameManager.current.teamA == currentBaller.team)
            {
                // Commentary fires on every frame the baller's z stays in one of the bands, so it
                // can be requested on several frames in a row. Example: x -20, z 10.3 plays the
                // left line and then _20___1 or _20___2.
                float _positionX = currentBaller.transform.position.x;
                float _positionZ = currentBaller.transform.position.z;
                // Each test matches z within 0.5 of a mark at 0, 10, 20 or 30.
                // sqr_stop_distance is reused here as z = 20.
                if ((Mathf.Abs(_positionZ - 0.0f) <= 0.5f) || 
					(Mathf.Abs(_positionZ - 10.0f) <= 0.5f) || 
					(Mathf.Abs(_positionZ - sqr_stop_distance) <= 0.5f) || 
					(Mathf.Abs(_positionZ - 30.0f) <= 0.5f))
                {
                    int _num = UnityEngine.Random.Range(0, 100);
                    if (_positionX < -14.0f)
                    {
                        CMM.current.playCommentary("_17take_ball_left", 2);
                    }
                    else if (_positionX <= 14.0f)
                    {
                        CMM.current.playCommentary("_18take_ball_mid", 2);
                    }
                    else if (_positionX > 14.0f)
                    {
                        CMM.current.playCommentary("_19take_ball_right", 2);
                    }
                    CMM.current.playCommentary("_20___" + UnityEngine.Random.Range(1,3), 2);
                }
            }
            // Speed is fixed at 6.4 here, not the max velocity read in getTarget.
            currentBaller.isNormalDribbling = true;
            currentVelocity = 6.4f;
            currentBaller.ForwardTo(targetPos, currentVelocity, targetPos);
            // Once the ball reaches 52.5 in |z| the football runs its goal check.
            if (Mathf.Abs(_football.transform.position.z) >= 52.5f)
            { 
                _football.openGoalCheck();
            }
            // No energy is used while paused, or while the current defender is force snatching.
            if (Time.timeScale != 0)
            {
                if (currentBaller.lastDefenseBaller == null || 
					currentBaller.lastDefenseBaller != null && 
					!currentBaller.lastDefenseBaller.isForceSnatch)
                    ConsumeEnergy(currentBaller);
            }

            yield return new WaitForEndOfFrame();
        }
        // Normal exit when the loop condition fails.
        stopThisAi(currentBaller);
    }

    /// <summary>
    /// If no outfield opponent is further along the attack direction than the baller, tries the
    /// SinglePoleAICondition passive skill.
    /// </summary>
    virtual protected void exePassive(Baller currentBaller)
    {
        float distance_min = float.MaxValue;
        bool isclosestpos = true;
        Baller other;
        // Sign of the attack direction, used to decide which side of the baller counts as ahead.
        int dir = (currentBaller.team.attackForward.z > 0f ? 1 : -1);
        for (int i = 0, count = currentBaller.theOtherTeam.ballers.Length; i < count; i++)
        {
            other = currentBaller.theOtherTeam.ballers[i];
            if (other == (currentBaller.theOtherTeam.GKBaller) || other == currentBaller)
            {
                continue;
            }
            if ((dir == 1 && other.transform.position.z > currentBaller.transform.position.z) ||
                    (dir == -1 && other.transform.position.z < currentBaller.transform.position.z))
            {
                isclosestpos = false;
            }
            float distance = Vector3.Distance(currentBaller.transform.position, other.transform.position);
            if (distance < distance_min)
            {
                distance_min = distance;
            }
        }
        if (isclosestpos)
            currentBaller.tryInvokingPassiveSkill("SinglePoleAICondition");
    }

    /// <summary>
    /// Undoes reset: re-enables the body collider, zeroes temporary velocity, stops the dribble
    /// animator and records the exit time.
    /// </summary>
    protected override void stopThisAi(Baller currentBaller)
    {
        currentBaller.setTempVelocity(Vector3.zero);
        CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
        dribblingTime_ = 0.0f;
        currentBaller.dribllingTime = dribblingTime_;
        currentBaller.setBodyColliderEnabled(true);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        countTotal = 0;
        currentBaller.lastExitDribblingAITime = Time.time;
    }
    /// <summary>
    /// Turns off the body collider while dribbling and replaces all Rigidbody constraints, so only
    /// rotation stays frozen.
    /// </summary>
    virtual protected void reset(Baller currentBaller)
    {
        currentBaller.setBodyColliderEnabled(false);
        currentBaller.isNormalDribbling = true;
        currentBaller.useRootMotionBySkill = false;
        currentBaller.isHeadIKEnabled = false;
        if (currentBaller.stopTickMoveTo)
        {
            currentBaller.stopTickMoveTo = false;
        }
        currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
    }

    /// <summary>
    /// Gives other code the target picked by getTarget.
    /// </summary>
    public virtual Vector3 moveTarget()
    {
        return targetPos;
    }
    /// <summary>
    /// Asks the baller for its next attack ball position with an argument of 0.
    /// </summary>
    virtual protected Vector3 GenerateBallNewPosition(Baller baller, Football football)
    {
        return baller.generateBallNextAttackPosition(0.0f);
    }
    /// <summary>
    /// Puts the ball 0.31 from the baller toward target at a random height of 0.12 to 0.13, unless
    /// time is paused. If target equals the baller's position the direction is zero and the ball
    /// goes to the baller.
    /// </summary>
    virtual protected void ResetFootballPos(Baller currentBaller, Vector3 target, Football footBall)
    {
        if (Time.timeScale != 0)
        {
            Vector3 _position = currentBaller.transform.position + 0.31f * (target - currentBaller.transform.position).normalized;
            float _height = UnityEngine.Random.Range(0.12f, 0.13f);
            _position.y = _height;
            footBall.transform.position = _position;
        }
    }
    /// <summary>
    /// Teammates sharing this baller's card position split the attack scope width into equal lanes,
    /// ordered by tableFormationPosition.x. Example: X1 -30, X2 30, three such ballers, direction
    /// 1, index 1 gives x in -10 to 10. z comes from the scope's Y1 plus a fixed offset, flipped by
    /// direction.
    /// </summary>
    virtual protected Vector3 getTarget(Baller currentBaller)
    {
        float x1, x2;
        x1 = x2 = 0;
        var len = GM.current.field.Length * 0.5f;
        var sign = (currentBaller.theOtherTeam.goalmouthCenterPoint.z) /
        Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
        currentVelocity = currentBaller.getMaxVelocity();
        var stabilityWeight = currentBaller.getMaxVelocity();
        var direction = currentBaller.team.attackForward.z;
        Baller[] samePositionBallers = currentBaller.team.ballers.Where(a => a.formationPosInfo.cardPosition == currentBaller.formationPosInfo.cardPosition).OrderBy(a=>a.tableFormationPosition.x).ToArray();
        int count = samePositionBallers.Length;
        int index = 0;
        // Takes the first teammate whose table x matches; index stays 0 if none does.
        for (int i = 0; i < samePositionBallers.Length; i++)
        {
            if (currentBaller.tableFormationPosition.x == samePositionBallers[i].tableFormationPosition.x)
            {
                index = i;
                break;
            }
        }
        var intervalx = (currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / (count) * direction;
        x1 = currentBaller.attackScope.X1 * direction + intervalx * (index);
        x2 = currentBaller.attackScope.X1 * direction + intervalx * (index + 1);
        float x = UnityEngine.Random.Range(x1, x2);
        float z = (currentBaller.attackScope.Y1 + 55.38461538461538461538461538462f) * direction;

        // For central positions, once the baller is within 0.5 of the target depth the target
        // becomes the goal centre 0.5 beyond the half length. Example: length 105 gives z 53 times
        // sign.
        if (currentBaller.formationPosInfo.cardPosition == (CardPostion.CAM) ||
                currentBaller.formationPosInfo.cardPosition == (CardPostion.CB) ||
                currentBaller.formationPosInfo.cardPosition == (CardPostion.CDM) ||
                currentBaller.formationPosInfo.cardPosition == (CardPostion.CM) ||
                currentBaller.formationPosInfo.cardPosition == (CardPostion.ST))
        {
            float playerPositionZ = Mathf.Abs(currentBaller.transform.position.z);
            float targetZ = Mathf.Abs(z);
            if (playerPositionZ >= targetZ - 0.5f)
            {
                x = 0.0f;
                z = (len + 0.5f) * sign;
            }
        }
        else if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.LM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.LW ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.RB ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.RM ||
            currentBaller.formationPosInfo.cardPosition == CardPostion.RW)
        {
            // Left positions take the first third of the scope width, right positions the last
            // third. z is 20 ahead of the baller but capped at half length minus 4. Example: half
            // length 52.5, sign 1, z 40 gives min(60, 48.5) = 48.5.
            var thirdWidth = ((currentBaller.attackScope.X2 - currentBaller.attackScope.X1) / 3f);
            float wideMinX = currentBaller.attackScope.X1 * direction + thirdWidth * 2f * direction;
            float wideMaxX = currentBaller.attackScope.X1 * direction + thirdWidth * 3f * direction;
            if (currentBaller.formationPosInfo.cardPosition == CardPostion.LB ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.LM ||
                currentBaller.formationPosInfo.cardPosition == CardPostion.LW)
            {
                wideMinX = currentBaller.attackScope.X1 * direction;
                wideMaxX = currentBaller.attackScope.X1 * direction + thirdWidth * 1f * direction;
            }else{
                wideMinX = currentBaller.attackScope.X1 * direction + thirdWidth * 2f * direction;
                wideMaxX = currentBaller.attackScope.X1 * direction + thirdWidth * 3f * direction;
            }

            x = UnityEngine.Random.Range(wideMinX, wideMaxX);
            z = Mathf.Min((currentBaller.transform.position.z + sqr_stop_distance * sign) * sign, (len - 4f)) * sign;
        }

        // A baller 4 or more off centre never gets a target past 51 in |z|, e.g. 53 becomes 51.
        if (Mathf.Abs(currentBaller.transform.position.x) >= 4f)
        {
            if (z >= 52f)
            {
                z = 52f - 1f;
            }
            else if (z <= -52f)
            {
                z = -52f + 1f;
            }
        }
        return new Vector3(x, 0f, z);
    }
    /// <summary>
    /// Energy for a normal dribble frame: a quadratic in speed/10000, times a linear term in steps,
    /// times 2700/(factor*targetFrameRate), then a third. Example: speed 8000, steps 2, factor 1,
    /// 60 fps gives 0.9504*0.94*45*0.33, about 13.27.
    /// </summary>
    virtual protected void ConsumeEnergy(Baller currentBaller)
    {
        // 是否是冲刺
        bool isSprint = false;

        var a = -0.84f;
        var b = 1.76f;
        var c = 0.08f;
        var d = 0.66f;
        var e = 0.14f;
        var factor = CoreGameManager.current.getTimeDynamicFactor();
        int targetFrameRate = Application.targetFrameRate;
        var speed = currentBaller.dataRevise.speed;
        int steps = currentBaller.data.steps;

        // A steps value of -99 counts as 0.
        if (steps == -99)
        {
            steps = 0;
        }

        var consumeEnergyValue = (Mathf.Pow(speed / 10000f, 2) * a + 
                                  (speed / 10000f) * b + c) * 
            (d + e * (steps)) * (2700f / (factor * targetFrameRate));
     
		consumeEnergyValue *= 0.33f;
        currentBaller.consumeEnergy(consumeEnergyValue, isSprint);
    }

    /// <summary>
    /// Contest cost: the holder pays based on the defender's compete and the defender pays based on
    /// the holder's, both counted as sprint.
    /// </summary>
    virtual protected void ConsumeEnergyConflict(Baller currentBaller)
    {
        // 是否是冲刺
        bool isSprint = true;
        var holderCost = caculateHoldingBallerHP(currentBaller);

        var defenderCost = caculateDefenderBallerHP(currentBaller);
        currentBaller.consumeEnergy(holderCost, isSprint);
        var defender = currentBaller.lastDefenseBaller;
        if (defender)
        {
            defender.consumeEnergy(defenderCost, isSprint);
        }
    }

    /// <summary>
    /// Returns 0 with no defender, else 0.08 times the defender's compete, e.g. 50 gives 4.
    /// </summary>
    virtual protected float caculateHoldingBallerHP(Baller currentBaller)
    {
        var defender = currentBaller.lastDefenseBaller;
        if (defender == null)
        {
            return 0.0f;
        }
		float c = defender.dataRevise.compete;
		float a = 0.08f;
        return c * a;
    }

    /// <summary>
    /// Uses the holder's own compete, 0.08 times it, and is 0 for a null holder.
    /// </summary>
    virtual protected float caculateDefenderBallerHP(Baller currentBaller)
    {
        var attackBaller = currentBaller;
        if (attackBaller == null)
        {
            return 0.0f;
        }
		float c = attackBaller.dataRevise.compete;
		float a = 0.08f;
        return c * a;
    }

    /// <summary>
    /// Point at distance along this component's facing turned by the two offset angles, with y made
    /// non-negative.
    /// </summary>
    virtual protected Vector3 generateNewPoint(float xOffsetAngle, float yOffsetAngle, float distance)
    {
        Quaternion aroundFacingRot = Quaternion.Euler(transform.rotation.eulerAngles.x + xOffsetAngle, transform.rotation.eulerAngles.y + yOffsetAngle, transform.rotation.eulerAngles.z);
        Vector3 point = transform.position + (aroundFacingRot * Vector3.forward) * distance;
        point = new Vector3(point.x, Mathf.Abs(point.y), point.z);
        return point;
    }

    /// <summary>
    /// Moves the named AI to ReadyForExecuting when isShowBlockTackleUnionReceiveAI allows it,
    /// unless that AI is already executing. A null or destroyed baller returns at once.
    /// </summary>
    protected void exeActionAI(Baller baller, string className)
    {
        if (!baller)
        {
            return;
        }

        if (baller.isShowBlockTackleUnionReceiveAI(baller))
        {
            AI<Baller> ai = baller.getPriorityAI(className);
            if (ai != null && ai.executeState != AIExecuteState.Executing)
            {
                ai.executeState = AIExecuteState.ReadyForExecuting;
            }
        }
    }
    /// <summary>
    /// Same as exeActionAI but gated by isSkillShootWithBaller.
    /// </summary>
    protected void exeSelfActionAI(Baller baller, string className)
    {
        if (!baller)
        {
            return;
        }

        if (baller.isSkillShootWithBaller(baller))
        {
            AI<Baller> ai = baller.getPriorityAI(className);
            if (ai != null && ai.executeState != AIExecuteState.Executing)
            {
                ai.executeState = AIExecuteState.ReadyForExecuting;
            }
        }
    }

    /// <summary>
    /// Places the ball toward targetPos, records its ground-level position as the trigger point,
    /// and resets daiqiuT and countTotal.
    /// </summary>
    virtual public void resetTriggerPosition(Baller currentBaller)
    {
        var football = CoreGameManager.current.football;
        ResetFootballPos(currentBaller, targetPos, football);
        currentBaller.triggerPosition = football.transform.position;
        currentBaller.triggerPosition.y = 0;
        currentBaller.daiqiuT = 0;
        countTotal = 0;
    }
}
