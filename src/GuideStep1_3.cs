/*
 * Guide popup for guide 103. A click closes it and marks 103 closed. GuideStep1_4 is then opened
 * only while needGuide(104) is false, because that overlay closes itself as soon as the check
 * turns true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 定义球员移动距离
/// </summary>
public class GuideStep1_3 : GuideMatch
{
	// Use this for initialization
	void Start () 
	{
		this.changeDressing ();
		
		this.loadData (new int[] { 103});
	}

	protected override IEnumerator OnHandPosClick()
	{
		UIExtend.CCClose (this.transform,true);

		GM.current.playerClub.closeGuide (103);

		if (!GM.current.playerClub.needGuide (104)) 
		{
			CMM.current.ui.show<GuideStep1_4> ();
		}

		yield return new WaitForEndOfFrame ();
	}
}
