/*
 * Debug button that gives the ball to team A's second player, parks it at (0, 0.2, 60) and
 * triggers the manager's outBottom handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GangSytleNow : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.teamA.ballers[1];
		// The collider is enabled and motion stopped before moving the ball, so it rests at the
		// new spot.
		CoreGameManager.current.football.setColliderEnabled (true);
		CoreGameManager.current.football.StopRigibodyMove ();
		CoreGameManager.current.football.transform.position = 
			new Vector3 (0, 0.2f, 60);
		CoreGameManager.current.outBottom ();
		yield return new WaitForEndOfFrame ();
	}
}
