/*
 * Button whose click does nothing beyond waiting until the end of the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class BtnTraining : CCButtonClickBehaviour
{
	protected override IEnumerator SyncClick ()
	{
		yield return new WaitForEndOfFrame ();
	}
}
