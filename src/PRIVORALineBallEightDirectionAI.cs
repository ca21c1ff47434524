/*
 * Runs a joystick-triggered throw-in for the home side. think consumes a pending joystick move,
 * and during the LineHandBall state team A's baller turns toward a chosen receiver and plays the
 * throw animation. At hitTime the baller releases the real ball and passes it. The coroutine then
 * waits until the ball is back inside the field, unfreezes both teams and returns the match to
 * Normal in timed steps.
 */
using UnityEngine;
using System.Collections;

public class PRIVORALineBallEightDirectionAI : PRIVORAEightDirectionAI
{
	private WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
	public PRIVORALineBallEightDirectionAI () : base()
	{
		this.param = PRIVORAAnimatorParam.LineThrowBall;
		// Adds 0.11 to whatever ratio the base constructor set, rather than replacing it.
		this.ratio += 0.11f;
		this.priority = DFCAIPriority.Immediately;
		this.colorButton = 1;
		this.type = DFCAIType.Joystick;
	}

	protected override bool think(PRIVORABaller baller)
	{
		if (PRIVORACoreGameManager.current.isUseJoystickMove)
		{
			// The flag is cleared whenever it is found set, even if the team or state check below
			// fails, so one joystick move is checked at most once.
			PRIVORACoreGameManager.current.isUseJoystickMove = false;
			if (baller.team == PRIVORACoreGameManager.current.teamA && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.LineHandBall)
			{
				return true;
			}
		}
		return false;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		var football = PRIVORACoreGameManager.current.football;
		currentBaller.setBodyColliderEnabled(false);
		currentBaller.resetTempVelocity();
		this.nextBaller_ = findPassedBaller(currentBaller); 
		currentBaller.setTempVelocity(Vector3.zero);
		var p = this.GenerateBallNewPosition(currentBaller, PRIVORACoreGameManager.current.football, this.nextBaller_);
		currentBaller.TurnToAtOnce(p);
		currentBaller.setBodyColliderEnabled(false);
		currentBaller.animator.SetFloat(this.param.paramName, this.param.startParamValue);
		// Playing from normalized time 0 and then calling Update(0) applies the throw pose this
		// frame, before the hitTime wait starts.
		currentBaller.animator.Play(this.param.stateName, 0, 0);
		currentBaller.animator.Update (0);
		yield return new WaitForSeconds(this.param.hitTime);
		//抛球动画
		football.setColliderEnabled(false);
		currentBaller.hideFootballAvatar();
		currentBaller.setBodyColliderEnabled(false);
		this.isKickWhenExecute = true;
		currentBaller.tryInvokingPassiveSkill("CurrentBallerLineBallAICondition");
		// The real ball appears where the held avatar was, so the pass starts from the hand.
		football.transform.position = currentBaller.footballAvatarPosition;
		if(this.nextBaller_ != null)
		{
			currentBaller.passBall(p, this.nextBaller_, PRIVORAPassType.LineHand);
			// If the receiver is outside the field (or the target point p, when there is no
			// receiver), the line-ball flag is dropped at once instead of after the ball
			// re-enters.
			if(DFCGM.current.field.isOutSide(this.nextBaller_.transform.position))
			{
				football.flagOfLineBall = false;
			}
		}
		else
		{
			currentBaller.passBall(p, this.nextBaller_, PRIVORAPassType.LineHand);
			if(DFCGM.current.field.isOutSide(p))
			{
				football.flagOfLineBall = false;
			}
		}
		// This polls once per frame, and both teams stay frozen until the thrown ball crosses back
		// into the field.
		while(DFCGM.current.field.isOutSide(football))
		{
			yield return waitForEndOfFrame;
		}
		currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
		currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
		yield return new WaitForSeconds(0.1f);
		football.flagOfLineBall = false;
		PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.Normal;
		yield return new WaitForSeconds(0.35f);
		currentBaller.setBodyColliderEnabled(true);
		currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
		currentBaller.lookTarget = football.transform;
	}

}
