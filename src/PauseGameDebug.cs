/*
 * Debug toggle that pauses by setting the time scale to 0, and on the next click resumes at 0.1
 * slow motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseGameDebug : CCClickAndKeyshotBehaviour
{
	float originTimeScale_;
	protected override IEnumerator SyncClick() {
        if (Time.timeScale != 0) {
			// The prior scale is kept here, but the resume branch replaces it with 0.1.
			originTimeScale_ = Time.timeScale;
			CoreGameManager.current.setTimeScale (0);
		} else {
			originTimeScale_ = 0.1f;
			CoreGameManager.current.setTimeScale (originTimeScale_);
		}
		yield return new WaitForEndOfFrame ();
	}
}
