/*
 * Runs a dribble skill that drives the baller toward the opposing goal line. Wide midfielders use
 * a random wide lane, and any baller may later turn inward toward the goal centre. Each frame the
 * skill checks that it is still active and the match is normal. Ballers on autoplay or team B may
 * leave to shoot or pass, and a pass exit sets isDribblingThinkPassOK. The four flags are reset at
 * the start of each run and ensure the cut-in rolls and the checkDribblingBall call happen once
 * per run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class DaShengGuiLaiSkillAI : DribblingAI
{
	private bool isCutIn;

	private bool isExe8m;

	private bool isExeThinkCutIn;

	private bool isDribblingInGoal;

	public DaShengGuiLaiSkillAI()
	{
		this.ratio = 0.539f;
		this.priority = AIPriority.Low;
		this.level++;
		this.param = AnimatorParam.Dribbling;
		this.type = AIType.Initiative;
		// This later assignment overrides the Low priority set above.
		this.priority = AIPriority.HighesetHigher;
	}


	protected override IEnumerator execute(Baller currentBaller)
	{
		this.isCutIn = false;
		this.isExe8m = false;
		this.isExeThinkCutIn = false;
		this.isDribblingInGoal = false;
		float halfLength = GM.current.field.Length * 0.5f;
		// Sign of the goal's z, giving +1 or -1 to point toward the opposing goal line.
		float goalSide = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		Football football = CoreGameManager.current.football;
		float z = currentBaller.team.attackForward.z;
		float laneX = currentBaller.transform.position.x;
		float minExclusive = 0f;
		// For LM with attackForward.z = 1 the lane x is drawn between -26 and -33, and RM uses the
		// mirror; with z = -1 the sides swap, and other positions keep their current x.
		if (currentBaller.formationPosInfo.cardPosition == CardPostion.LM)
		{
			minExclusive = -26f * z;
			float maxExclusive = -33f * z;
			laneX = UnityEngine.Random.Range(minExclusive, maxExclusive);
		}
		else if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM)
		{
			minExclusive = 26f * z;
			float maxExclusive2 = 33f * z;
			laneX = UnityEngine.Random.Range(minExclusive, maxExclusive2);
		}
		Vector3 targetPos = new Vector3(laneX, 0f, currentBaller.team.attackForward.z * 52.5f);
		currentBaller.TurnToAtOnce(targetPos);
		CoreGameManager.current.stopKinetic();
		currentBaller.removeFaLaoZuZhouBuff();
		string value = currentBaller.data.skills[0].soundEffectId;
		CMM.current.playSoundEffectBackup1("Audio/skillAudio/" + value.ToString());
		CoreGameManager.current.footBallAnimatorController.playDaiQiu(currentBaller, out this.dribblingTimeLimit);
		float time = 0f;
		// thinkPassTime falls only on frames where a pass is available, so 0.5 s of pass readiness
		// is needed before passing.
		float thinkPassTime = 0.5f;
		float thinkShootInGoalTime = 0.1f;
		while (true)
		{
			if (!currentBaller.isSkillDaShengGuiLai())
			{
				this.stopThisAi(currentBaller);
				break;
			}
			if (!this.isMatchNormal())
			{
				this.stopThisAi(currentBaller);
				break;
			}
			if (CoreGameManager.current.playMode == PlayMode.AutoPlay || currentBaller.team == CoreGameManager.current.teamB)
			{
				bool shootReady = this.canShoot(currentBaller);
				bool passReady = this.canPass(currentBaller);
				if (passReady)
				{
					thinkPassTime -= GM.current.deltaTime;
					// Wide midfielders do not shoot while a pass is available.
					if (currentBaller.formationPosInfo.cardPosition == CardPostion.RM || currentBaller.formationPosInfo.cardPosition == CardPostion.LM)
					{
						shootReady = false;
					}
				}
				if (shootReady)
				{
					this.stopThisAi(currentBaller);
					break;
				}
				if (passReady && thinkPassTime < 0f)
				{
					this.stopThisAi(currentBaller);
					currentBaller.isDribblingThinkPassOK = true;
					break;
				}
				// More than 24 from the goal, in the attacking half, and with LianShiFangShou
				// active, the baller leaves with the pass flag after 0.1 s.
				if (currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.goalmouthCenterPoint) > 24f && currentBaller.transform.position.z * currentBaller.team.attackForward.z > 0f && currentBaller.isSkillLianShiFangShou())
				{
					if (thinkShootInGoalTime < 0f)
					{
						this.stopThisAi(currentBaller);
						currentBaller.isDribblingThinkPassOK = true;
						break;
					}
					thinkShootInGoalTime -= GM.current.deltaTime;
				}
			}
			if (!this.isCutIn)
			{
				float z2 = currentBaller.transform.position.z;
				float goalLineDistance = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, goalSide * 52.5f));
				z2 = Mathf.Abs(z2);
				// Cuts in for sure within 4 units of the goal line, and with even odds within 8
				// units; isExe8m is then set, so that roll is made once.
				if (halfLength - z2 <= 4f)
				{
					this.isCutIn = true;
				}
				else if (halfLength - z2 <= 8f && !this.isExe8m)
				{
					this.isExe8m = true;
					if (CCMath.Randaom1_101() > 50)
					{
						this.isCutIn = true;
					}
				}
				else if (goalLineDistance <= 20f && currentBaller.theOtherTeam.myTeamBestDefender != null)
				{
					float magnitude = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, currentBaller.theOtherTeam.myTeamBestDefender.transform.position);
					Vector3 from = new Vector3(0f, 0f, goalSide * 52.5f) - this.transform.position;
					Vector3 to = currentBaller.theOtherTeam.myTeamBestDefender.transform.position - this.transform.position;
					float defenderAngle = Vector3.Angle(from.normalized, to.normalized);
					if (magnitude > 5f && defenderAngle > 60f)
					{
						this.isCutIn = true;
					}
				}
				// One separate 50% roll per run, made on the first frame without a cut-in, so most
				// runs decide here.
				if (!this.isExeThinkCutIn)
				{
					this.isExeThinkCutIn = true;
					if (UnityEngine.Random.Range(0, 100) < 50)
					{
						this.isCutIn = true;
					}
				}
				if (this.isCutIn)
				{
					// Aims at the goal centre, 0.5 beyond the half length, and turns to face it
					// immediately.
					targetPos = new Vector3(0f, 0f, (halfLength + 0.5f) * goalSide);
					currentBaller.TurnToAtOnce(targetPos);
				}
			}
			// Fires once per run when the baller is 35 or more toward the attacking end and within
			// 20 of the centre line.
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) <= 20f && !this.isDribblingInGoal)
			{
				this.isDribblingInGoal = true;
				currentBaller.checkDribblingBall(targetPos);
			}
			if (Mathf.Abs(football.transform.position.z) >= 52.5f)
			{
				football.openGoalCheck();
			}
			// The skill ends as soon as this baller no longer holds the ball.
			if (currentBaller.stopAI || CoreGameManager.current.possessingBaller != currentBaller)
			{
				this.stopThisAi(currentBaller);
				break;
			}
			currentBaller.ForwardTo(targetPos, currentBaller.getMaxVelocity(), targetPos);
			yield return new WaitForEndOfFrame();
			time += GM.current.deltaTime;
		}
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
}
