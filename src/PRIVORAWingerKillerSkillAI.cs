using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PRIVORAWingerKillerSkillAI : PRIVORADribblingAI
{
	private bool isCutIn;

	private bool isExe8m;

	private bool isDribblingInGoal;

	public PRIVORAWingerKillerSkillAI()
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
		this.isCutIn = false;
		this.isExe8m = false;
		this.isDribblingInGoal = false;
		// Half the field length, i.e. the distance from the centre line to a goal line. A length
		// of 105 gives 52.5, matching the 52.5 used for goal-line z below.
		float num = (float)DFCGM.current.field.Length * 0.5f;
		// Sign of the opponent goal's z (+1 or -1), used to aim at that goal. This needs a
		// goalmouth z other than zero.
		float num2 = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		float num3 = currentBaller.transform.position.x;
		float num4 = 0f;
		// The flank target x is drawn between 26 and 33 in size, on the side of the pitch the
		// baller already stands on; x = 0 counts as the negative side.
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
		// The first target is a point on the attacking goal line, far out on the flank, so the run
		// goes down the wing.
		Vector3 vector = new Vector3(num3, 0f, currentBaller.team.attackForward.z * 52.5f);
		currentBaller.TurnToAtOnce(vector);
		PRIVORACoreGameManager.current.stopKinetic();
		currentBaller.removeFaLaoZuZhouBuff();
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + currentBaller.data.skills[0].soundEffectId);
		PRIVORACoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out this.dribblingTimeLimit);
		float num5 = 0f;
		while (currentBaller.isSkillWingerKiller())
		{
			if (!this.isMatchNormal())
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay || currentBaller.team == PRIVORACoreGameManager.current.teamB)
			{
				if (this.canShoot(currentBaller))
				{
					currentBaller.isDribblingThinkShootOK = true;
					this.stopThisAi(currentBaller);
					yield break;
				}
			}
			if (!this.isCutIn)
			{
				// Cut-in is decided once; after isCutIn is set this block is skipped for the rest
				// of the run.
				float num6 = currentBaller.transform.position.z;
				float num7 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, num2 * 52.5f));
				num6 = Mathf.Abs(num6);
				// Within 4 of the goal line the cut-in always happens. Between 4 and 8 it is a
				// coin flip, made once as isExe8m is then set.
				if (num - num6 <= 4f)
				{
					this.isCutIn = true;
				}
				else if (num - num6 <= 8f && !this.isExe8m)
				{
					this.isExe8m = true;
					if (CCMath.Randaom1_101() > 50)
					{
						this.isCutIn = true;
					}
				}
				else if (num7 <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null)
				{
					float num8 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
					Vector3 vector2 = new Vector3(0f, 0f, num2 * 52.5f) - base.transform.position;
					Vector3 vector3 = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - base.transform.position;
					float num9 = Vector3.Angle(vector2.normalized, vector3.normalized);
					if (num8 > 5f && num9 > 60f)
					{
						this.isCutIn = true;
					}
				}
				if (this.isCutIn)
				{
					// The new target is the goal centre, 0.5 past the goal line, so the baller
					// keeps running through rather than stopping on the line.
					vector = new Vector3(0f, 0f, (num + 0.5f) * num2);
					currentBaller.TurnToAtOnce(vector);
				}
			}
			// Deep in the attacking third (z at least 35 toward goal, x at least 20 from centre),
			// checkDribblingBall fires once per run.
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) >= 20f && !this.isDribblingInGoal)
			{
				this.isDribblingInGoal = true;
				currentBaller.checkDribblingBall(vector);
			}
			if (Mathf.Abs(football.transform.position.z) >= 52.5f)
			{
				football.openGoalCheck();
			}
			// Losing possession or a stopAI request ends the skill at once.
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

	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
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
