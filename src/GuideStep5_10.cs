/*
 * Coach skill guide step 510. Its click only calls backTapped by name on the parent's LineupBoard
 * and does not close the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 教练技巧
/// </summary>
public class GuideStep5_10 : GuideStep
{
	protected override void Awake()
	{
		this.guideId = 510;
		base.Awake ();
	}

	// Update is called once per frame
	void Update () 
	{
		// Closing is left to this check, once needGuide(510) reports true.
		if (GM.current.playerClub.needGuide (510)) {
			UIExtend.CCClose (this.transform, true);
		}
	}

	protected override IEnumerator OnHandPosClick()
	{
		this.transform.parent.GetComponentInChildren<LineupBoard> ().SendMessage("backTapped");

		yield return new WaitForEndOfFrame ();
	}
}
