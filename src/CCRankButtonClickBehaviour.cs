/*
 * A rank button whose click coroutine only waits for the end of one frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CCRankButtonClickBehaviour : CCButtonClickBehaviour
{
	[SerializeField]protected Sprite selectedImg_;
	[SerializeField]protected Sprite unSelectedImg_;

	protected override IEnumerator SyncClick() {
		yield return new WaitForEndOfFrame();
	}
}
