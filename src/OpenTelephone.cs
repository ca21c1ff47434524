/*
 * On click, hands the serialized tel URL to the OS, then waits one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenTelephone : CCButtonClickBehaviour {
    [SerializeField]
    private string telUrl_ = "tel://00000000000";
    protected override IEnumerator SyncClick() {
		Application.OpenURL (telUrl_);
        yield return new WaitForEndOfFrame();
	}
}
