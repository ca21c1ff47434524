/*
 * Match-time movement, shot and pass grading, and animation glue for a player character. ForwardTo
 * and ForwardToWithVelocity only store a target, a velocity and a look point; TickMoveTo later
 * passes them to Move. While setTempVelocity has set stopTickMoveTo, TickMoveTo instead pushes the
 * stored temporary velocity and blend amounts straight to the rigidbody and animator, until
 * resetTempVelocity clears the flag. OnAnimatorMove turns animator output into rigidbody velocity
 * or direct transform moves and adds to the moving-distance statistic. TickGradeData scores
 * shooting and holding each tick for the attacking side, and a set of predicates reads skill data,
 * buffs and timers.
 */
using UnityEngine;

public partial class Baller : Character
{
	/// <summary>
	/// Returns false only when the holder's first skill is type 2, its tap condition is ready, and
	/// the team has enough points to pay the active skill cost. A null holder or a null first skill
	/// gives true.
	/// </summary>
	public bool isSkillShootWithBaller(Baller lastHoldingBaller)
	{
		bool result = true;
		if (lastHoldingBaller != null && lastHoldingBaller.data.skills[0] != null && lastHoldingBaller.data.skills[0].skillType == 2 && lastHoldingBaller.data.skills[0].tapAICondition.ready(lastHoldingBaller, lastHoldingBaller.findSkillAI(), null) && lastHoldingBaller.data.activeSkillPoints <= lastHoldingBaller.team.data.points)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Gives false while the defender is running any of the listed steal, tackle or skill AI types.
	/// A null defender or a null current AI gives true.
	/// </summary>
	public bool isShowBlockTackleUnionReceiveAI(Baller defenderBaller)
	{
		bool result = true;
		if (defenderBaller != null && defenderBaller.currentExeAI != null)
		{
			if (defenderBaller.currentExeAI is BreakThroughStealAI || defenderBaller.currentExeAI is BreakThroughAutoStealAI || defenderBaller.currentExeAI is BreakThroughSideTackleAI || defenderBaller.currentExeAI is TackleSkillAI || defenderBaller.currentExeAI is TackleRepeatSkillAI || defenderBaller.currentExeAI is ShaoLinSkillAI || defenderBaller.currentExeAI is KickSkillAI || defenderBaller.currentExeAI is ToothSkillAI)
			{
				result = false;
			}
		}
		return result;
	}

	/// <summary>
	/// A random roll must be won first. A teamA defender wins when randomSkillRate is below
	/// MatchSkillHomeOdds, and a teamB defender when it is below skillGuestOdds; a defender on
	/// neither team never wins. Example: rate 0.3 against home odds 0.5 wins. The first skill must
	/// then be type 3, affordable from team points, and have a ready trigger condition.
	/// </summary>
	public bool isHasTacleSkillAi(Baller defenderBaller)
	{
		bool result = false;
		bool skillRollWon = false;
		if (defenderBaller == null)
		{
			return result;
		}
		if (defenderBaller.team == CoreGameManager.current.teamA && defenderBaller.randomSkillRate < defenderBaller.MatchSkillHomeOdds)
		{
			skillRollWon = true;
		}
		else if (defenderBaller.team == CoreGameManager.current.teamB && defenderBaller.randomSkillRate < (float)defenderBaller.data.skillGuestOdds)
		{
			skillRollWon = true;
		}
		// A null defender returns false at the top of this method, so it never reaches this
		// null check.
		if (skillRollWon && defenderBaller != null && defenderBaller.data.skills[0].skillType == 3 && defenderBaller.data.activeSkillPoints <= defenderBaller.team.data.points && defenderBaller.data.skills[0].triggerAICondition != null && defenderBaller.data.skills[0].triggerAICondition.ready(defenderBaller, defenderBaller.findSkillAI(), null))
		{
			result = true;
		}
		return result;
	}

	public bool IsEnterArea(Vector3 target, float range = 0.2f)
	{
		// Distance is measured on the ground plane, with both heights zeroed. Comparing squared
		// values avoids a square root. With the default 0.2, a point exactly 0.2 away does not
		// count.
		Vector3 flatPosition = base.transform.position;
		flatPosition.y = 0f;
		target.y = 0f;
		if ((flatPosition - target).sqrMagnitude < range * range)
		{
			return true;
		}
		return false;
	}

	public void checkGKInOtherField()
	{
		// Each expression reduces a z coordinate to its sign, +1 or -1. Example: own goal at z -52
		// gives -1, and a keeper at z 10 gives +1, so the keeper is placed at z -51.5 with y 0 and
		// x unchanged.
		int ownGoalSide = (int)(team.goalmouthCenterPoint.z / Mathf.Abs(team.goalmouthCenterPoint.z));
		int keeperSide = (int)(base.transform.position.z / Mathf.Abs(base.transform.position.z));
		if (ownGoalSide != keeperSide)
		{
			base.transform.position = new Vector3(base.transform.position.x, 0f, 51.5f * ownGoalSide);
		}
	}

	public void ForwardToWithVelocity(Vector3 target, float useVelocity, Vector3 bodyLookTarget)
	{
		// Only records the request; nothing moves until TickMoveTo hands these values to Move.
		moveTarget_ = target;
		useVelocity_ = useVelocity;
		bodyLookTarget_ = bodyLookTarget;
		if (print1)
		{
			Debug.Log("ForwardToWithVelocity useVelocity: " + useVelocity);
		}
	}

	[IFix.Core.IDTag(2)]
	public void ForwardTo(Vector3 target)
	{
		// The factor starts as the squared distance, so a target 3 units away gives 9 before
		// runVelecityFactorRange.clamp is applied.
		float speedFactor = (target - base.transform.position).sqrMagnitude;
		speedFactor = realData.runVelecityFactorRange.clamp(speedFactor);
		ForwardTo(target, speedFactor);
	}

	[IFix.Core.IDTag(1)]
	public void ForwardTo(Vector3 target, float vFactor)
	{
		// The body looks at the football's position as it stands at the time of the call.
		ForwardTo(target, vFactor, CoreGameManager.current.football.transform.position);
	}

	[IFix.Core.IDTag(0)]
	public void ForwardTo(Vector3 target, float vFactor, Vector3 bodyLookTarget)
	{
		if (print1)
		{
			Debug.Log("ForwardTo vFactor: " + vFactor);
		}
		ForwardToWithVelocity(target, vFactor, bodyLookTarget);
	}

	public void ForwardBy(Vector3 delta)
	{
		// The stored delta is applied by TickMove. ForwardScale rescales the last stored delta, so
		// scaling by 0.5 twice leaves a quarter.
		moveDelta_ = delta;
	}

	public void ForwardScale(float scale)
	{
		ForwardBy(moveDelta_ * scale);
	}

	public float getCurrentVelocity()
	{
		return willVelocity;
	}

	public float getPhysicsVelocity()
	{
		// Example: speed 8000 gives 8000/2000 + 6 = 10, under the cap, and a skillSpeedAdditionPer
		// of 20 lifts it to 12. The cap of 12 applies before the percentage, so speed 14000
		// becomes 12 and then 14.4.
		float speedDivisor = 2000f;
		float baseVelocity = 6f;
		float velocityCap = 12f;
		return Mathf.Min(dataRevise.speed / speedDivisor + baseVelocity, velocityCap) * (1f + data.skillSpeedAdditionPer / 100f);
	}

	public float getMaxVelocity()
	{
		// The fly-man case returns a fixed 12 and ignores both the stat formula and the skill
		// bonus.
		if (isSkillFlyMan())
		{
			return 12f;
		}
		return getPhysicsVelocity();
	}

	public float getMaxPasserDistance()
	{
		return realData.currentMaxPasserDistance;
	}

	public float getMaxShooterDistance()
	{
		return realData.currentMaxShooterDistance;
	}

	public void TickGradeData()
	{
		// Outside Normal state nothing changes. For the defending side only shootGrade is set to
		// -1, and holdGrade keeps its last value.
		if (CoreGameManager.current.matchState != MatchState.Normal)
		{
			return;
		}
		if (CoreGameManager.current.currentAttackingTeam == team)
		{
			TickAttackGradData();
			return;
		}
		gradeData.shootGrade = -1f;
	}

	public void TickAttackGradData()
	{
		// Both counters accumulate, so each is cleared before the ratios are added. The shoot
		// score combines the shoot stat relative to the team maximum, the distance ratio and the
		// angle ratio.
		shootGradeCounter.clear();
		shootGradeCounter.addSum(data.shoot / team.dataValueMax.shoot, "shoot", 1f);
		Vector3 toGoal = theOtherTeam.goalmouthCenterPoint - base.transform.position;
		float goalDistance = toGoal.magnitude;
		bool inLongShotRange = false;
		float distanceRatio = 0f;
		// Distance bands: beyond max scores 0, within min scores 3, from min to 16.5 scores 1.
		// Between 16.5 and max no ratio is set (it stays 0), and inLongShotRange arms the random override
		// further down.
		if (goalDistance > realData.shootDistance.max)
		{
			distanceRatio = 0f;
		}
		else if (goalDistance <= realData.shootDistance.min)
		{
			distanceRatio = 3f;
		}
		else if (goalDistance > realData.shootDistance.min && goalDistance <= 16.5f)
		{
			distanceRatio = 1f;
		}
		else if (goalDistance <= realData.shootDistance.max && goalDistance > 16.5f)
		{
			inLongShotRange = true;
		}
		shootGradeCounter.addRatio(distanceRatio, "distanceFromGoalFactor");
		// If the z gap to the goal exceeds GoalAreaWidth the ratio is 1. Otherwise it is 1 -
		// angle/90 between the attack direction and the goal vector: 45 degrees gives 0.5, and
		// angles over 90 give a negative value.
		float angleRatio = (!(Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z - base.transform.position.z) > GM.current.field.GoalAreaWidth)) ? (1f - Vector3.Angle(team.attackForward, toGoal) / 90f) : 1f;
		shootGradeCounter.addRatio(angleRatio, "angleToGoalPointFactor");
		float shootRatio = shootGradeCounter.result();
		gradeData.shootGrade = shootRatio * 100f;
		passAndHoldgradeCounter.clear();
		// Ability is measured against the team's highest-ability player.
		float abilityRatio = data.abilityValue / team.abilityMaxBaller.data.abilityValue;
		passAndHoldgradeCounter.addSum(abilityRatio, "abilityValue", 1f);
		// The 0.75 scales the distance fraction, not the result. Example: field length 100 and
		// goal distance 40 give 1 - 0.3 = 0.7. A ST more than 25 along the attack direction gets
		// x1.5, and an M beyond -20 gets x1.25.
		float positionRatio = 1f - goalDistance / GM.current.field.Length * 0.75f;
		if (positionType == CardPostionMini.ST && base.transform.position.z * team.attackForward.z > 25f)
		{
			positionRatio *= 1.5f;
		}
		if (positionType == CardPostionMini.M && base.transform.position.z * team.attackForward.z > -20f)
		{
			positionRatio *= 1.25f;
		}
		// The holder is graded on angle and position alone. Other players have their position
		// factor scaled by how reachable they are from the current holder.
		if (CoreGameManager.current.lastHoldingBaller == this)
		{
			passAndHoldgradeCounter.addRatio(angleRatio, "angleToGoalPointFactor");
			passAndHoldgradeCounter.addRatio(positionRatio, "postionFactor");
		}
		else
		{
			float holderDistance = (CoreGameManager.current.lastHoldingBaller.transform.position - base.transform.position).magnitude;
			float passReachRatio = 0f;
			// Beyond the holder's pass max the reach is 0. Within min it is 1, or 0 when closer
			// than 4. Between min and max it falls linearly from 1 to 0; with min 10 and max 30, a
			// distance of 20 gives 0.5.
			if (holderDistance <= CoreGameManager.current.lastHoldingBaller.realData.passDistance.max)
			{
				if (holderDistance <= CoreGameManager.current.lastHoldingBaller.realData.passDistance.min)
				{
					if (holderDistance < 4f)
					{
						passReachRatio = 0f;
					}
					else
					{
						passReachRatio = 1f;
					}
				}
				else
				{
					passReachRatio = 1f - (holderDistance - CoreGameManager.current.lastHoldingBaller.realData.passDistance.min) / (CoreGameManager.current.lastHoldingBaller.realData.passDistance.max - CoreGameManager.current.lastHoldingBaller.realData.passDistance.min);
				}
			}
			positionRatio *= passReachRatio;
			passAndHoldgradeCounter.addRatio(positionRatio, "postionFactor");
			if (positionRatio > 0f)
			{
				// Only angles from angleToMe above 90 add a term. For example, 135 becomes 45 and
				// adds 0.5; unreachable players (positionRatio 0) skip this term.
				float angleOffFacing = CoreGameManager.current.lastHoldingBaller.angleToMe(base.transform.position);
				angleOffFacing -= 90f;
				if (angleOffFacing > 0f)
				{
					passAndHoldgradeCounter.addRatio(1f - angleOffFacing / 90f, "angleToDribbling");
				}
			}
		}
		gradeData.holdGrade = passAndHoldgradeCounter.result() * 100f;
		// This must run after holdGrade is set. In the long-shot band there is a 1-in-60 chance
		// per call that shootGrade is replaced by holdGrade/90 x 100, so a holdGrade of 45 gives
		// 50.
		if (inLongShotRange && Random.Range(0f, 60f) < 1f)
		{
			shootRatio = gradeData.holdGrade / 90f;
			gradeData.shootGrade = shootRatio * 100f;
		}
	}

