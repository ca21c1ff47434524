/*
 * Debug button that scores a goal at once, credited as a shot by the last ball holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoalNow : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        // The celebration index is set to -1 before goal runs; GoalkeeperKickNow sets 38 instead.
        CoreGameManager.current.celbrateIndex = -1;
		CoreGameManager.current.lastShootBaller = 
            CoreGameManager.current.lastHoldingBaller;
		CoreGameManager.current.goal (CoreGameManager.current.defaultVec3);
		yield return new WaitForEndOfFrame ();
	}
}
