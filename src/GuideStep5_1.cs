/*
 * Lineup sync guide step 501. A click marks 501 closed, calls SyncClick by name on the parent's
 * BtnLineup, and closes the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 阵型同步按钮
/// </summary>
public class GuideStep5_1 : GuideStep
{
	protected override void Awake()
	{
		this.guideId = 501;
		base.Awake ();
	}

	protected override IEnumerator OnHandPosClick()
	{
		GM.current.playerClub.closeGuide (501);

		this.transform.parent.GetComponentInChildren<BtnLineup> ().SendMessage("SyncClick");

		UIExtend.CCClose (this.transform, true);

		yield return new WaitForEndOfFrame ();
	}
}
