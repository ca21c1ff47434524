/*
 * Shows the player club's league count through the shared money display, using tip data 2 and
 * doing nothing on click.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeagueMoneyController : MoneyController
{
    protected override void onStartReady()
    {
        base.onStartReady();
        tipDataId = 2;
    }

    protected override int realValue()
    {
        return GM.current.playerClub.leagueNumbers;
    }

    protected override IEnumerator onSyncClick()
    {
        yield break;
    }
}