	public void TickMove()
	{
		Move(moveDelta_, false, lookTarget.position);
		// forceTrunAround is cleared after each Move, so a forced turn lasts for one call.
		forceTrunAround = false;
	}

	public void setTempVelocity(Vector3 velocity, float forward = 0f, float lateral = 0f)
	{
		// Setting stopTickMoveTo makes TickMoveTo reapply these values each tick. It also makes
		// OnAnimatorMove's blend-driven branch return early without touching velocity.
		tempVelocity = velocity;
		tempForwardAmount = forward;
		tempLateralAmount = lateral;
		stopTickMoveTo = true;
	}

	public Vector3 tempVelocity
	{
		get;
		private set;
	}

	public float tempForwardAmount
	{
		get;
		private set;
	}

	public float tempLateralAmount
	{
		get;
		private set;
	}

	public void resetTempVelocity(float forwad = 0f, float lateral = 0f)
	{
		// Does nothing unless an override is active. When one is, it writes zero velocity and the
		// given blend amounts to the rigidbody and animator at once, instead of waiting for the
		// next tick.
		if (!stopTickMoveTo)
		{
			return;
		}
		stopTickMoveTo = false;
		tempVelocity = Vector3.zero;
		tempForwardAmount = forwad;
		tempLateralAmount = lateral;
		rigidbody_.velocity = tempVelocity;
		forwardAmount = tempForwardAmount;
		lateralAmount = tempLateralAmount;
		animator.SetFloat("ForwardAmount", forwardAmount);
		animator.SetFloat("LateralAmount", lateralAmount);
	}

