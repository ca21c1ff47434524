/*
 * Button with no effect: its click coroutine only waits for the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResetConsole : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        yield return new WaitForEndOfFrame ();
	}
}
