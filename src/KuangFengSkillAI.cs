/*
 * Drives a dribbling skill as a coroutine that carries the ball upfield for as long as
 * isSkillKuangFeng holds. A wide midfielder first picks a random lane near its touchline, and the
 * loop heads for a point on the rival end line. It may switch to cutting in toward the goal
 * centre, decided by distance to the end line, a coin flip or the rival best defender's position.
 * In auto play or for team B the loop also quits to shoot or pass. Every exit goes through
 * stopThisAi, and the three flags are reset at each start to track one-off decisions within a run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class KuangFengSkillAI : DribblingAI
{
	/// <summary>
	/// Set once the baller turns toward the goal centre. After that, the cut-in checks are skipped
	/// for the rest of the run.
	/// </summary>
	private bool isCutIn = false;

	/// <summary>
	/// Makes the 8-unit coin flip happen at most once per run.
	/// </summary>
	private bool isExe8m = false;

	/// <summary>
	/// Ensures checkDribblingBall is called at most once per run.
	/// </summary>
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
		// Only for skill id 1195: spends hpMaxValue * energyAddPer / 100 energy and adds team
		// points. For example, hpMaxValue 200 and energyAddPer 5 consume 10, and skillPoint 10
		// with addPointSpeedPer 25 adds floor(10 * 1.25) = 12.
		if (currentBaller.data.skillId1 == 1195)
		{
			float consumerEnergyValue = currentBaller.hpMaxValue * currentBaller.data.energyAddPer / 100f;
			currentBaller.consumeEnergyForAddOurTeamSkillPoint(consumerEnergyValue, true);
			GameObject currentEffect1 = CoreGameManager.current.showSkillEffect(GM.current.transform, 2191);
			if (currentEffect1)
			{
				currentEffect1.transform.position = currentBaller.transform.position;
				currentEffect1.gameObject.GetComponent<GuZhuYiZhi>().setParent(currentBaller.transform);
			}
			int addedPoints = Mathf.FloorToInt(currentBaller.data.skillPoint * (1f + currentBaller.data.addPointSpeedPer / 100f));
			currentBaller.team.addTeamPoint(addedPoints);
		}
		isCutIn = false;
		isExe8m = false;
		isDribblingInGoal = false;
		// Half the field length. Width minus |z| is the baller's distance to the end line.
		float Width = GM.current.field.Length * 0.5f;
		// Sign (+1 or -1) of the rival goal's z, used to place target points at the rival end.
		float goalSide = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		Football football = CoreGameManager.current.football;
		float z = currentBaller.team.attackForward.z;
		float laneX = currentBaller.transform.position.x;
		float laneOuter = 0f;
		// Wide midfielders get a random lane 26 to 33 units from x = 0 on their side, with the
		// sign taken from attackForward.z. Other positions keep their current x.
		if (currentBaller.formationPosInfo.cardPosition == CardPostion.LM)
		{
			float laneInner = -26f * z;
			laneOuter = -33f * z;
			laneX = UnityEngine.Random.Range(laneInner, laneOuter);
		}
		else if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM)
		{
			float laneInner = 26f * z;
			laneOuter = 33f * z;
			laneX = UnityEngine.Random.Range(laneInner, laneOuter);
		}
		// First target: the chosen lane at z = 52.5 in the attack direction.
		Vector3 latestMovePoint = new Vector3(laneX, 0f, currentBaller.team.attackForward.z * 52.5f);
		currentBaller.TurnToAtOnce(latestMovePoint);
		CoreGameManager.current.stopKinetic();
		currentBaller.removeFaLaoZuZhouBuff();
		string audioPath = "Audio/skillAudio/";
		string soundEffectId = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1(audioPath + soundEffectId);
		// Starts the dribbling ball animation and sets dribblingTimeLimit through the out
		// parameter.
		CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out dribblingTimeLimit);
		float elapsed = 0f;
		float passDelay = 0.5f;
		float lianShiPassDelay = 0.1f;
		while (currentBaller.isSkillKuangFeng())
		{
			if (!isMatchNormal())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			// Shoot and pass decisions run only in auto play or for team B. Otherwise the loop
			// just dribbles until the skill state ends or possession is lost.
			if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
			{
				bool wantShoot = canShoot(currentBaller);
				bool wantPass = canPass(currentBaller);
				// passDelay drops only on frames where a pass is possible, so a pass needs 0.5 s
				// of accumulated pass-ready time. Wide midfielders with a pass open never shoot.
				if (wantPass)
				{
					passDelay -= GM.current.deltaTime;
					if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM || currentBaller.formationPosInfo.cardPosition == CardPostion.LM)
					{
						wantShoot = false;
					}
				}
				// A wanted shot ends the skill with no flag set.
				if (wantShoot)
				{
					stopThisAi(currentBaller);
					yield break;
				}
				if (wantPass && passDelay < 0f)
				{
					stopThisAi(currentBaller);
					currentBaller.isDribblingThinkPassOK = true;
					yield break;
				}
				// With the LianShiFangShou state, more than 24 units from the rival goal and in
				// the attacking half, a pass is flagged after about 0.1 s of such frames.
				if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) > 24f && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && currentBaller.isSkillLianShiFangShou())
				{
					if (lianShiPassDelay < 0f)
					{
						stopThisAi(currentBaller);
						currentBaller.isDribblingThinkPassOK = true;
						yield break;
					}
					lianShiPassDelay -= GM.current.deltaTime;
				}
			}
			if (!isCutIn)
			{
				float ballerAbsZ = currentBaller.transform.position.z;
				float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, goalSide * 52.5f));
				ballerAbsZ = Mathf.Abs(ballerAbsZ);
				// Within 4 units of the goal line always cut in; within 8 a coin flip decides once,
				// as isExe8m is then set.
				if (Width - ballerAbsZ <= 4f)
				{
					isCutIn = true;
				}
				else if (Width - ballerAbsZ <= 8f && !isExe8m)
				{
					isExe8m = true;
					if (CCMath.Randaom1_101() > 50)
					{
						isCutIn = true;
					}
				}
				else if (distanceToGoal <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null)
				{
					// Within 20 units of the goal, the baller cuts in when the rival best defender
					// is more than 5 units away and more than 60 degrees off the line toward the
					// goal centre.
					float defenderDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
					Vector3 from = new Vector3(0f, 0f, goalSide * 52.5f) - transform.position;
					Vector3 to = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - transform.position;
					float defenderAngle = Vector3.Angle(from.normalized, to.normalized);
					if (defenderDistance > 5f && defenderAngle > 60f)
					{
						isCutIn = true;
					}
				}
				if (isCutIn)
				{
					// The cut-in target lies 0.5 units beyond the rival end line at x = 0.
					latestMovePoint = new Vector3(0f, 0f, (Width + 0.5f) * goalSide);
					currentBaller.TurnToAtOnce(latestMovePoint);
				}
			}
			// Once the baller is at least 35 units into the attacking half and within 20 units of
			// x = 0, checkDribblingBall runs a single time with the current target.
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) <= 20f && !isDribblingInGoal)
			{
				isDribblingInGoal = true;
				currentBaller.checkDribblingBall(latestMovePoint);
			}
			// Turns on goal detection once the ball reaches 52.5 in |z|.
			if (Mathf.Abs(football.transform.position.z) >= 52.5f)
			{
				football.openGoalCheck();
			}
			// Ends the skill when the AI is stopped or another baller has the ball.
			if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			currentBaller.ForwardTo(latestMovePoint, currentBaller.getMaxVelocity(), latestMovePoint);
			yield return new WaitForEndOfFrame();
			elapsed += GM.current.deltaTime;
		}
		stopThisAi(currentBaller);
	}

	/// <summary>
	/// Replaces the base cleanup without calling it. stopTickMoveTo is cleared only if it is set.
	/// </summary>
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

	/// <summary>
	/// Runs DribblingAI's execute coroutine, bypassing this override.
	/// </summary>
	public IEnumerator sbs(Baller P0)
	{
		return base.execute(P0);
	}

	/// <summary>
	/// Calls DribblingAI's stopThisAi, bypassing the override above.
	/// </summary>
	public void sbt(Baller P0)
	{
		base.stopThisAi(P0);
	}
}
