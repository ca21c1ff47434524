/*
 * Guide popup for guide 21. Start dresses the scene, loads the guide entry for id 21 and sets
 * openCloseEyes. A click closes the popup, marks guide 21 closed and opens SelectTeamBoard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 定义球员和队友
/// </summary>
public class GuideStep1_21 : GuideMatch
{
	// Use this for initialization
	void Start () 
	{
		this.changeDressing ();
		
		this.loadData (new int[] { 21});
		this.openCloseEyes = true;
	}

	protected override IEnumerator OnHandPosClick()
	{
		UIExtend.CCClose (this.transform,true);

		GM.current.playerClub.closeGuide (21);

		CMM.current.ui.show<SelectTeamBoard>();

		yield return new WaitForEndOfFrame ();
	}
}
