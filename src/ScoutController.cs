/*
 * Shows the scout ticket count through the shared money display and opens the scout exchange board
 * on every click, with no level check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoutController : MoneyController
{
    protected override void onStartReady()
    {
        base.onStartReady();
        tipDataId = 28;
    }

    protected override int realValue()
    {
        // Each time the base class polls this value, it also writes the clamped count back to
        // scoutTicket.
        GM.current.playerClub.scoutTicket = GM.current.playerClub.getScoutTicketItem().number > 0 ? GM.current.playerClub.getScoutTicketItem().number : 0;

        if (GM.current.playerClub.scoutTicket<=0)
        {
            return 0;
        }

        return GM.current.playerClub.scoutTicket;
    }

    protected override IEnumerator onSyncClick()
    {
        CMM.current.ui.showScale<ScoutExchangeBoard>();
        yield return new WaitForEndOfFrame();
    }

}
