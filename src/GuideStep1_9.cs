/*
 * Guide popup for guide 109. Like GuideStep1_8, its click marks both 108 and 109 closed, so the
 * pair is finished whichever popup was shown. It then clears guideLock and resets the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 第五次新手引导射门
/// </summary>
public class GuideStep1_9 : GuideMatch
{
	// Use this for initialization
	void Start () 
	{
		this.changeDressing ();
		
		this.loadData (new int[] { 109});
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
