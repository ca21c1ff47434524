/*
 * Runs the same wing dribble and cut-in as the winger skill, with the holder's collider switched
 * off for the whole run. The run only starts if the holder has the ball and no ball is in flight;
 * otherwise it clears isDribblingThinkPassOKOnlyForKuangFeng and stops at once. During the loop,
 * auto play or team B can end the run to shoot or, after a short wait, to pass. The run also ends
 * when the ball passes the goal line wide of the centre. Each exit calls stopThisAi, which turns
 * the collider back on.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PRIVORAXiaDiKuangFengSkillAI : PRIVORADribblingAI
{
	/// <summary>
	/// Set once the run turns toward the goal centre; after that the target no longer changes.
	/// </summary>
	private bool isCutIn;

	/// <summary>
	/// Ensures the 4 to 8 band coin flip happens at most once per run.
	/// </summary>
	private bool isExe8m;

	/// <summary>
	/// Ensures checkDribblingBall is called at most once per run.
	/// </summary>
	private bool isDribblingInGoal;

	public PRIVORAXiaDiKuangFengSkillAI()
	{
		base.ratio = 0.539f;
		base.priority = DFCAIPriority.Low;
		base.level++;
		base.param = PRIVORAAnimatorParam.Dribbling;
		base.type = DFCAIType.Initiative;
		base.priority = DFCAIPriority.HighesetHigher;
	}

	protected override System.Collections.IEnumerator execute(PRIVORABaller currentBaller)
	{
		// Disabled before any check; each path below reaches stopThisAi, which re-enables it.
		currentBaller.setColiderState(false);
		if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
		{
			currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
			this.stopThisAi(currentBaller);
		}
		else
		{
			if (!PRIVORACoreGameManager.current.isFlying())
			{
				this.isCutIn = false;
				this.isExe8m = false;
				this.isDribblingInGoal = false;
				float halfFieldLength = DFCGM.current.field.Length * 0.5f;
				float goalSideSign = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
				PRIVORAFootball football = PRIVORACoreGameManager.current.football;
				float targetX = currentBaller.transform.position.x;
				float max = 0f;
				// The first target x is 26 to 33 in magnitude, on the holder's side; x = 0 counts
				// as the negative side.
				if (targetX > 0f)
				{
					float min = 26f;
					max = 33f;
					targetX = UnityEngine.Random.Range(min, max);
				}
				else if (targetX <= 0f)
				{
					float min = -26f;
					max = -33f;
					targetX = UnityEngine.Random.Range(min, max);
				}
				Vector3 targetPoint = new Vector3(targetX, 0f, currentBaller.team.attackForward.z * 52.5f);
				currentBaller.TurnToAtOnce(targetPoint);
				PRIVORACoreGameManager.current.stopKinetic();
				currentBaller.removeFaLaoZuZhouBuff();
				CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + currentBaller.data.skills[0].soundEffectId);
				PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out this.dribblingTimeLimit);
				float elapsedTime = 0f;
				float passWaitTime = 0.5f;
				while (currentBaller.isSkillXiaDiKuangFeng())
				{
					if (!this.isMatchNormal())
					{
						this.stopThisAi(currentBaller);
						yield break;
					}
					// Forced on every frame while the run lasts.
					if (!PRIVORACoreGameManager.current.isUseFootBallAnimator)
					{
						PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
					}
					if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
					{
						bool shouldShoot = this.canShoot(currentBaller);
						bool shouldPass = this.canPass(currentBaller);
						// Passing wins over shooting. passWaitTime is not reset, so canPass must be true
						// on frames adding up to 0.5 seconds before the pass flag is set.
						if (shouldPass)
						{
							passWaitTime -= CMM.current.deltaTime;
							shouldShoot = false;
						}
						// Stops without setting a flag; only the pass case below sets
						// isDribblingThinkPassOK.
						if (shouldShoot)
						{
							this.stopThisAi(currentBaller);
							yield break;
						}
						if (shouldPass && passWaitTime < 0f)
						{
							this.stopThisAi(currentBaller);
							currentBaller.isDribblingThinkPassOK = true;
							yield break;
						}
					}
					if (!this.isCutIn)
					{
						float ballerZ = currentBaller.transform.position.z;
						float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, goalSideSign * 52.5f));
						ballerZ = Mathf.Abs(ballerZ);
						// Within 4 of the goal line the cut-in always happens. Between 4 and 8 it
						// is decided once by random roll. Beyond that it needs the goal within 20
						// and the best defender more than 5 away and more than 60 degrees off the
						// goal direction.
						if (halfFieldLength - ballerZ <= 4f)
						{
							this.isCutIn = true;
						}
						else if (halfFieldLength - ballerZ <= 8f && !this.isExe8m)
						{
							this.isExe8m = true;
							if (PRIVORAMath.Randaom1_101() > 50)
							{
								this.isCutIn = true;
							}
						}
						else if (distanceToGoal <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null)
						{
							float distanceToDefender = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
							Vector3 toGoal = new Vector3(0f, 0f, goalSideSign * 52.5f) - base.transform.position;
							Vector3 toDefender = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - base.transform.position;
							float defenderAngle = Vector3.Angle(toGoal.normalized, toDefender.normalized);
							if (distanceToDefender > 5f && defenderAngle > 60f)
							{
								this.isCutIn = true;
							}
						}
						if (this.isCutIn)
						{
							// The cut-in target is the goal centre at x 0, 0.5 past the half
							// length.
							targetPoint = new Vector3(0f, 0f, (halfFieldLength + 0.5f) * goalSideSign);
							currentBaller.TurnToAtOnce(targetPoint);
						}
					}
					// Fires once when the holder is 35 or more along the attack direction and at
					// least 20 wide in x.
					if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) >= 20f && !this.isDribblingInGoal)
					{
						this.isDribblingInGoal = true;
						currentBaller.checkDribblingBall(targetPoint);
					}
					if (Mathf.Abs(football.transform.position.z) >= 52.5f)
					{
						football.openGoalCheck();
					}
					// A ball past the goal line but 4 or more from the centre in x ends the run.
					// For example, z 53 and x 5 stops it, while x 3 does not. The holder is
					// recorded as the last holder and the ball's collider is turned back on.
					if (Mathf.Abs(football.transform.position.z) >= 52.5f && Mathf.Abs(football.transform.position.x) >= 4f)
					{
						PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
						football.setColliderEnabled(true);
						this.stopThisAi(currentBaller);
						yield break;
					}
					if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller)
					{
						this.stopThisAi(currentBaller);
						yield break;
					}
					// Runs at full speed toward the current target, the touchline point or the
					// goal centre.
					currentBaller.ForwardTo(targetPoint, currentBaller.getMaxVelocity(), targetPoint);
					yield return this.mms;
					elapsedTime += CMM.current.deltaTime;
				}
				this.stopThisAi(currentBaller);
			}
			else
			{
				currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
				this.stopThisAi(currentBaller);
			}
		}
	}

	/// <summary>
	/// Re-enables the holder's collider, then resets root motion, the steal block and head IK,
	/// stops the dribbling animator and clears stopTickMoveTo.
	/// </summary>
	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		currentBaller.setColiderState(true);
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillDribblingAIForbitStealTime = -1f;
		currentBaller.isHeadIKEnabled = true;
		PRIVORACoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
		if (currentBaller.stopTickMoveTo)
		{
			currentBaller.stopTickMoveTo = false;
		}
	}
}
