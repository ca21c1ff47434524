/*
 * Guide popup for guide 105. A click closes it, marks 105 closed, clears CoreGameManager's
 * guideLock and resets the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 关键人物住院
/// </summary>
public class GuideStep1_5 : GuideMatch
{
	// Use this for initialization
	void Start () 
	{
		this.changeDressing ();
		
		this.loadData (new int[] { 105});
	}

	protected override IEnumerator OnHandPosClick()
	{
		UIExtend.CCClose (this.transform,true);

		GM.current.playerClub.closeGuide (105);

		CoreGameManager.current.guideLock = false;

		CoreGameManager.current.resetTimeScale ();

		yield return new WaitForEndOfFrame ();
	}
}