	public void TickMoveTo()
	{
		if (print1)
		{
			Debug.Log("TickMoveTo this.useVelocity_: " + useVelocity_);
		}
		if (stopTickMoveTo)
		{
			rigidbody_.velocity = tempVelocity;
			forwardAmount = tempForwardAmount;
			lateralAmount = tempLateralAmount;
			animator.SetFloat("ForwardAmount", forwardAmount);
			animator.SetFloat("LateralAmount", lateralAmount);
		}
		else
		{
			if (print1)
			{
				Debug.Log("this.useVelocity_: " + useVelocity_);
			}
			// Passes the current max velocity, the run value, the stored velocity and look point,
			// and whether this player has the ball.
			Move(moveTarget_, false, lookTarget.position, realData.currentMaxVelocity, useVelocity_, realData.runValue, bodyLookTarget_, isPossessingBaller());
			forceTrunAround = false;
		}
		// Unless a skill drives root motion, any height above 0.3 is snapped back to the ground.
		if (!useRootMotionBySkill && base.transform.position.y > 0.3f)
		{
			base.transform.position = new Vector3(base.transform.position.x, 0f, base.transform.position.z);
		}
	}

	[IFix.Core.IDTag(1)]
	public void setFootIK(bool enabled)
	{
		setFootIK(enabled, false);
	}

