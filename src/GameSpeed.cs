/*
 * Debug button that doubles the game's time scale on each click and wraps back to normal speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSpeed : CCClickAndKeyshotBehaviour
{
	float currentSpeedFactor_ = 1;
	protected override IEnumerator SyncClick() {
        // Cycles 1, 2, 4, then back to 1 on the next click.
        if (currentSpeedFactor_ >= 4) {
			currentSpeedFactor_ = 1;
		} else {
			currentSpeedFactor_ = currentSpeedFactor_ * 2;
		}
		CoreGameManager.current.setTimeScale (currentSpeedFactor_);
		yield return new WaitForEndOfFrame ();
	}
}
