/*
 * Shows the club's golden awards count under tip entry 9, and clicking it does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoldenAwardsNumberController : MoneyController {

    protected override void onStartReady() {
		
        base.onStartReady();

        tipDataId = 9;
    }

    protected override int realValue() {

        return GM.current.playerClub.goldenAwardsNumber;
    }

    protected override IEnumerator onSyncClick() {

        yield break;
    }
}
