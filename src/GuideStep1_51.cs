/*
 * Guide screen registered under guide id 1. It has no timer and makes no server call: a click only
 * deactivates its GameObject, and Update is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 恭喜获得出战资格
/// </summary>
public class GuideStep1_51 : GuideStep
{
	public GameObject rightBoard;

	protected override void Awake()
	{
		this.guideId = 1;
		base.Awake ();
	}

	protected override IEnumerator OnHandPosClick()
	{
		this.transform.gameObject.SetActive (false);
		yield return new WaitForEndOfFrame ();
	}

	void Update()
	{
	}
}
