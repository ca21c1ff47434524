/*
 * Guide step 2603. A click resets guides 2601, 2602 and 2603, calls startGame by name on the
 * parent's YoungCupSmallMatchBoard, and closes the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 青训杯准备比赛
/// </summary>
public class GuideStep2_603 : GuideStep
{
	protected override void Awake()
	{
		this.guideId = 2603;
		base.Awake();
	}

	protected override IEnumerator OnHandPosClick()
	{
		GM.current.playerClub.resetGuides (new int[]{2601,2602,2603});

		this.transform.parent.GetComponentInChildren<YoungCupSmallMatchBoard> ().SendMessage("startGame");

		UIExtend.CCClose (this.transform, true);

		yield return new WaitForEndOfFrame ();
	}
}
