/*
 * Guide overlay with no guide id set here. A click calls OnEnterClickClick by name on the
 * YoungCupMatchBoard found under the parent, then closes the overlay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 青训杯通关按钮
/// </summary>
public class GuideStep2_602 : GuideStep
{
	// Use this for initialization
	void Start () 
	{
	}

	protected override IEnumerator OnHandPosClick()
	{
		this.transform.parent.GetComponentInChildren<YoungCupMatchBoard> ().SendMessage("OnEnterClickClick");

		UIExtend.CCClose (this.transform, true);

		yield return new WaitForEndOfFrame ();
	}
}
