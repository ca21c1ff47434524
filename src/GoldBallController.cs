/*
 * Shows the club's diamond count under tip entry 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldBallController : MoneyController {

    protected override void onStartReady() {

        base.onStartReady();

        tipDataId = 4;
    }

    protected override int realValue() {

        return GM.current.playerClub.diamond;
    }
}
