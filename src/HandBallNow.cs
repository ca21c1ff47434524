/*
 * Debug button whose whole action is a call to the manager's outSide handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandBallNow : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.outSide ();
		yield return new WaitForEndOfFrame ();
	}
}
