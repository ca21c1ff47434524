/*
 * Debug button that hides or shows the first hideCount_ children of the UI root together, flipping
 * on each click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FullScreenDebug : CCClickAndKeyshotBehaviour
{
	bool isDisplayButtons_ = true;
	/// <summary>
	/// Number of leading root children affected; the root needs at least this many or GetChild
	/// fails.
	/// </summary>
	int hideCount_ = 8;

	protected override IEnumerator SyncClick() {
        if (isDisplayButtons_) {
			isDisplayButtons_ = false;
			for (int i = 0; i < hideCount_; i++) {
				CMM.current.ui.rootRectTrans.GetChild (i).gameObject.SetActive (false);
			}
		} else {
			isDisplayButtons_ = true;
			for (int i = 0; i < hideCount_; i++) {
				CMM.current.ui.rootRectTrans.GetChild (i).gameObject.SetActive (true);
			}
		}
		yield return new WaitForEndOfFrame ();
	}
}
