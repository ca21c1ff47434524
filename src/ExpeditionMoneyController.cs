/*
 * Shows the club's expedition count; clicking it does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExpeditionMoneyController : MoneyController {

    protected override void onStartReady() {

        base.onStartReady();

        tipDataId = 10;
    }

    protected override int realValue() {

        return GM.current.playerClub.expedition;
    }

    protected override IEnumerator onSyncClick() {

        yield break;
    }
}
