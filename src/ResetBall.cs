/*
 * Debug button that resets the ball after play stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetBall : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        // A registered DEBUG_OUTSIDE_OR_GOAL callback takes priority; otherwise the ball is
        // stopped and dropped from 4 units above the origin.
        if (CoreGameManager.current.DEBUG_OUTSIDE_OR_GOAL != null) {
			CoreGameManager.current.DEBUG_OUTSIDE_OR_GOAL ();
		} else {
			CoreGameManager.current.football.GetComponent<Rigidbody> ().velocity = Vector3.zero;
			CoreGameManager.current.football.GetComponent<Rigidbody> ().position = Vector3.up * 4;
		}
		yield return new WaitForEndOfFrame ();
	}
}
