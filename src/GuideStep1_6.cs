/*
 * Guide popup for guide 106. A click closes it and marks 106 closed. GuideStep1_7 is then opened
 * only while needGuide(107) is false, because that overlay closes itself once the check turns
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第一次新手引导射门
/// </summary>
public class GuideStep1_6 : GuideMatch
{
	// Use this for initialization
	void Start () 
	{
		this.changeDressing ();
		
		this.loadData (new int[] { 106});
	}

	protected override IEnumerator OnHandPosClick()
	{
		UIExtend.CCClose (this.transform,true);

		GM.current.playerClub.closeGuide (106);

		if (!GM.current.playerClub.needGuide (107)) 
		{
			CMM.current.ui.show<GuideStep1_7> ();
		}

		yield return new WaitForEndOfFrame ();
	}
}
