/*
 * A baller throws the ball in a straight line to a teammate, and play is then handed back to
 * normal. execute picks the receiver with findPassedBaller, turns the thrower toward the aim point
 * from GenerateBallNewPosition and plays the throw animation. After hitTime it puts the real ball
 * at the hand and passes it with PassType.LineHand. It then waits until the ball is inside the
 * field before unfreezing both teams and setting the match state back to Normal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandGrenadeSkillAI : LineBallEightDirectionAI 
{
	public HandGrenadeSkillAI()
	{
		param = AnimatorParam.LineThrowBall;
		ratio += 0.11f;
		priority = AIPriority.Immediately;
        colorButton = 1;
		type = AIType.Joystick;
	}
	
    protected override IEnumerator execute(Baller currentBaller)
    {
		Football football = CoreGameManager.current.football;
		currentBaller.setBodyColliderEnabled(false);
		currentBaller.resetTempVelocity();
		// The receiver must be chosen first, because GenerateBallNewPosition takes it as an
		// argument to produce the aim point.
		nextBaller_ = findPassedBaller(currentBaller);
		currentBaller.setTempVelocity(Vector3.zero);
		Vector3 standardPosition = GenerateBallNewPosition(currentBaller, CoreGameManager.current.football, nextBaller_);
		currentBaller.TurnToAtOnce(standardPosition);
		currentBaller.setBodyColliderEnabled(false);
		currentBaller.animator.SetFloat(param.paramName, param.startParamValue);
		currentBaller.animator.Play(param.stateName, 0, 0f);
		// Update(0) applies the Play call at once, so the pose is at the first frame of the throw
		// in this same frame.
		currentBaller.animator.Update(0);
		yield return new WaitForSeconds(param.hitTime);
		currentBaller.hideFootballAvatar();
		currentBaller.setBodyColliderEnabled(false);
		isKickWhenExecute = true;
		currentBaller.tryInvokingPassiveSkill("CurrentBallerLineBallAICondition");
		// The avatar was hidden on the line above, and the real ball now takes its place at the
		// hand before the pass launches it.
		football.transform.position = currentBaller.footballAvatarPosition;
		CoreGameManager.current.ballFlyDelayTime("231", 0.2f, 0.5f);
		// With a receiver, the ball goes to that baller's position at height 0.5; without one, it
		// goes to the aim point. In both cases flagOfLineBall is cleared when the target lies
		// outside the field.
		if (nextBaller_ != null)
		{
			Vector3 position = nextBaller_.transform.position;
			position.y = 0.5f;
			currentBaller.passBall(position, nextBaller_, PassType.LineHand);
			// 2018-11-27 修复传出界后运动喷射喷火的问题
			if (GM.current.field.isOutSide(nextBaller_.transform.position))
			{
				football.flagOfLineBall = false;
			}
		}
		else
		{
			currentBaller.passBall(standardPosition, nextBaller_, PassType.LineHand);
			// 2018-11-27 修复传出界后运动喷射喷火的问题
			if (GM.current.field.isOutSide(standardPosition))
			{
				football.flagOfLineBall = false;
			}
		}

		// Polls once per frame; both teams stay frozen until the ball is back inside the field.
		while (GM.current.field.isOutSide(football))
		{
			yield return new WaitForEndOfFrame();
		}

		currentBaller.team.freezeOrUnfreezeBallers(currentBaller.team.ballers, false);
		currentBaller.theOtherTeam.freezeOrUnfreezeBallers(currentBaller.theOtherTeam.ballers, false);
		// The flag and the match state are restored 0.1 s after the unfreeze, and the thrower's
		// body collider only comes back 0.35 s after that.
		yield return new WaitForSeconds(0.1f);
		football.flagOfLineBall = false;
		CoreGameManager.current.matchState = MatchState.Normal;
		yield return new WaitForSeconds(0.35f);
		currentBaller.setBodyColliderEnabled(true);
		currentBaller.animator.SetFloat(param.paramName, param.endParamValue);
		currentBaller.lookTarget = football.transform;
    }

    protected override Baller findPassedBaller(Baller currentBaller)
    {
		Baller passedBaller = null;
		Baller maxBallerGoalDirtection = null;
		// f is the sign of the opponent goal's z, so a larger z*f means deeper toward that goal.
		// With the goal at z=-50, f=-1, and a baller at z=-30 (30) beats one at z=-20 (20).
		float f = -1;
		if (currentBaller.theOtherTeam.goalmouthCenterPoint.z > 0)
		{
			f = 1;
		}
		List<Baller> listGoalDirection = new List<Baller>();
		for (int i = 0, length = currentBaller.team.ballers.Length; i < length; i++)
		{
			Baller baller = currentBaller.team.ballers[i];
			if (currentBaller == baller)
			{
				continue;
			}

			if (currentBaller.theOtherTeam.isInGoalArea(baller.transform.position))
			{
				listGoalDirection.Add(baller);
			}

			if (maxBallerGoalDirtection == null || baller.transform.position.z* f > maxBallerGoalDirtection.transform.position.z * f)
			{
				maxBallerGoalDirtection = baller;
			}
		}

		Baller[] goalAreaBallers = listGoalDirection.ToArray();
		// One teammate in the goal area gets the ball. With none, the deepest teammate overall
		// gets it. With several, those whose first skill has skillType 5 are preferred: if exactly
		// one has it, that one is chosen; otherwise the deepest of the candidates is chosen.
		if (goalAreaBallers.Length == 1)
		{
			passedBaller = goalAreaBallers[0];
		}
		else if (goalAreaBallers.Length == 0)
		{
			passedBaller = maxBallerGoalDirtection;
		}
		else
		{
			List<Baller> listShotSkill = new List<Baller>();
			Baller maxBallerShotSkill = null;
			for (int i = 0, length = goalAreaBallers.Length; i < length; i++)
			{
				if (goalAreaBallers[i].data.skills[0].skillType == 5)
				{
					listShotSkill.Add(goalAreaBallers[i]);
				}

				if (maxBallerShotSkill == null || goalAreaBallers[i].transform.position.z* f > maxBallerShotSkill.transform.position.z * f)
				{
					maxBallerShotSkill = goalAreaBallers[i];
				}
			}

			Baller[] shotSkillBallers = listShotSkill.ToArray();
			if (shotSkillBallers.Length == 1)
			{
				passedBaller = shotSkillBallers[0];
			}
			else if (shotSkillBallers.Length == 0)
			{
				passedBaller = maxBallerShotSkill;
			}
			else
			{
				Baller maxBaller3 = null;
				for (int i = 0, length = shotSkillBallers.Length; i < length; i++)
				{
					if (maxBaller3 == null || shotSkillBallers[i].transform.position.z * f > maxBaller3.transform.position.z * f)
					{
						maxBaller3 = shotSkillBallers[i];
					}
				}
				passedBaller = maxBaller3;
			}
		}

		return passedBaller;
    }
}
