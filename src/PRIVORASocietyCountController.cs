/*
 * Shows the player club's society count through the money controller base. Clicking does nothing,
 * because onSyncClick ends at once.
 */
using IFix.Core;
using System.Collections;
using UnityEngine;

/// <summary>
/// 战队人数控制器
/// </summary>

public class PRIVORASocietyCountController : PRIVORAMoneyController {

    protected override void onStartReady()
    {
        base.onStartReady();
        tipDataId = 8;
    }

    protected override int realValue()
    {
        return DFCGM.current.PRIVORAPlayerClub.societyCount;
    }

    protected override IEnumerator onSyncClick()
    {
        yield break;
    }
}