	[IFix.Core.IDTag(0)]
	public void setFootIK(bool enabled, bool reverseFoot)
	{
		isFootIKEnabled = enabled;
		// Resetting the timer and factor to 0 and 1 makes each call restart the IK ramp from zero
		// weight.
		footIKElpasedTime = 0f;
		footIKFactor = 1f;
		this.reverseFoot = reverseFoot;
	}

	protected override void OnAnimatorIK(int layerIndex)
	{
		base.OnAnimatorIK(layerIndex);
		// The elapsed time doubles as the IK weight. It rises by fixedDeltaTime x factor until it
		// passes 0.25, then the factor flips to -1 and it falls. Once it drops below 0, the else
		// branch zeroes both feet even though isFootIKEnabled stays true.
		if (isFootIKEnabled && footIKElpasedTime >= 0f)
		{
			animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0f);
			animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0f);
			AvatarIKGoal avatarIKGoal = AvatarIKGoal.RightFoot;
			// The right foot is used by default. A left front foot selects the left foot unless
			// reverseFoot is set, so reverseFoot has an effect only in that case. The IK target is
			// the ball.
			if (currentFrontFoot() == leftFootTransform)
			{
				avatarIKGoal = ((!reverseFoot) ? AvatarIKGoal.LeftFoot : AvatarIKGoal.RightFoot);
			}
			footIKElpasedTime += GM.current.fixedDeltaTime * footIKFactor;
			if (footIKFactor > 0f && footIKElpasedTime > 0.25f)
			{
				footIKFactor = -1f;
			}
			animator.SetIKPositionWeight(avatarIKGoal, footIKElpasedTime);
			animator.SetIKPosition(avatarIKGoal, CoreGameManager.current.football.transform.position);
		}
		else
		{
			animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 0f);
			animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 0f);
		}
	}

	protected override void UpdateAnimator()
	{
		base.UpdateAnimator();
		if (onGround)
		{
			Transform frontFoot = currentFrontFoot();
			// Leg is 1 when the right foot is in front and -1 otherwise; in the air, JumpAmount
			// takes the vertical velocity instead.
			animator.SetFloat("Leg", (float)((frontFoot != rightFootTransform) ? (-1) : 1));
		}
		else
		{
			animator.SetFloat("JumpAmount", velocity.y);
		}
	}

	public virtual void OnAnimatorMove()
	{
		float frameDistance;
		// Skill root motion moves the transform directly. Horizontal delta is added, but y is set
		// to the frame's delta y, floored at 0, and rotation deltas are added per Euler axis. The
		// early return skips the distance statistic.
		if (useRootMotionBySkill)
		{
			onAnimatorMoveV1 = animator.deltaPosition;
			onAnimatorMoveV2 = animator.deltaRotation.eulerAngles;
			Vector3 position = base.transform.position + onAnimatorMoveV1;
			position.y = onAnimatorMoveV1.y;
			if (position.y < 0f)
			{
				position.y = 0f;
			}
			base.transform.position = position;
			base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles.x + onAnimatorMoveV2.x, base.transform.rotation.eulerAngles.y + onAnimatorMoveV2.y, base.transform.rotation.eulerAngles.z + onAnimatorMoveV2.z);
			return;
		}
		else if (!rigidbody_.isKinematic && onGround && GM.current.deltaTime > 0f)
		{
			// Corner takers and celebrations convert root-motion delta into velocity, scaled by
			// moveSpeedMultiplier and by 1.25 in RunHolding. If x comes out NaN, the fallback
			// takes the raw delta x 60 per axis, capped at 6 in size; a delta x of 0.15 gives 9,
			// capped to 6.
			if (isCornerBaller() || CoreGameManager.current.matchState == MatchState.Celebrate)
			{
				float speedScale = 1f;
				if (isEnterState("RunHolding"))
				{
					speedScale = 1.25f;
				}
				onAnimatorMoveV = animator.deltaPosition * speedScale * CoreGameManager.current.moveSpeedMultiplier / GM.current.deltaTime;
				if (float.IsNaN(onAnimatorMoveV.x))
				{
					onAnimatorMoveV = animator.deltaPosition;
					float deltaX = onAnimatorMoveV.x * 60f;
					float deltaZ = onAnimatorMoveV.z * 60f;
					float signX = deltaX / Mathf.Abs(deltaX);
					deltaX = Mathf.Min(Mathf.Abs(deltaX), 6f);
					float signZ = deltaZ / Mathf.Abs(deltaZ);
					deltaZ = Mathf.Min(Mathf.Abs(deltaZ), 6f);
					deltaX *= signX;
					deltaZ *= signZ;
					onAnimatorMoveV.x = deltaX;
					onAnimatorMoveV.z = deltaZ;
				}
				onAnimatorMoveV.y = 0f;
				rigidbody_.velocity = onAnimatorMoveV;
			}
			else
			{
				if (stopTickMoveTo)
				{
					return;
				}
				// The blend parameters form a local vector. TransformPoint minus position turns it
				// into a world direction carrying the transform's rotation and scale.
				onAnimatorMoveV.x = animator.GetFloat("LateralAmount");
				onAnimatorMoveV.y = 0f;
				onAnimatorMoveV.z = animator.GetFloat("ForwardAmount");
				onAnimatorMoveV = base.transform.TransformPoint(onAnimatorMoveV);
				onAnimatorMoveV -= base.transform.position;
				if (float.IsNaN(onAnimatorMoveV.x) || float.IsNaN(onAnimatorMoveV.z))
				{
					onAnimatorMoveV = animator.deltaPosition;
					float deltaX = onAnimatorMoveV.x * 60f;
					float deltaZ = onAnimatorMoveV.z * 60f;
					float signX = deltaX / Mathf.Abs(deltaX);
					deltaX = Mathf.Min(Mathf.Abs(deltaX), 6f);
					float signZ = deltaZ / Mathf.Abs(deltaZ);
					deltaZ = Mathf.Min(Mathf.Abs(deltaZ), 6f);
					deltaX *= signX;
					deltaZ *= signZ;
					onAnimatorMoveV.x = deltaX;
					onAnimatorMoveV.z = deltaZ;
				}
				if (float.IsNaN(onAnimatorMoveV.x) || float.IsNaN(onAnimatorMoveV.z))
				{
					onAnimatorMoveV = animator.deltaPosition;
				}
				onAnimatorMoveV.y = 0f;
				// When the player stands still with the ball in Normal play, root motion is also
				// applied directly to the transform before the velocity is set.
				if (rigidbody_.velocity == Vector3.zero && isPossessingBaller() && CoreGameManager.current.matchState == MatchState.Normal)
				{
					onAnimatorMoveV1 = animator.deltaPosition;
					onAnimatorMoveV2 = animator.deltaRotation.eulerAngles;
					Vector3 position = base.transform.position + onAnimatorMoveV1;
					position.y = onAnimatorMoveV1.y;
					if (position.y < 0f)
					{
						position.y = 0f;
					}
					base.transform.position = position;
					base.transform.rotation = Quaternion.Euler(base.transform.rotation.eulerAngles.x + onAnimatorMoveV2.x, base.transform.rotation.eulerAngles.y + onAnimatorMoveV2.y, base.transform.rotation.eulerAngles.z + onAnimatorMoveV2.z);
				}
				rigidbody_.velocity = onAnimatorMoveV;
			}
		}
		// Assumes 60 frames per second. When no branch ran, for example with a kinematic body, the
		// previous onAnimatorMoveV is counted again.
		frameDistance = onAnimatorMoveV.magnitude / 60f;
		statisticData.totalMovingDistance += frameDistance;
	}

	public void resetAI()
	{
		// Forwards the call to a BallerController on the same GameObject; without one, nothing
		// happens.
		BallerController controller = base.gameObject.GetComponent<BallerController>();
		if (controller)
		{
			controller.resetAI();
		}
	}

	public void refreshAI()
	{
		// Same lookup as resetAI; nothing happens when no BallerController is attached.
		BallerController controller = base.gameObject.GetComponent<BallerController>();
		if (controller)
		{
			controller.refreshAI();
		}
	}

	public void initpvppos()
	{
	}

	public void synccharinfo(int[] info)
	{
	}

	public void setcharflag()
	{
	}

	public bool isGrabSuccess
	{
		get
		{
			return isGrabSuccess_;
		}
		set
		{
			isGrabSuccess_ = value;
		}
	}

	public float lastHoldingBallerHP
	{
		get
		{
			return lastHoldingBallerHP_;
		}
		set
		{
			lastHoldingBallerHP_ = value;
		}
	}

	public float defenderBallerHP
	{
		get
		{
			return defenderBallerHP_;
		}
		set
		{
			defenderBallerHP_ = value;
		}
	}

	public Baller lastHoldingBaller
	{
		get
		{
			return lastHoldingBaller_;
		}
		set
		{
			lastHoldingBaller_ = value;
		}
	}

	public bool isL
	{
		get
		{
			return isL_;
		}
		set
		{
			isL_ = value;
		}
	}

	public float getEnergyRate()
	{
		// Fraction of maximum HP, for example 30 of 120 gives 0.25.
		return hpValue / hpMaxValue;
	}

	public float lastExitBlockTackleTimeWithLowBlood
	{
		get
		{
			return lastExitBlockTackleTimeWithLowBlood_;
		}
		set
		{
			lastExitBlockTackleTimeWithLowBlood_ = value;
		}
	}

	public bool inLowBloodFlag()
	{
		// True within lastExitBlockTackleTimeLimit seconds of the recorded exit time, and the
		// result is cached in inLowBloodFlag_. After clearBlockTackleTimeLimit, the flag holds
		// only while Time.time itself is within that limit.
		inLowBloodFlag_ = (Time.time - lastExitBlockTackleTimeWithLowBlood_ <= lastExitBlockTackleTimeLimit);
		return inLowBloodFlag_;
	}

	public void clearBlockTackleTimeLimit()
	{
		lastExitBlockTackleTimeWithLowBlood_ = 0f;
	}

	public float lastExitDribblingAITime
	{
		get
		{
			return lastExitDribblingAITime_;
		}
		set
		{
			lastExitDribblingAITime_ = value;
		}
	}

	public bool canDribblingTurn()
	{
		// The comparison is strict, so at exactly DribblingTurnTimeLimit seconds after the exit
		// the turn is still refused.
		return Time.time - lastExitDribblingAITime_ > DribblingTurnTimeLimit;
	}

	public bool isSkillXiaoFeiXiao()
	{
		bool result = false;
		// The isXiaoFeiXia value selects a skill by band with exclusive bounds. 1, 2, 3, 4 and 5
		// each fall in exactly one of the five bands, while 1.5 falls in none.
		if (data.isXiaoFeiXia > 0f && data.isXiaoFeiXia < 1.5f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillKuangFeng()
	{
		bool result = false;
		if (data.isXiaoFeiXia > 1.5f && data.isXiaoFeiXia < 3f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillDaShengGuiLai()
	{
		bool result = false;
		if (data.isXiaoFeiXia > 2.5f && data.isXiaoFeiXia < 4f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillXiaDiKuangFeng()
	{
		bool result = false;
		if (data.isXiaoFeiXia > 3.5f && data.isXiaoFeiXia < 5f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillLvYinJingLing()
	{
		bool result = false;
		if (data.isXiaoFeiXia > 4.5f && data.isXiaoFeiXia < 6f)
		{
			result = true;
		}
		return result;
	}

	public bool isSkillWingerKiller()
	{
		bool result = false;
		// A null or empty buff list gives false; otherwise the scan stops at the first buff with
		// the fixed id.
		if (allBuffWrappers_ != null && allBuffWrappers_.Count > 0)
		{
			for (int i = 0; i < allBuffWrappers_.Count; i++)
			{
				if (allBuffWrappers_[i].buff.id == 11863)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	public bool isSkillShenJingDao()
	{
		bool result = false;
		// Any positive doubleShootPer counts; zero or negative values give false.
		if (data.doubleShootPer > 0f)
		{
			result = true;
		}
		return result;
	}
}
