/*
 * Runs a single skill shot as a coroutine for the baller in possession, with fixed windup and
 * follow-through times. executeShoot waits out any ball still in flight by steering the baller to
 * the pass point. It then locks the baller's rigidbody and collider, fixes the shot result and
 * target, feeds genDirData's direction to the animator and plays the left or right clip by the
 * target's side. After about 0.654 seconds it launches the ball through shootBallMoveing and
 * shootBallByResult, waits about 0.813 seconds more, and finishes in stopThisAi. The hooks
 * beginAnimation, onAnimationExecuting, executeDirect and onBeforeRealExecute run in that order,
 * and endAnimation closes them in stopThisAi.
 */
using System.Collections;
using UnityEngine;

public class PRIVORANormalShootSkillAI : PRIVORAShootWhileHoldingAI
{
	/// <summary>
	/// No clip names or param are set here, so executeShoot uses the inherited ones; level and
	/// ratio add to the base values.
	/// </summary>
	public PRIVORANormalShootSkillAI()
	{
		this.level += 100;
		this.ratio += 0.3622f;
		this.type = DFCAIType.Initiative;
	}
	/// <summary>
	/// Returns executeShoot's coroutine unless IFix reports id 14307 as patched, in which case its
	/// wrapper's enumerator is returned.
	/// </summary>
	protected override System.Collections.IEnumerator execute(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14307))
		{
			return IFix.WrappersManagerImpl.GetPatch(14307).__Gen_Wrap_95(this, currentBaller) as System.Collections.IEnumerator;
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
		float time;
		float time2;
		Vector3 originPassPosition;
		float lastTime;
		float curTime;
		bool contineSkill;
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
		currentBaller.skillShootAIForbitStealTime = -1f;
		if (currentBaller.isDribblingThinkShootOK)
		{
			currentBaller.isDribblingThinkShootOK = false;
		}
		football = PRIVORACoreGameManager.current.football;
		// While the ball is still in flight, the remaining flight is flyTime minus the elapsed
		// kinetic time, and the baller runs to the pass point, stopping within 0.2 of it.
		if (PRIVORACoreGameManager.current.isFlying())
		{
			originPassPosition = football.passPosition;
			lastTime = football.flyTime - PRIVORACoreGameManager.current.getKineticElapsedtime();
			curTime = 0f;
			contineSkill = false;
			while (curTime < lastTime)
			{
				if (!currentBaller.isHolder() || !this.isMatchNormal() || currentBaller.stopAI)
				{
					this.stopThisAi(currentBaller);
					yield break;
				}
				curTime += CMM.current.deltaTime;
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
		string soundEffectId = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectId);
		// The ball's position before it is moved to the foot is kept and later passed to
		// executeDirect.
		Vector3 originalBallPosition = football.transform.position;
		currentBaller.setBodyColliderEnabled(false);
		currentBaller.TurnToAtOnce(currentBaller.theOtherTeam.goalmouthCenterPoint);
		// FreezeAll keeps physics from moving or turning the baller during the skill; stopThisAi
		// afterwards sets FreezeRotation rather than restoring the earlier constraints.
		currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		currentBaller.setTempVelocity(UnityEngine.Vector3.zero, 0f, 0f);
		currentBaller.useRootMotionBySkill = true;
		AnimKeyTime = 12f;
		oldAnimKeyTime = currentBaller.disBetweenTwoPoints(football.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint);
		result = currentBaller.getShootResult();
		shootPosition = currentBaller.getShootingPoint(result);
		shootWhileResponse = false;
		if (result == PRIVORASaveType.HasPushed || result == PRIVORASaveType.HasSaved || result == PRIVORASaveType.GoalIn)
		{
			currentBaller.skillShootAIForbitStealTime = 1f;
			shootWhileResponse = true;
			// The subclass check is by full type name, so renaming PRIVORASuYaSkillAI silently
			// disables its buff and effect.
			if (this.GetType().FullName.Equals("PRIVORASuYaSkillAI"))
			{
				PRIVORACoreGameManager.current.addBuffDelay(currentBaller, currentBaller.theOtherTeam.GKBaller);
			}
		}
		Vector3 tempStartPosition = originalBallPosition;
		PRIVORADirData dirData = this.genDirData(currentBaller, football);
		// The OPLeg float is set before beginAnimation and before the clip plays, so the clip
		// starts with it.
		currentBaller.animator.SetFloat("OPLeg", dirData.dir);
		this.beginAnimation(currentBaller);
		Vector3 converPosition = currentBaller.transform.InverseTransformPoint(shootPosition);
		bool isLeftLeg = converPosition.x < 0f;
		string name = isLeftLeg ? this.leftShootAnimName : this.rightShootAnimName;
		currentBaller.animator.Play(name, 0, 0f);
		currentBaller.animator.Update(0f);
		football.resetRigidbodyVelocity();
		football.setRigiboadyfalse();
		// The local offset puts the ball 1.279 ahead, 0.13 up and 0.229 to the kicking side,
		// mirrored on x for the left leg.
		Vector3 posOff = (!isLeftLeg) ? new Vector3(0.2289996f, 0.13f, 1.278999f) : new Vector3(-0.2289996f, 0.13f, 1.278999f);
		football.transform.position = currentBaller.transform.TransformPoint(posOff);
		if (shootWhileResponse && oldAnimKeyTime > AnimKeyTime && currentBaller.team == PRIVORACoreGameManager.current.teamA)
		{
			PRIVORACoreGameManager.current.tryShootOtherShowUnionReceiveAI(currentBaller);
			PRIVORACoreGameManager.current.AnimKeyTime = this.param.hitTime;
			PRIVORACoreGameManager.current.openShootCamera(0.15f, 3f);
		}
		// The same full-name check picks effect 1179 for PRIVORASuYaSkillAI and 2241 for every
		// other type, this class included.
		if (this.GetType().FullName.Equals("PRIVORASuYaSkillAI"))
		{
			PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 1179);
		}
		else
		{
			PRIVORACoreGameManager.current.showSkillEffect(currentBaller.transform, 2241);
		}
		this.onAnimationExecuting(currentBaller);
		this.executeDirect(currentBaller, tempStartPosition);
		// The windup is a fixed 0.654 seconds counted down by frame time; any match state other
		// than Normal, or stopAI, aborts it before the kick.
		time = 0.65428203f;
		while (time > 0f)
		{
			if (PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Normal || currentBaller.stopAI)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			time -= CMM.current.deltaTime;
			yield return this.mms;
		}
		// onBeforeRealExecute runs at contact whether or not the ball is active; only an active
		// ball is launched.
		this.onBeforeRealExecute(currentBaller, null);
		PRIVORACoreGameManager.current.lastShootBaller = currentBaller;
		if (football.gameObject.activeSelf)
		{
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled(true);
			currentBaller.isUseOtherSHootAudio = true;
			this.shootBallMoveing(currentBaller);
			currentBaller.shootBallByResult(result, shootPosition);
		}
		// The follow-through lasts about 0.813 seconds; stopAI here closes the camera and cleans
		// up early.
		time2 = 0.81271803f;
		while (time2 > 0f)
		{
			if (currentBaller.stopAI)
			{
				PRIVORACoreGameManager.current.closeShootCamera();
				this.stopThisAi(currentBaller);
				yield break;
			}
			time2 -= CMM.current.deltaTime;
			yield return this.mms;
		}
		this.stopThisAi(currentBaller);
	}
	/// <summary>
	/// Loads grass effects and schedules ballFlyDelayTime "2242" at 0.2, plus "1159" at 0 when
	/// isMoDiBuff holds; executeShoot sets the alternate-audio flag before calling this.
	/// </summary>
	protected override void shootBallMoveing(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14314))
		{
			IFix.WrappersManagerImpl.GetPatch(14314).__Gen_Wrap_7(this, currentBaller);
			return;
		}
		PRIVORACoreGameManager.current.loadGrassFX();
		if (currentBaller.isMoDiBuff())
		{
			PRIVORACoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
		}
		PRIVORACoreGameManager.current.ballFlyDelayTime("2242", 0.2f, 0.5f);
	}
	/// <summary>
	/// Reverses executeShoot: it ends the animation hooks, clears temp velocity, steal time and
	/// root motion, restores the collider, closes the camera and sets the rigidbody constraints to
	/// FreezeRotation.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		if (IFix.WrappersManagerImpl.IsPatched(14315))
		{
			IFix.WrappersManagerImpl.GetPatch(14315).__Gen_Wrap_7(this, currentBaller);
			return;
		}
		this.endAnimation(currentBaller);
		currentBaller.resetTempVelocity(0f, 0f);
		currentBaller.skillShootAIForbitStealTime = -1f;
		currentBaller.useRootMotionBySkill = false;
		currentBaller.setBodyColliderEnabled(true);
		PRIVORACoreGameManager.current.closeShootCamera();
		currentBaller.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		PRIVORACoreGameManager.current.football.shootStarting = false;
	}
	/// <summary>
	/// Public access to the base class's execute, which the override here otherwise hides.
	/// </summary>
	public IEnumerator _Gen_Call_612(PRIVORABaller P0)
	{
		return base.execute(P0);
	}
	/// <summary>
	/// Public access to the base class's shootBallMoveing.
	/// </summary>
	public void _Gen_Call_613(PRIVORABaller P0)
	{
		base.shootBallMoveing(P0);
	}
	/// <summary>
	/// Public access to the base class's stopThisAi.
	/// </summary>
	public void _Gen_Call_614(PRIVORABaller P0)
	{
		base.stopThisAi(P0);
	}
}
