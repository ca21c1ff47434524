/*
 * Debug button that toggles between normal speed and quarter-speed slow motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToggleSlowMotion : CCClickAndKeyshotBehaviour
{

	protected override IEnumerator SyncClick () {
        changeRealSpeed ();
		yield return new WaitForEndOfFrame ();
	}
	void changeRealSpeed(){
        // Any scale other than exactly 1, such as 0 from a pause or 2 from GameSpeed, returns to
        // normal speed.
        if (Time.timeScale != 1) {
			CoreGameManager.current.setTimeScale (1);
		} else {
			CoreGameManager.current.setTimeScale (0.25f);
		}
	}
}
