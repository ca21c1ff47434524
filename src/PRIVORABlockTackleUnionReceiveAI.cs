/*
 * Plays a block-tackle reaction toward the ball and holds it for hitTime seconds. Subclass
 * constructors swap in their own stateName, hitTime and ratio. execute stops the player, picks the
 * left or right clip from the ball's side, and turns the player to face the ball. It then plays
 * the clip under root motion and waits, ending early on stopAI or an abnormal game state.
 * stopThisAi hands control back and plays the waiting run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class PRIVORABlockTackleUnionReceiveAI : PRIVORAUnionReceiveAI
{

    protected string stateName;
	protected float hitTime;

	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();

	public PRIVORABlockTackleUnionReceiveAI()
	{
		level++;
		ratio = 0.6791f;
		stateName = "Obstruct4ForBlockTackle";
		hitTime = 0.9f;
	}

	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		// Velocity is zeroed before root motion takes over, so the clip alone moves the player.
		currentBaller.setTempVelocity(Vector3.zero, 0, 0);
        // The side is taken before the turn, which puts the ball straight ahead; a negative
        // local x means the ball is on the left.
        bool isLeft = currentBaller.transform.InverseTransformPoint(football.transform.position).x < 0;
		currentBaller.TurnToAtOnce(football.transform.position);

        currentBaller.useRootMotionBySkill = true;
        // For example, "Obstruct4ForBlockTackle" becomes "Obstruct4ForBlockTackleL" when the ball
        // is on the left.
        string stateFullName = isLeft ? stateName + "L" : stateName + "R";
        currentBaller.animator.Play(stateFullName,0,0);
        currentBaller.animator.Update(0);
        float t = 0;
        float et = hitTime;
        // Time accumulates per frame; with hitTime 0.9 the loop runs until t passes 0.9.
        while (t <= et)
		{
			t += CMM.current.deltaTime;
			if (currentBaller.stopAI || PRIVORACoreGameManager.current.notNormalGame())
			{
				stopThisAi(currentBaller);
				yield break;
			}
			yield return waitForEndOfFrame;
		}
		stopThisAi(currentBaller);
	}

	protected override void stopThisAi(PRIVORABaller currentBaller)
	{
		currentBaller.useRootMotionBySkill = false;
		currentBaller.resetTempVelocity(0, 0);
		currentBaller.animator.Play("Run6ForWaiting");
		currentBaller.animator.Update(0);
	}
}
