/*
 * Button that closes guide 531 and then opens the scaled YoungCupMatchBoard on click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class BtnYoungCup : CCButtonClickBehaviour
{
	protected override IEnumerator SyncClick ()
	{
        GM.current.playerClub.closeGuide(531);
        CMM.current.ui.showScale<YoungCupMatchBoard>();
		yield return new WaitForEndOfFrame ();
	}
}
