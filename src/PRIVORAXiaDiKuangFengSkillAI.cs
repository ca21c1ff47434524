using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Fast flank dribble that can end in a shot or, after a short delay, in a pass.
/// </summary>
public class PRIVORAXiaDiKuangFengSkillAI : PRIVORADribblingAI
{
	private bool isCutIn;

	private bool isExe8m;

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
		// The collider stays off for the whole skill. Every exit goes through stopThisAi, which
		// turns it back on.
		currentBaller.setColiderState(false);
		if (PRIVORACoreGameManager.current.possessingBaller != currentBaller)
		{
			currentBaller.isDribblingThinkPassOKOnlyForKuangFeng = false;
			this.stopThisAi(currentBaller);
		}
		else
		{
			// The skill starts only when the ball is not in flight; otherwise it ends and clears
			// the pass flag.
			if (!PRIVORACoreGameManager.current.isFlying())
			{
				this.isCutIn = false;
				this.isExe8m = false;
				this.isDribblingInGoal = false;
				float num = (float)DFCGM.current.field.Length * 0.5f;
				float num2 = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
				PRIVORAFootball football = PRIVORACoreGameManager.current.football;
				float num3 = currentBaller.transform.position.x;
				float num4 = 0f;
				if (num3 > 0f)
				{
					float min = 26f;
					num4 = 33f;
					num3 = UnityEngine.Random.Range(min, num4);
				}
				else if (num3 <= 0f)
				{
					float min = -26f;
					num4 = -33f;
					num3 = UnityEngine.Random.Range(min, num4);
				}
				Vector3 vector = new Vector3(num3, 0f, currentBaller.team.attackForward.z * 52.5f);
				currentBaller.TurnToAtOnce(vector);
				PRIVORACoreGameManager.current.stopKinetic();
				currentBaller.removeFaLaoZuZhouBuff();
				CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + currentBaller.data.skills[0].soundEffectId);
				PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out this.dribblingTimeLimit);
				float num5 = 0f;
				float num6 = 0.5f;
				while (currentBaller.isSkillXiaDiKuangFeng())
				{
					if (!this.isMatchNormal())
					{
						this.stopThisAi(currentBaller);
						yield break;
					}
					// The football animator flag is forced on every frame while the dribble lasts.
					if (!PRIVORACoreGameManager.current.isUseFootBallAnimator)
					{
						PRIVORACoreGameManager.current.isUseFootBallAnimator = true;
					}
					if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
					{
						bool flag = this.canShoot(currentBaller);
						bool flag2 = this.canPass(currentBaller);
						// Passing wins over shooting. num6 is not reset, so canPass must be true
						// on frames adding up to 0.5 seconds before the pass flag is set.
						if (flag2)
						{
							num6 -= CMM.current.deltaTime;
							flag = false;
						}
						if (flag)
						{
							this.stopThisAi(currentBaller);
							yield break;
						}
						if (flag2 && num6 < 0f)
						{
							this.stopThisAi(currentBaller);
							// The pass flag is set after stopThisAi, so the cleanup runs before
							// the pass is picked up.
							currentBaller.isDribblingThinkPassOK = true;
							yield break;
						}
					}
					if (!this.isCutIn)
					{
						float num7 = currentBaller.transform.position.z;
						// Distance to the goal centre on the goal line, used for the
						// defender-angle cut-in check.
						float num8 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, num2 * 52.5f));
						num7 = Mathf.Abs(num7);
						if (num - num7 <= 4f)
						{
							this.isCutIn = true;
						}
						else if (num - num7 <= 8f && !this.isExe8m)
						{
							this.isExe8m = true;
							if (PRIVORAMath.Randaom1_101() > 50)
							{
								this.isCutIn = true;
							}
						}
						else if (num8 <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null)
						{
							float num9 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
							Vector3 vector2 = new Vector3(0f, 0f, num2 * 52.5f) - base.transform.position;
							Vector3 vector3 = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - base.transform.position;
							float num10 = Vector3.Angle(vector2.normalized, vector3.normalized);
							if (num9 > 5f && num10 > 60f)
							{
								this.isCutIn = true;
							}
						}
						if (this.isCutIn)
						{
							// After a cut-in the target becomes the goal centre, 0.5 beyond the
							// line.
							vector = new Vector3(0f, 0f, (num + 0.5f) * num2);
							currentBaller.TurnToAtOnce(vector);
						}
					}
					if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) >= 20f && !this.isDribblingInGoal)
					{
						this.isDribblingInGoal = true;
						currentBaller.checkDribblingBall(vector);
					}
					if (Mathf.Abs(football.transform.position.z) >= 52.5f)
					{
						football.openGoalCheck();
					}
					// Once the ball is past the goal line and at least 4 wide of centre, the
					// baller is kept as the last holder and the ball collider is turned back on
					// before the skill ends.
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
					currentBaller.ForwardTo(vector, currentBaller.getMaxVelocity(), vector);
					yield return this.mms;
					num5 += CMM.current.deltaTime;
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
