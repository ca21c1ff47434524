/*
 * Runs a two-legged skill shot as a coroutine for the baller in possession, then restores the
 * baller's state. execute hands off to executeShoot. executeShoot first waits out any ball still
 * in flight while steering the baller to the pass point. It then freezes the baller, fixes the
 * shot result and target, picks the left or right clip from the target's side and pins the ball at
 * that foot. It waits until the foot's ballInstel transform reaches the ball or param.hitTime
 * passes, launches the ball through shootBallMoveing and shootBallByResult, and holds for
 * param.waitingTimeWhenEnding. Every exit of executeShoot, early or normal, ends in stopThisAi,
 * which undoes the collider, velocity, root-motion, steal-time and camera changes; getFacePoint,
 * generateNewPoint, rotateTo and setFootballPosition compute points oriented toward the opposing
 * goal.
 */
using System.Collections;
using UnityEngine;

public class PRIVORANormalShoot2SkillAI : PRIVORAShootWhileHoldingAI
{
	public PRIVORANormalShoot2SkillAI()
	{
		// Both values are added to what the base constructor set, so they stack on the inherited
		// level and ratio.
		this.level += 100;
		this.ratio += 0.3622f;
		this.type = DFCAIType.Initiative;
		this.param = PRIVORAAnimatorParam.SkillNormalShoot2;
		// leftShootAnimName is the left-foot clip and rightShootAnimName the right-foot clip; the
		// choice between them is made in executeShoot.
		this.leftShootAnimName = "SkillNormalShoot2L";
		this.rightShootAnimName = "SkillNormalShoot2R";
	}
	/// <summary>
	/// Returns the coroutine that does the work; when IFix reports id 14293 as patched, the
	/// enumerator from its wrapper is returned instead and executeShoot is never created.
	/// </summary>
	protected override System.Collections.IEnumerator execute(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14293))
		{
			return IFix.WrappersManagerImpl.GetPatch(14293).__Gen_Wrap_95(this, currentBaller) as System.Collections.IEnumerator;
		}
		return this.executeShoot(currentBaller);
	}
	private System.Collections.IEnumerator executeShoot(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football;
		PRIVORASaveType result;
		UnityEngine.Vector3 shootPosition;
		float AnimKeyTime;
		float oldAnimKeyTime;
		bool shootWhileResponse;
		bool isLeftLeg;
		float time;
		UnityEngine.Transform insetVfxTransform;
		float time2;
		UnityEngine.Vector3 originPassPosition;
		float lastTime;
		float curTime;
		bool contineSkill;
		// Only the baller the game manager holds as possessor may run the shot; anyone else cleans
		// up and ends at once.
		if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
		{
			this.stopThisAi(currentBaller);
			yield break;
		}
		if (currentBaller.theOtherTeam.GKBaller.isShiZiHou())
		{
			PRIVORACoreGameManager.current.addBuffToBFromA(currentBaller.theOtherTeam.GKBaller, currentBaller);
		}
		PRIVORACoreGameManager.current.football.isTapShootButton = true;
		// Steal-blocking time stays at -1 through the windup and is raised to 1 below only for a
		// HasPushed, HasSaved or GoalIn result.
		currentBaller.skillShootAIForbitStealTime = -1f;
		if (currentBaller.isDribblingThinkShootOK)
		{
			currentBaller.isDribblingThinkShootOK = false;
		}
		football = PRIVORACoreGameManager.current.football;
		// While the ball is still flying, the remaining flight is waited out: lastTime is flyTime
		// minus the elapsed kinetic time, so flyTime 1.2 with 0.5 elapsed waits about 0.7 seconds
		// while the baller runs to the pass point.
		if (PRIVORACoreGameManager.current.isFlying())
		{
			originPassPosition = football.passPosition;
			lastTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
			curTime = 0f;
			contineSkill = false;
			while (curTime < lastTime)
			{
				// Losing the ball, leaving normal play, or stopAI during the wait aborts the shot
				// through stopThisAi.
				if (!currentBaller.isHolder() || !this.isMatchNormal() || currentBaller.stopAI)
				{
					this.stopThisAi(currentBaller);
					yield break;
				}
				curTime += CMM.current.deltaTime;
				// Within 0.2 of the pass point the baller's temporary velocity is set to zero so
				// they wait in place.
				if (!currentBaller.IsEnterArea(originPassPosition, 0.2f))
				{
					currentBaller.ForwardTo(originPassPosition, currentBaller.getMaxVelocity(), originPassPosition);
				}
				else if (!contineSkill)
				{
					currentBaller.setTempVelocity(UnityEngine.Vector3.zero, 2.5f, 0f);
				}
				yield return this.mms;
			}
			currentBaller.resetTempVelocity(0f, 0f);
			originPassPosition = default(UnityEngine.Vector3);
		}
		// The body collider stays off for the whole shot and is switched back on only in
		// stopThisAi.
		currentBaller.setTempVelocity(UnityEngine.Vector3.zero, 0f, 0f);
		currentBaller.setBodyColliderEnabled(false);
		// The sound id comes from the first entry in the baller's skill list, so that list must
		// not be empty.
		string soundEffectId = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
		currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		AnimKeyTime = 12f;
		oldAnimKeyTime = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		// The outcome is fixed before any animation plays; shootPosition is derived from it, and
		// both are handed to shootBallByResult at launch.
		result = currentBaller.getShootResult();
		shootPosition = currentBaller.getShootingPoint(result);
		shootWhileResponse = false;
		if (result == PRIVORASaveType.HasPushed || result == PRIVORASaveType.HasSaved || result == PRIVORASaveType.GoalIn)
		{
			currentBaller.skillShootAIForbitStealTime = 1f;
			shootWhileResponse = true;
		}
		PRIVORACoreGameManager.current.stopKinetic();
		Vector3 converPosition = currentBaller.transform.InverseTransformPoint(shootPosition);
		// The target's local x picks the foot: a target on the negative side gives the left leg.
		isLeftLeg = (converPosition.x < 0f);
		// Ball velocity is cleared and setRigiboadyfalse is called before the ball is moved by
		// hand below.
		football.resetRigidbodyVelocity();
		football.setRigiboadyfalse();
		// The offset is in the baller's local space: 0.4 to the kicking side, 0.11 up and 0.659
		// ahead, with the x sign flipped for the left leg.
		Vector3 posOffset = new Vector3(0.4f, 0.11f, 0.659f);
		if (isLeftLeg)
		{
			posOffset = new Vector3(-0.4f, 0.11f, 0.659f);
		}
		currentBaller.useRootMotionBySkill = true;
		string clipAndIndexName = isLeftLeg ? this.leftShootAnimName : this.rightShootAnimName;
		// Playing the clip from time 0 and forcing Update(0) applies the first pose in this frame,
		// before the ball is placed relative to the baller's transform.
		currentBaller.animator.Play(clipAndIndexName, 0, 0f);
		currentBaller.animator.Update(0f);
		football.transform.position = currentBaller.transform.TransformPoint(posOffset);
		yield return new WaitForSeconds(0.1f);
		// The receive AI, key time and shoot camera run only for a team A shot that has a
		// keeper-or-net result and whose ball starts more than 12 units from the goal-mouth
		// center; oldAnimKeyTime holds that distance and AnimKeyTime holds the threshold.
		if (shootWhileResponse && oldAnimKeyTime > AnimKeyTime && currentBaller.team == PRIVORACoreGameManager.current.teamA)
		{
			PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
			PRIVORACoreGameManager.current.AnimKeyTime = this.param.hitTime;
			PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
		}
		this.loadFx(currentBaller);
		time = 0f;
		// The windup ends when the chosen foot's ballInstel transform comes within 0.3 of the ball
		// or after param.hitTime seconds, whichever comes first; fouls or the pre-start training
		// state abort it.
		insetVfxTransform = isLeftLeg ? currentBaller.ballInstelLTranform : currentBaller.ballInstelRTranform;
		while (currentBaller.disBetweenTwoPoints(insetVfxTransform.position, football.transform.position) > 0.3f)
		{
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouls || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Fouling || PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameBeforeStart)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			if (time >= this.param.hitTime)
			{
				break;
			}
			time += CMM.current.deltaTime;
			yield return this.mms;
		}
		// The shooter is recorded even when the ball is inactive, but only an active ball gets its
		// collider back and is launched.
		PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
		if (football.gameObject.activeSelf)
		{
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled(true);
			this.shootBallMoveing(currentBaller);
			currentBaller.shootBallByResult(result, shootPosition);
		}
		// The follow-through lasts param.waitingTimeWhenEnding seconds; stopAI cuts it short, and
		// both paths end in stopThisAi.
		time2 = 0f;
		while (time2 < this.param.waitingTimeWhenEnding)
		{
			if (currentBaller.stopAI)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			yield return this.mms;
			time2 += CMM.current.deltaTime;
		}
		this.stopThisAi(currentBaller);
	}
	/// <summary>
	/// Undoes what executeShoot changed on the baller and closes the shoot camera; since every exit
	/// calls it, each change made there needs its reversal here.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14301))
		{
			IFix.WrappersManagerImpl.GetPatch(14301).__Gen_Wrap_7(this, currentBaller);
			return;
		}
		currentBaller.setBodyColliderEnabled(true);
		currentBaller.resetTempVelocity(0f, 0f);
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillShootAIForbitStealTime = -1f;
		PRIVORACoreGameManager.current.closeShootCamera();
		PRIVORACoreGameManager.current.football.shootStarting = false;
	}
	/// <summary>
	/// Returns a point 1.4 units from the baller, turned 60 degrees off the goal direction; the
	/// sign comes from the baller's x times the attack direction's z, e.g. x 3 with z -1 gives -3,
	/// so -1 and -60 degrees.
	/// </summary>
	protected Vector3 getFacePoint(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14302))
		{
			return IFix.WrappersManagerImpl.GetPatch(14302).__Gen_Wrap_755(this, currentBaller);
		}
		int directionYby = (currentBaller.transform.position.x * currentBaller.team.attackForward.z <= 0f) ? -1 : 1;
		float forwardDistance = 1.4f;
		float xOffsetAngle = 0f;
		float yOffsetAngle = 60f * (float)directionYby;
		return this.generateNewPoint(currentBaller, xOffsetAngle, yOffsetAngle, forwardDistance);
	}
	/// <summary>
	/// Uses a temporary GameObject as a rotation scratchpad: it copies the baller's pose and is
	/// yawed toward the goal by rotateTo. The pitch and yaw offsets are then added and a point
	/// distance ahead is taken. Its y is made non-negative, and the object is destroyed before
	/// returning.
	/// </summary>
	protected virtual Vector3 generateNewPoint(PRIVORABaller currentBaller, float xOffsetAngle, float yOffsetAngle, float distance)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14303))
		{
			return IFix.WrappersManagerImpl.GetPatch(14303).__Gen_Wrap_818(this, currentBaller, xOffsetAngle, yOffsetAngle, distance);
		}
		GameObject tempObject = new GameObject();
		tempObject.name = "tempGameObject";
		tempObject.transform.rotation = currentBaller.transform.rotation;
		tempObject.transform.position = currentBaller.transform.position;
		this.rotateTo(currentBaller, tempObject);
		Quaternion newrotate = Quaternion.Euler(tempObject.transform.rotation.eulerAngles.x + xOffsetAngle, tempObject.transform.rotation.eulerAngles.y + yOffsetAngle, tempObject.transform.rotation.eulerAngles.z);
		Vector3 position = tempObject.transform.position + newrotate * Vector3.forward * distance;
		position = new Vector3(position.x, Mathf.Abs(position.y), position.z);
		UnityEngine.Object.DestroyImmediate(tempObject);
		return position;
	}
	/// <summary>
	/// Puts the ball 0.75 units from face along the line toward the opposing goal-mouth center; if
	/// face equals that center the normalized vector is zero and the ball lands on face.
	/// </summary>
	protected virtual void setFootballPosition(PRIVORABaller currentBaller, PRIVORAFootball football, Vector3 face)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14305))
		{
			IFix.WrappersManagerImpl.GetPatch(14305).__Gen_Wrap_823(this, currentBaller, football, face);
			return;
		}
		Vector3 toGoal = currentBaller.theOtherTeam.goalmouthCenterPoint - face;
		football.transform.position = face + toGoal.normalized * 0.75f;
	}
	/// <summary>
	/// Yaws tempObj about its own y axis to face the goal: Atan2 of the goal's local x and z gives
	/// the angle, e.g. local (5, 0, 5) gives 45 degrees; when the goal is within 0.01 of the origin
	/// on both axes the turn is skipped.
	/// </summary>
	protected void rotateTo(PRIVORABaller currentBaller, GameObject tempObj)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14304))
		{
			IFix.WrappersManagerImpl.GetPatch(14304).__Gen_Wrap_28(this, currentBaller, tempObj);
			return;
		}
		Vector3 position = currentBaller.theOtherTeam.goalmouthCenterPoint;
		Vector3 localGoal = tempObj.transform.InverseTransformPoint(position);
		float yawRad = Mathf.Atan2(localGoal.x, localGoal.z);
		float absX = Mathf.Abs(localGoal.x);
		float absZ = Mathf.Abs(localGoal.z);
		if (absX >= 0f && absX < 0.01f && absZ >= 0f && absZ < 0.01f)
		{
			yawRad = 0f;
		}
		float angle = yawRad * Mathf.Rad2Deg;
		tempObj.transform.Rotate(0f, angle, 0f);
	}
	/// <summary>
	/// Sets the alternate shot audio flag and loads grass effects. It schedules ballFlyDelayTime
	/// "320" at 0.1, plus "1159" at 0 when isMoDiBuff holds.
	/// </summary>
	protected override void shootBallMoveing(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14306))
		{
			IFix.WrappersManagerImpl.GetPatch(14306).__Gen_Wrap_7(this, currentBaller);
			return;
		}
		currentBaller.isUseOtherSHootAudio = true;
		PRIVORACoreGameManager.current.loadGrassFX();
		if (currentBaller.isMoDiBuff())
		{
			PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
		}
		PRIVORACoreGameManager.current.ballFlyDelayTime("320", 0.1f, 0.5f);
	}
	/// <summary>
	/// Overridable hook that shows skill effect 101 on the baller's transform; executeShoot does
	/// not use the returned object.
	/// </summary>
	protected virtual GameObject loadFx(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14297))
		{
			return IFix.WrappersManagerImpl.GetPatch(14297).__Gen_Wrap_562(this, currentBaller) as UnityEngine.GameObject;
		}
		return PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 101);
	}
	/// <summary>
	/// Public access to the base class's execute, which is otherwise reachable only through base
	/// inside this class.
	/// </summary>
	public IEnumerator _Gen_Call_611(PRIVORABaller P0)
	{
		return base.execute(P0);
	}
	/// <summary>
	/// Public access to the base class's stopThisAi.
	/// </summary>
	public void _Gen_Call_612(PRIVORABaller P0)
	{
		base.stopThisAi(P0);
	}
	/// <summary>
	/// Public access to the base class's shootBallMoveing.
	/// </summary>
	public void _Gen_Call_613(PRIVORABaller P0)
	{
		base.shootBallMoveing(P0);
	}
}
