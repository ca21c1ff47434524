/*
 * After the first frame ends, points the rect guidance highlight at the assigned target.
 */
using UnityEngine;
using System.Collections;

public class PRIVORAGuideCloseFunctionWeakGuidance : MonoBehaviour {

	public RectGuidanceController rect;
	public RectTransform target;
	private IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		rect.SetTarget (target);

	} 
}
