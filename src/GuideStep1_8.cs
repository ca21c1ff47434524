/*
 * Guide popup for guide 108. Its click marks both 108 and 109 closed, the same pair GuideStep1_9
 * closes, so either popup finishes both steps. It then clears guideLock and resets the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第四次新手引导射门
/// </summary>
public class GuideStep1_8 : GuideMatch
{
	// Use this for initialization
	void Start () 
	{
		this.changeDressing ();
		
		this.loadData (new int[] { 108});
	}

	protected override IEnumerator OnHandPosClick()
	{
		UIExtend.CCClose (this.transform,true);

		GM.current.playerClub.closeGuide (108);
		GM.current.playerClub.closeGuide (109);

		CoreGameManager.current.guideLock = false;

		CoreGameManager.current.resetTimeScale ();

		yield return new WaitForEndOfFrame ();
	}
}
