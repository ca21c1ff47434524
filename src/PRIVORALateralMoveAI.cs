/*
 * Makes a defender shuffle sideways near the ball. It acts only when the base chase checks pass,
 * the last ball holder is in front and the baller faces the attack direction. A baller more than 4
 * units from the football just runs toward the ball's target position. A closer one sidesteps,
 * re-aiming an animator float at the holder's side every half second until a stop condition ends
 * the loop and resets the animation.
 */
using UnityEngine;
using System.Collections;

public class PRIVORALateralMoveAI : PRIVORADefenseChaseBallAI
{
	/// <summary>
	/// This is a squared distance, so 16 means a 4-unit radius that can be compared with
	/// sqrMagnitude without a square root.
	/// </summary>
	private const float sqr_stop_distance = 16f;
	public PRIVORALateralMoveAI () : base()
	{
		this.level ++;
		this.ratio = 0.11f;
		this.param = PRIVORAAnimatorParam.LateralMove;
	}

	protected override bool think(PRIVORABaller currentBaller)
	{
		PRIVORABaller backball = PRIVORACoreGameManager.current.lastHoldingBaller;
		if(base.think(currentBaller) && currentBaller.isFrontOfMe(backball.transform.position) && 
		   currentBaller.isFaceAttackDirect())
		{
			return true;
		}
		return false;
	}
		
	protected override IEnumerator execute(PRIVORABaller currentBaller)
	{
		var football = PRIVORACoreGameManager.current.football;
		var toFootballSqrMagnitude = (football.transform.position - currentBaller.transform.position).sqrMagnitude;
		if(toFootballSqrMagnitude > sqr_stop_distance)
		{
			// The speed argument is the squared distance divided by 24, passed through ClampRang
			// with bounds 0.5 and 1. For example, 20 gives about 0.83.
			currentBaller.ForwardTo(football.targetPosition, PRIVORAMath.ClampRang(toFootballSqrMagnitude / 24f, 0.5f, 1f));
			yield break;
		}
		
		var time = 0f;
		var param = 1f;

		var backball = PRIVORACoreGameManager.current.lastHoldingBaller;

		
		// The loop ends when think fails, possession changes hands, the AI is stopped or the ball
		// leaves the 4-unit radius.
		while(think(currentBaller) && 
		      backball == PRIVORACoreGameManager.current.lastHoldingBaller &&
		      !currentBaller.stopAI && toFootballSqrMagnitude < sqr_stop_distance)
		{
			toFootballSqrMagnitude = (football.transform.position - currentBaller.transform.position).sqrMagnitude;
			time += Time.fixedDeltaTime;
			if (time > 0.5f)
			{
				time = 0f;
				// The float is set to -1 when the holder is to the left and 1 otherwise, and it is
				// only re-chosen after more than 0.5 s of fixed steps.
				if(currentBaller.isLeftOfMe(backball.transform.position))
				{
					param = -1f;
				}
				else
				{
					param = 1f;
				}
				currentBaller.animator.SetFloat(this.param.paramName, param);
			}		
			yield return new WaitForFixedUpdate();
		}
		currentBaller.animator.SetFloat(this.param.paramName, this.param.endParamValue);
		this.onBeforeRealExecute(currentBaller, null);
	}
}
