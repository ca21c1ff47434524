/*
 * Debug button that makes the core game manager run its skipTimeOut method, called by name through
 * SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverDebug : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.SendMessage ("skipTimeOut");
		yield return new WaitForEndOfFrame ();
	}
}
