/*
 * Goal celebration for the player who took the last shot. It runs when the base readiness holds
 * and the match state equals MoodAI's state_. It turns the shooter toward a point on its own side
 * and plays one of seven celebration clips. It holds while the match stays in Goal, then plays
 * Waiting.
 */
using System.Collections;
using UnityEngine;

///进球后AI
public class AfterGoalAI : MoodAI
{
	/// <summary>
	/// Raises level and ratio above MoodAI's values, which puts this AI ahead when the priorities
	/// are equal.
	/// </summary>
	public AfterGoalAI()
	{
		level++;
		ratio += .111f;
		priority = AIPriority.High;
	}

	protected override bool ready(Baller currentBaller)
	{
		return baseReady(currentBaller) && CoreGameManager.current.matchState == state_;
	}

	protected override bool think(Baller currentBaller)
	{
		return currentBaller == CoreGameManager.current.lastShootBaller;
	}

	protected override IEnumerator execute(Baller currentBaller)
	{
		// Only the signs matter here, so the target is one of four points (±34, 0, ±50).
		var directionInGoalX = currentBaller.theOtherTeam.goalmouthCenterPoint.z /
		                       Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);
		var selfPositionX = currentBaller.transform.position.x / Mathf.Abs(currentBaller.transform.position.x);
		Vector3 target = new Vector3(34 * selfPositionX, 0, 50 * directionInGoalX);
		currentBaller.RotateToAtOnce(target);
		currentBaller.useRootMotionBySkill = true;	//root motion 要打开

		// Int Random.Range excludes 8, giving 1–7. If the pick repeats the team's last one, it
		// moves up one, so a repeated 7 wraps to 1.
		int randomNumber = Random.Range(1, 8);
		if (currentBaller.team.lastAfterGoalIndex == randomNumber)
		{
			randomNumber++;
			if (randomNumber >= 8)
			{
				randomNumber = 1;
			}
		}
		currentBaller.team.lastAfterGoalIndex = randomNumber;

		var stateName = "CelebrateAIRun" + randomNumber;
		currentBaller.animator.Play(stateName, 0, 0f);
		currentBaller.animator.Update(0.0f);
		while (!currentBaller.stopAI && CoreGameManager.current.matchState == MatchState.Goal)
		{
			yield return new WaitForEndOfFrame();
		}

		currentBaller.animator.Play("Waiting");
		currentBaller.animator.Update(0.0f);
	}
}
