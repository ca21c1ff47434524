/*
 * Clicking the mask destroys its own game object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CCUIMask : CCButtonClickBehaviour {

	protected override IEnumerator SyncClick ()
	{
				Destroy (gameObject);
				yield return new WaitForEndOfFrame ();
	}
}
