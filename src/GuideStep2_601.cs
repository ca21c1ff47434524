/*
 * Arena guide step 2601. Its hand button is hidden in Awake and shown 0.583 seconds after Start. A
 * click marks 2601 closed, triggers startClick on the LeagueMatchPage among the parent's children,
 * and closes the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 青训杯竞技场
/// </summary>
public class GuideStep2_601 : GuideStep
{
	protected override void Awake()
	{
		this.guideId = 2601;
		base.Awake();
		this.handPosButton_.gameObject.SetActive (false);
	}

	// Use this for initialization
	IEnumerator Start () 
	{
		yield return new WaitForSeconds (0.583f);
		this.handPosButton_.gameObject.SetActive (true);
	}

	protected override IEnumerator OnHandPosClick()
	{
		GM.current.playerClub.closeGuide (2601);

		// The parent must contain a LeagueMatchPage. SendMessage finds the method by name, so
		// renaming startClick breaks this without a compile error.
		this.transform.parent.GetComponentInChildren<LeagueMatchPage> ().SendMessage("startClick");

		UIExtend.CCClose (this.transform, true);

		yield return new WaitForEndOfFrame ();
	}
}
