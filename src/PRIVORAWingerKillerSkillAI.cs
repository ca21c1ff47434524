/*
 * Runs the ball holder on a dribbling run toward the opposing goal line, then turns in toward the
 * goal centre. First it aims at a random point near the touchline on the holder's own side. The
 * coroutine runs one step per frame while the holder still has the skill active. It ends early if
 * the match leaves its normal state, if the holder loses the ball or gets stopAI, or if an
 * AI-controlled side finds a shot. Each exit calls stopThisAi. The three flags are per-run state,
 * reset at the start of execute.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PRIVORAWingerKillerSkillAI : PRIVORADribblingAI
{
	/// <summary>
	/// Set once the run has turned toward the goal centre; no more cut-in checks run after that.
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
		float halfFieldLength = DFCGM.current.field.Length * 0.5f;
		// Gives +1 or -1, the sign of the opposing goal's z, so goal points can be built on the
		// right side.
		float goalSideSign = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		float targetX = currentBaller.transform.position.x;
		float max = 0f;
		// The first target x is 26 to 33 in magnitude, on the side the holder is on. x = 0 counts
		// as the negative side, so a holder at x 0 aims between -26 and -33.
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
		while (currentBaller.isSkillWingerKiller())
		{
			if (!this.isMatchNormal())
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			// Only auto play or team B checks for a shot here. The run then ends with
			// isDribblingThinkShootOK set, leaving the shot to whatever reads that flag.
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
				float ballerZ = currentBaller.transform.position.z;
				float distanceToGoal = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, new Vector3(0f, 0f, goalSideSign * 52.5f));
				ballerZ = Mathf.Abs(ballerZ);
				// Within 4 of the goal line the cut-in always happens. Between 4 and 8 it is a
				// coin flip, made once as isExe8m is then set.
				if (halfFieldLength - ballerZ <= 4f)
				{
					this.isCutIn = true;
				}
				else if (halfFieldLength - ballerZ <= 8f && !this.isExe8m)
				{
					this.isExe8m = true;
					if (CCMath.Randaom1_101() > 50)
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
					// The new target is the goal centre at x 0, 0.5 past the half length. For a
					// length of 105 that is z = ±53.
					targetPoint = new Vector3(0f, 0f, (halfFieldLength + 0.5f) * goalSideSign);
					currentBaller.TurnToAtOnce(targetPoint);
				}
			}
			// Fires once when the holder is deep and wide: 35 or more along the attack direction
			// and at least 20 from the centre line in x.
			if (currentBaller.transform.position.z * currentBaller.team.attackForward.z >= 35f && Mathf.Abs(currentBaller.transform.position.x) >= 20f && !this.isDribblingInGoal)
			{
				this.isDribblingInGoal = true;
				currentBaller.checkDribblingBall(targetPoint);
			}
			if (Mathf.Abs(football.transform.position.z) >= 52.5f)
			{
				football.openGoalCheck();
			}
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.possessingBaller != currentBaller)
			{
				this.stopThisAi(currentBaller);
				yield break;
			}
			// Runs at full speed toward whichever target is current, the touchline point or the
			// goal centre.
			currentBaller.ForwardTo(targetPoint, currentBaller.getMaxVelocity(), targetPoint);
			yield return this.mms;
			elapsedTime += CMM.current.deltaTime;
		}
		this.stopThisAi(currentBaller);
	}

	/// <summary>
	/// Undoes the run's settings. It clears root motion and the steal block, turns head IK back on,
	/// stops the dribbling animator, and clears stopTickMoveTo.
	/// </summary>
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
