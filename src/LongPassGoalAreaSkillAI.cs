/*
 * Performs a long pass into the opponents' goal area ahead of a receiver that is chosen elsewhere
 * and stored in team.thinkNextBaller. execute computes the landing point with
 * GenerateBallNewPosition, slows time and turns the passer. It plays the left or right animation
 * depending on which side the target lies, kicks at param.hitTime and then waits out the ending
 * time. stopThisAi undoes the IK, root motion, animator value and collider changes and clears both
 * nextBaller_ and team.thinkNextBaller.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

	public class LongPassGoalAreaSkillAI : PassAI
	{
		public LongPassGoalAreaSkillAI()
		{
			ratio = 0.21241f;
			level = 100;
			param = AnimatorParam.LongpassNew;
			L = "LongpassNewL";
			R = "LongpassNewR";
		}

		/// <summary>
		/// Always declines here, so this skill never selects itself through think.
		/// </summary>
		protected override bool think(Baller baller)
		{
			return false;
		}
		
		protected override IEnumerator execute(Baller currentBaller)
		{
			// The receiver is read from the team, not computed. A null receiver, or a passer who
			// no longer holds the ball, ends the coroutine before any state changes.
			nextBaller_ = currentBaller.team.thinkNextBaller;

			if (nextBaller_ == null)
			{
				UnityEngine.Debug.Log("nextBaller_ is null");
				yield break;
			}
			if (CoreGameManager.current.possessingBaller != currentBaller)
			{
				yield break;
			}

			currentBaller.setTempVelocity(Vector3.zero);

			Vector3 willTargetPos = GenerateBallNewPosition(currentBaller, CoreGameManager.current.football, nextBaller_);
			GM.current.ScaleTimeTemporarily(0.5f,2f);
			currentBaller.RotateTo(willTargetPos);

			Football _football = CoreGameManager.current.football;
			currentBaller.useRootMotionBySkill = true;
			currentBaller.animator.SetFloat(param.paramName, param.startParamValue);

			string paramName = (currentBaller.isLeftOfMe(willTargetPos)) ? L : R;
			currentBaller.animator.Play(paramName, 0, 0f);
			currentBaller.animator.Update(0f);

			CoreGameManager.current.stopKinetic();
			// Puts the ball 1.23 units in front of the passer, in the passer's local space.
			_football.transform.position = currentBaller.transform.TransformPoint(Vector3.forward * 1.23f);

			float currTime = 0f;
			while (currTime < param.hitTime)
			{
				if (currentBaller.stopAI)
				{
					stopThisAi(currentBaller);
					yield break;
				}
				currTime += GM.current.deltaTime;
				yield return new WaitForEndOfFrame();
			}

			onAnimationExecuting(currentBaller);

			currentBaller.setFootIK(true);
			currentBaller.isHeadIKEnabled = false;
			isKickWhenExecute = true;
			onBeforeRealExecute(currentBaller, nextBaller_);
			// The integer Range excludes its upper bound, so index is 1 or 2, an even choice
			// between two kick sounds.
			var index = UnityEngine.Random.Range(1, 3);
			CMM.current.soundEffect.volume = 1f;
			if (index == 1)
			{
				CMM.current.playSoundEffect("Audio/_21KickBall1");
			}
			else
			{
				CMM.current.playSoundEffect("Audio/_21KickBall2");
			}

			string soundEffectID = currentBaller.data.skills[0].soundEffectId;
			CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + soundEffectID.ToString());
			CoreGameManager.current.ballFlyDelayTime("1159", 0f, 0.5f);
			CoreGameManager.current.addBuffDelay(currentBaller, nextBaller_);
			CoreGameManager.current.lastShootBaller = currentBaller;
			if (Mathf.Abs(willTargetPos.z) >= 30f)
			{
				_football.openGoalCheck();
			}
			currentBaller.passBall(willTargetPos, nextBaller_,PassType.PassToGoalArea);
			float endTime = 0f;
			while (endTime < param.waitingTimeWhenEnding)
			{
				if (currentBaller.stopAI)
				{
					// An interruption after the kick also turns ball collision back on.
					CoreGameManager.current.football.setCollosionEnabled(true);
					stopThisAi(currentBaller);
					yield break;
				}
				endTime += GM.current.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			stopThisAi(currentBaller);
		}

		/// <summary>
		/// Aims at the point where the line from the receiver to the goal centre reaches 36 units
		/// along the attack direction; a receiver already past 36 is used as the target itself. For
		/// example, with receiver (12,0,20) attacking +z and goal centre z 52: the angle is 20.56°,
		/// cos is 0.9363, disLimit = 16 / 0.9363 = 17.09, and the target is (6.0, 0, 36.0).
		/// </summary>
		protected override Vector3 GenerateBallNewPosition(Baller currentBaller, Football football, Baller nextBaller)
		{
			Vector3 position = currentBaller.transform.position;
			Vector3 otherTeamGoalCenter = nextBaller.theOtherTeam.goalmouthCenterPoint;
			float disLimit = 0f;
			float receiverToGoal = currentBaller.disBetweenTwoPoints(nextBaller.transform.position, otherTeamGoalCenter);
			Vector3 targetPos = default(Vector3);
			if (nextBaller.transform.position.z *nextBaller.team.attackForward.z > 36f)
			{
				targetPos = nextBaller.transform.position;
			}
			else
			{
				Vector3 sourceVec3 = nextBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;
				Vector3 v2 = new Vector3(nextBaller.transform.position.x, 0f, nextBaller.theOtherTeam.goalmouthCenterPoint.z) - nextBaller.transform.position;
				float value = Vector3.Angle(sourceVec3, v2);
				disLimit = (36f - nextBaller.transform.position.z * nextBaller.team.attackForward.z) / Mathf.Cos(value*Mathf.Deg2Rad);
				Vector3 v3 = nextBaller.theOtherTeam.goalmouthCenterPoint - nextBaller.transform.position;
				targetPos = nextBaller.transform.position + v3.normalized * disLimit;
			}
			return targetPos;
		}

		protected override void stopThisAi(Baller currentBaller)
		{
			currentBaller.setFootIK(false);
			currentBaller.isHeadIKEnabled = true;
			currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
			// Clearing the team's chosen receiver means a later run needs a new one set, or it
			// stops at the null check.
			currentBaller.team.thinkNextBaller = null;
			currentBaller.resetTempVelocity();
			nextBaller_ = null;
			currentBaller.setBodyColliderEnabled(true);
			currentBaller.useRootMotionBySkill = false;
		}
	}
