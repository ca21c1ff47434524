/*
 * Keeps a goalkeeper who is not holding the ball moving along an arc in front of his goal while
 * the ball is in the half that think pairs with the attacking team, a pairing that flips once half
 * time has passed. execute turns the ball's pass position into a target on that arc, clamps it to
 * a box near the goal and steers the keeper toward it each frame. The loop runs until play is no
 * longer normal or the keeper's stopAI is set. stopThisAi clears the side-move flag that execute
 * sets at the start.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAKeeperSideMoveAI : PRIVORADefenseScopeAI
{
	WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame ();
	public PRIVORAKeeperSideMoveAI ()
	{  
		level = 100;
		ratio = 0.1221f;
		param = PRIVORAAnimatorParam.SaveBall;
	}
	
	override protected bool ready (PRIVORABaller currentBaller)
	{
		PRIVORAGoalKeeper keeper= currentBaller as PRIVORAGoalKeeper;
		if (keeper != null && base.ready (currentBaller) && !keeper.isHoldBallByHand) {
			return true;
		}
		return false;
	}
	
	override protected bool think (PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		if (ready (currentBaller)) {
			if ((!PRIVORACoreGameManager.current.hasEnterHalfTime && football.transform.position.z >= 0 && PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA) ||
				(!PRIVORACoreGameManager.current.hasEnterHalfTime && football.transform.position.z <= 0 && PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamB) ||
				(PRIVORACoreGameManager.current.hasEnterHalfTime && football.transform.position.z <= 0 && PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA) ||
				(PRIVORACoreGameManager.current.hasEnterHalfTime && football.transform.position.z >= 0 && PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamB)) {
				return true;
			}
		}
		
		return false;
	}
	protected override IEnumerator execute (PRIVORABaller currentBaller)
	{
		PRIVORAGoalKeeper keeper= currentBaller as PRIVORAGoalKeeper;
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		Vector3 newPosition = Vector3.zero;
		Vector3 newPositionForMove = Vector3.zero;

		newPosition = football.passPosition;
		newPosition.y=0;
		
		keeper.setKeeperSideMoveAmountBool (true);
		// temp2 is the square root of the ball's ground distance from the goal centre, halved,
		// minus 0.6; temp3 is that distance. The target lies GoalmouthLength/4 + temp2 from the
		// centre toward the ball. For example, at 16 units away with a length of 7.32, the radius
		// is 1.83 + 1.4 = 3.23.
		float temp2 = Mathf.Pow (Mathf.Pow(newPosition.x - currentBaller.team.goalmouthCenterPoint.x, 2) + Mathf.Pow(newPosition.z - currentBaller.team.goalmouthCenterPoint.z, 2), 0.25f) / 2.0f - 0.6f;
		float temp3 = Mathf.Sqrt (Mathf.Pow (newPosition.x - currentBaller.team.goalmouthCenterPoint.x, 2) + Mathf.Pow (newPosition.z - currentBaller.team.goalmouthCenterPoint.z, 2));
		newPositionForMove.x = currentBaller.team.goalmouthCenterPoint.x + (DFCGM.current.field.GoalmouthLength / 4.0f + temp2) * (newPosition.x - currentBaller.team.goalmouthCenterPoint.x) / temp3;
		newPositionForMove.z = currentBaller.team.goalmouthCenterPoint.z + (DFCGM.current.field.GoalmouthLength / 4.0f + temp2) * (newPosition.z - currentBaller.team.goalmouthCenterPoint.z) / temp3;
		newPositionForMove.y = 0.0f;
		this.onBeforeRealExecute (currentBaller);
		// A pass position beyond z = ±52.5 ends the AI at once, after onBeforeRealExecute has
		// already run.
		if (newPosition.z >= 52.5f || newPosition.z <= -52.5f) {
			stopThisAi (currentBaller);
			yield break;
		}
		keeper.RotateTo(football.transform.position);
		yield return waitForEndOfFrame;
		// The keeper follows the ball while play is normal and nothing asks him to stop (a save, a
		// goal kick), as the other defending AIs do.
		while (isMatchNormal() && !currentBaller.stopAI) {
			float mm=0.0f;
			// The distance is measured from this component's own transform; beyond 0.5 units the
			// keeper moves at 0.6 of max speed, and nearer at 0.15.
			if((Vector3.Distance(transform.position,newPositionForMove))>0.5f)
			{
				mm=keeper.getMaxVelocity()*0.6f;
			}
			else
			{
				mm=keeper.getMaxVelocity()*0.15f;
			}
			// The target's z is kept at least 38 from centre on the own goal's side, and x within
			// ±19, so the keeper stays in a box near his goal.
			if(Mathf.Abs(newPositionForMove.z)<38)
			{
				int temp=(int)(keeper.team.goalmouthCenterPoint.z/Mathf.Abs(keeper.team.goalmouthCenterPoint.z));
				newPositionForMove.z = 38 *temp;
			}
			if(Mathf.Abs(newPositionForMove.x)>19)
			{
				int temp=(int)(newPositionForMove.x/Mathf.Abs(newPositionForMove.x));
				newPositionForMove.x = 19 *temp;
			}
			// Any sinking below ground level is reset to y = 0 every frame.
			if(keeper.transform.position.y < 0){
				keeper.transform.position = new Vector3(keeper.transform.position.x, 0.0f, keeper.transform.position.z);
			}
			keeper.lookTarget = football.transform;
			keeper.ForwardToWithVelocity (newPositionForMove, mm, football.transform.position);//执行移动
			Vector3 ballposition=football.tickPosition;
			// When the ball is beyond |z| 51 and |x| 32, the keeper is retargeted to the clamped
			// pass position at 0.2 of max speed.
			if(Mathf.Abs(ballposition.z)>51&&Mathf.Abs(ballposition.x)>32)
			{
				newPositionForMove= football.passPosition;
				if(Mathf.Abs(newPositionForMove.z)<38)
				{
					int temp=(int)(keeper.team.goalmouthCenterPoint.z/Mathf.Abs(keeper.team.goalmouthCenterPoint.z));
					newPositionForMove.z = 38 *temp;
				}
				if(Mathf.Abs(newPositionForMove.x)>19)
				{
					int temp=(int)(newPositionForMove.x/Mathf.Abs(newPositionForMove.x));
					newPositionForMove.x = 19 *temp;
				}
				keeper.ForwardToWithVelocity (newPositionForMove, keeper.getMaxVelocity()*0.2f, football.transform.position);
			}
			yield return waitForEndOfFrame;
		}
	}

	protected override void stopThisAi (PRIVORABaller currentBaller)
	{
		PRIVORAGoalKeeper keeper= currentBaller as PRIVORAGoalKeeper;
		keeper.setKeeperSideMoveAmountBool (false);
	}
}
