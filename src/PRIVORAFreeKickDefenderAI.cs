/*
 * Waits frame by frame until the ball is within 1.5 units of the baller. It then makes the baller
 * the last holder, enables the ball collider and grabs the ball toward a point ahead, finishing
 * one frame later.
 */
using UnityEngine;

public class PRIVORAFreeKickDefenderAI:PRIVORAUnionReceiveAI
{
	WaitForEndOfFrame waitForEndOfFrame=new WaitForEndOfFrame ();
	public PRIVORAFreeKickDefenderAI ()
	{
		level = 15;
		ratio=0.1f;
	}
	protected override System.Collections.IEnumerator execute (PRIVORABaller currentBaller)
	{
		PRIVORAFootball football = PRIVORACoreGameManager.current.football;
		while (true)
		{
			if ((Vector3.Distance (football.transform.position, currentBaller.transform.position) > 1.5f)) {
				yield return waitForEndOfFrame;
				continue;
			}
			float followDistance = 2;
			// The point 2 units in front of the baller in its own facing direction.
			Vector3 getPos = currentBaller.transform.TransformPoint (Vector3.forward * followDistance);
			PRIVORACoreGameManager.current.lastHoldingBaller = currentBaller;
			football.setColliderEnabled (true);
			currentBaller.grabKickBall (getPos);
			yield return new WaitForEndOfFrame ();
			break;
		}
	}
}
