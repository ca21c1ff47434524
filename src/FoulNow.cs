/*
 * Debug button that calls a foul at once: the other team's last defender fouls the player who last
 * held the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoulNow : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.foul (CoreGameManager.current.lastHoldingBaller.theOtherTeam.lastDefinder, 
			CoreGameManager.current.lastHoldingBaller,
			true, false);
		yield return new WaitForEndOfFrame ();
	}
}
