/*
 * Carries out a set-piece pass from the foul spot. The baller walks to foulPlace, a FreeKick state
 * becomes Normal, and a receiver is chosen. For high balls, strikers in the heading area are
 * preferred and ranked by header. The kick animation then plays until hitTime and the pass is
 * made, with a high ball used only when a header lands deep. After waitingTimeWhenEnding the pass
 * is marked done and the AI stops. stopThisAi also turns any remaining FreeKick state back into
 * Normal.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class FixedPointPassSkillAI : PassAI
{
	public FixedPointPassSkillAI()
	{
		this.type = AIType.Initiative;
		this.ratio = 0.2124f;
		this.level = 100;
		this.param = AnimatorParam.LongpassNew;
		this.priority = AIPriority.HighesetHigher;
		this.colorButton = 3;
	}

	protected override bool think(Baller baller)
	{
		// Returns false, so this AI never chooses itself through think.
		return false;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		var t = CoreGameManager.current.foulPlace;
		// Walks at 70% of maximum speed until within 0.3 units of the foul spot.
		while (currentBaller.disBetweenTwoPoints(t, currentBaller.transform.position) > 0.3f)
		{
			currentBaller.ForwardTo(t, currentBaller.getMaxVelocity() * 0.7f, t);
			yield return new WaitForEndOfFrame();
		}
		if (CoreGameManager.current.matchState == MatchState.FreeKick)
		{
			CoreGameManager.current.matchState = MatchState.Normal;
		}
		currentBaller.setBodyColliderEnabled(false);
		Football football = CoreGameManager.current.football;
		currentBaller.setTempVelocity(Vector3.zero);
		nextBaller_ = this.findPassedBaller(currentBaller);
		bool isNeedPassHighBall = this.isNeedPassHighBall(currentBaller, this.nextBaller_);
		needHeading_ = isNeedPassHighBall;
		if (isNeedPassHighBall)
		{
			this.ballersInHeadingArea_.Clear();
			Baller[] ballers = currentBaller.team.ballers;
			foreach (Baller baller in ballers)
			{
				// First pass: only non-goalkeeper strikers in the heading area and more than 36
				// units up the pitch in the attack direction.
				if (baller.positionType != CardPostionMini.GK && currentBaller.inHeadingArea(currentBaller, baller) && baller.positionType == CardPostionMini.ST && baller.transform.position.z * baller.team.attackForward.z > 36f)
				{
					this.ballersInHeadingArea_.Add(baller);
				}
			}
			// If no striker qualifies, any non-goalkeeper in the same area is accepted instead.
			if (ballersInHeadingArea_.Count == 0)
			{
				for (int i = 0; i < ballers.Length; i++)
				{
					Baller candidate = ballers[i];
					if (candidate.positionType != CardPostionMini.GK && currentBaller.inHeadingArea(currentBaller, candidate) && candidate.transform.position.z * candidate.team.attackForward.z > 36f)
					{
						this.ballersInHeadingArea_.Add(candidate);
					}
				}
			}
			if (ballersInHeadingArea_.Count > 0)
			{
				Baller[] byHeader = this.ballersInHeadingArea_.OrderByDescending((Baller a) => a.data.header).ToArray();
				int candidateCount = byHeader.Length;
				int pick = CCMath.RandaomA_B(0, candidateCount);
				// The list is sorted by header rating, highest first, and the index is capped at
				// 2. So no one below the third-best header is chosen.
				pick = Mathf.Min(2, pick);
				nextBaller_ = byHeader[pick];
			}
		}
		Vector3 position = this.nextBaller_.transform.position;
		if (needHeading_)
		{
			// For headed passes the target is a computed header position rather than where the
			// receiver stands.
			position = this.GenerateHeadBallPosition(currentBaller, football, this.nextBaller_);
		}
		currentBaller.isHeadIKEnabled = true;
		currentBaller.useRootMotionBySkill = true;
		this.param = this.getParam(currentBaller, position);
		this.L = this.param.stateName + "L";
		this.R = this.param.stateName + "R";
		currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
		// A target on the baller's left plays the R state, and otherwise the L state plays.
		string text = currentBaller.isLeftOfMe(position) ? this.R : this.L;
		currentBaller.animator.Play(text, 0, 0f);
		currentBaller.animator.Update(0f);

		CoreGameManager.current.nextBaller = this.nextBaller_;
		float elapsedTime = 0f;

		// The kick waits hitTime seconds, counted with GM.current.deltaTime, before the ball is
		// struck.
		while (elapsedTime < this.param.hitTime)
		{
			if (currentBaller.stopAI)
			{
				stopThisAi(currentBaller);
				yield break;
			}
			elapsedTime += GM.current.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		// Random.Range(1, 4) picks kick sound 1, 2 or 3.
		int index = UnityEngine.Random.Range(1, 4);
		CMM.current.soundEffect.volume = 1f;

		string soundEffectPath = "Audio/_21KickBall" + index;
		CMM.current.playSoundEffect(soundEffectPath);

		this.onAnimationExecuting(currentBaller);
		currentBaller.setFootIK(true);
		this.isKickWhenExecute = true;
		this.onBeforeRealExecute(currentBaller, nextBaller_);
		currentBaller.team.lastPassBaller = currentBaller;

		// Random.Range(1, 3) picks 1 or 2 for a second kick sound.
		int kickball = UnityEngine.Random.Range(1, 3);
		CMM.current.soundEffect.volume = 1f;

		if (kickball == 1)
		{
			CMM.current.playSoundEffect("Audio/_21KickBall1");
		}
		else
		{
			CMM.current.playSoundEffect("Audio/_21KickBall2");
		}

		currentBaller.lastPassBallTime = Time.time;
		if (needHeading_)
		{
			// In this branch isNeedPassHighBall equals needHeading_, so keepIdle becomes true.
			CoreGameManager.current.keepIdle = isNeedPassHighBall;
		}
		CoreGameManager.current.isOffLineAction = CoreGameManager.current.isBallerOffLine(nextBaller_);
		if (CoreGameManager.current.isOffLineAction)
		{
			// For an offline receiver the pass goes to where the receiver stands, replacing any
			// header point.
			position = this.nextBaller_.transform.position;
		}
		// A high ball is used only for headed passes whose target lies more than 36 units from the
		// center line. Example: z = 40 is a high ball, and z = 30 is a normal pass.
		if (needHeading_ && Mathf.Abs(position.z) > 36f)
		{
			currentBaller.passBall(position, this.nextBaller_, PassType.HighBall);
		}
		else
		{
			currentBaller.passBall(position, this.nextBaller_, PassType.Normal);
		}
		// Commentary plays only in Normal play or three-person pass training. A null receiver gets
		// the missed-pass line.
		if (CoreGameManager.current.matchState == MatchState.Normal || CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass)
		{
			if (this.nextBaller_ != null && currentBaller.team == this.nextBaller_.team)
			{
				CMM.current.playCommentary("_21pass", 2);
			}
			else if (this.nextBaller_ == null)
			{
				CMM.current.playCommentary("_22pass_miss", 2);
			}
		}
		elapsedTime = 0f;

		while (elapsedTime < this.param.waitingTimeWhenEnding)
		{
			if (currentBaller.stopAI)
			{
				// The ball has already been kicked, so the pass counts as done even when the wait
				// is cut short.
				CoreGameManager.current.isPassedBall = true;
				stopThisAi(currentBaller);
				yield break;
			}
			elapsedTime += GM.current.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		CoreGameManager.current.isPassedBall = true;
		this.stopThisAi(currentBaller);
		yield break;

	}

	protected override void stopThisAi(Baller currentBaller)
	{
		// Whichever path stops the AI, a FreeKick state left in place is turned back into Normal.
		if (CoreGameManager.current.matchState == MatchState.FreeKick)
		{
			CoreGameManager.current.matchState = MatchState.Normal;
		}
		base.stopThisAi(currentBaller);
	}
}
