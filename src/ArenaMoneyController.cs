/*
 * Money display whose value is the club's popularity count. Tip data id 2 is set after base
 * startup, and the sync click does nothing.
 */
using UnityEngine;
using System.Collections;

public class ArenaMoneyController : MoneyController
{
    protected override void onStartReady()
    {
        base.onStartReady();
        tipDataId = 2;
    }

    protected override int realValue()
    {
        return GM.current.playerClub.popularityNumbers;
    }

    protected override IEnumerator onSyncClick()
    {
        yield break;
    }
}
