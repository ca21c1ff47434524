/*
 * Sends skipTimeOut to the core game manager by name, exactly as GameOverDebug does, without
 * touching the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseGame : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.SendMessage ("skipTimeOut");
		yield return new WaitForEndOfFrame ();
	}
}
