/*
 * A rule popup that waits for the player club, then shows rule memo 2, the same text SignBoard
 * shows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignRule : CCMaskBehaviour {

	[SerializeField]
	protected Text contentText_;
	IEnumerator Start() {
		while (GM.current.playerClub == null) {
			yield return new WaitForEndOfFrame ();
		}
		RuleMemo rule = CCEntityFactory.create<RuleMemo>(2);
		contentText_.text = rule.memo;
	}
}
