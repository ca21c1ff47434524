/*
 * Money display that shows the club's society count and uses tip data 8; its sync click does
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class SocietyMoneyController : MoneyController
{
	protected override void onStartReady()
	{
		base.onStartReady ();
		tipDataId = 8;
	}

	protected override int realValue()
	{
		return GM.current.playerClub.societyCount;
	}

	protected override IEnumerator onSyncClick()
	{
		yield break;
	}
}
