/*
 * Same steps as GoalNow but with celebration index 38; it still calls goal rather than any kick
 * routine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalkeeperKickNow : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.celbrateIndex = 38;
		CoreGameManager.current.lastShootBaller = 
			CoreGameManager.current.lastHoldingBaller;
		CoreGameManager.current.goal (CoreGameManager.current.defaultVec3);
		yield return new WaitForEndOfFrame ();
	}
}
