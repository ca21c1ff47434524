using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Storm dribble: runs down the wing, cuts toward goal near the byline or past a defender, and
/// hands off to shoot or pass.
/// </summary>
public class KuangFengSkillAI : DribblingAI
{
	private bool isCutIn = false;

	private bool isExe8m = false;

	private bool isDribblingInGoal = false;

	public KuangFengSkillAI()
	{
		ratio = 0.539f;
		priority = AIPriority.Low;
		level++;
		param = AnimatorParam.Dribbling;
		type = AIType.Initiative;
		priority = AIPriority.HighesetHigher;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// Skill 1195 also spends energy and grants team points scaled by addPointSpeedPer, e.g. 10
		// points at 20% give floor(12) = 12.
		if (currentBaller.data.skillId1 == 1195)
		{
			float consumerEnergyValue = currentBaller.hpMaxValue * currentBaller.data.energyAddPer / 100f;
			currentBaller.consumeEnergyForAddOurTeamSkillPoint(consumerEnergyValue, true);
			GameObject currentEffect1 = CoreGameManager.current.showSkillEffect(GM.current.transform, 2191);
			if ((bool)currentEffect1)
			{
				currentEffect1.transform.position = currentBaller.transform.position;
				currentEffect1.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
			}
			int num = Mathf.FloorToInt((float)currentBaller.data.skillPoint * (1f + (float)currentBaller.data.addPointSpeedPer / 100f));
			currentBaller.team.addTeamPoint(num);
		}
		isCutIn = false;
		isExe8m = false;
		isDribblingInGoal = false;
		// Half the field length, used as the goal-line distance along z.
		float Width = GM.current.field.Length * 0.5f;
		// Sign of the opposing goal's z, +1 or -1; a goal at z 0 would divide by zero.
		float num2 = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		Football football = CoreGameManager.current.football;
		float z = currentBaller.team.attackForward.z;
		float num3 = currentBaller.transform.position.x;
		float num4 = 0f;
		// Wide midfielders pick a random lane 26..33 units from centre on their own side of the
		// pitch.
		if (currentBaller.formationPosInfo.cardPosition == CardPostion.LM)
		{
			float num5 = -26f * z;
			num4 = -33f * z;
			num3 = UnityEngine.Random.Range(num5, num4);
		}
		else if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM)
		{
			float num6 = 26f * z;
			num4 = 33f * z;
			num3 = UnityEngine.Random.Range(num6, num4);
		}
		Vector3 latestMovePoint = new Vector3(num3, 0f, currentBaller.team.attackForward.z * 52.5f);
		currentBaller.TurnToAtOnce(latestMovePoint);
		CoreGameManager.current.stopKinetic();
		currentBaller.removeFaLaoZuZhouBuff();
		string path2 = "Audio/skillAudio/";
		string soundEffectId2 = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1(path2 + soundEffectId2);
		CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
		float num7 = 0f;
		float num8 = 0.5f;
		float num9 = 0.1f;
		while (currentBaller.isSkillKuangFeng())
		{
			if (!isMatchNormal())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			// Shoot/pass decisions are automated only in auto play or for teamB; otherwise only
			// cutting and dribbling run.
			if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
			{
				bool flag = canShoot(currentBaller);
				bool flag2 = canPass(currentBaller);
				if (flag2)
				{
					num8 -= GM.current.deltaTime;
					// Wide midfielders with a pass available never shoot and pass once the 0.5 s
					// delay expires.
					if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM || currentBaller.formationPosInfo.cardPosition == CardPostion.LM)
					{
						flag = false;
					}
				}
				if (flag)
				{
					stopThisAi(currentBaller);
					yield break;
				}
				if (flag2 && num8 < 0f)
				{
					stopThisAi(currentBaller);
					currentBaller.isDribblingThinkPassOK = true;
					yield break;
				}
				// With LianShiFangShou, a wing run still over 24 units from goal in the attacking
				// half passes after about 0.1 s.
				if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) > 24f && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && currentBaller.isSkillLianShiFangShou())
				{
					if (num9 < 0f)
					{
						stopThisAi(currentBaller);
						currentBaller.isDribblingThinkPassOK = true;
						yield break;
					}
					num9 -= GM.current.deltaTime;
				}
			}
			if (!isCutIn)
			{
				float num10 = currentBaller.transform.position.z;
				float num11 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, num2 * 52.5f));
				num10 = Mathf.Abs(num10);
				// Within 4 units of the goal line always cut in; within 8 a coin flip decides once,
				// as isExe8m is then set.
				if (Width - num10 <= 4f)
				{
					isCutIn = true;
				}
				else if (Width - num10 <= 8f && !isExe8m)
				{
					isExe8m = true;
					if (CCMath.Randaom1_101() > 50)
					{
						isCutIn = true;
					}
				}
				else if (num11 <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null)
				{
					float num12 = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
					Vector3 from = new Vector3(0f, 0f, num2 * 52.5f) - transform.position;
					Vector3 to = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - transform.position;
					float num13 = Vector3.Angle(from.normalized, to.normalized);
					// Cut in near goal when the best defender is over 5 units away and more than
					// 60 degrees off the line to goal.
					if (num12 > 5f && num13 > 60f)
					{
						isCutIn = true;
					}
				}
				if (isCutIn)
				{
					// Aims half a unit behind the goal line at its centre.
					latestMovePoint = new Vector3(0f, 0f, (Width + 0.5f) * num2);
					currentBaller.TurnToAtOnce(latestMovePoint);
				}
			}
			// Entering the box area (z at least 35 toward goal, |x| up to 20) triggers the dribble
			// check once per run.
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) <= 20f && !isDribblingInGoal)
			{
				isDribblingInGoal = true;
				currentBaller.checkDribblingBall(latestMovePoint);
			}
			if (Mathf.Abs(football.transform.position.z) >= 52.5f)
			{
				football.openGoalCheck();
			}
			if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.ForwardTo(latestMovePoint, currentBaller.getMaxVelocity(), latestMovePoint);
			yield return new WaitForEndOfFrame();
			num7 += GM.current.deltaTime;
		}
		stopThisAi(currentBaller);
	}

	protected override void stopThisAi(Baller currentBaller)
	{
		currentBaller.useRootMotionBySkill = false;
		currentBaller.skillDribblingAIForbitStealTime = -1f;
		currentBaller.isHeadIKEnabled = true;
		CoreGameManager.current.footBallAnimatorController.stopDaiQiuAnimator();
		if (currentBaller.stopTickMoveTo)
		{
			currentBaller.stopTickMoveTo = false;
		}
	}

	public IEnumerator sbs(Baller P0)
	{
		return base.execute(P0);
	}

	public void sbt(Baller P0)
	{
		base.stopThisAi(P0);
	}
}
