/*
 * A click or key trigger that calls a foul at once. The last defender of the team opposing the
 * current ball holder is charged against that holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 犯规
/// </summary>
public class PRIVORAFoulNow : PRIVORAClickAndKeyshotBehaviour
{
    /// <summary>
    /// 犯规
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current.foul(PRIVORACoreGameManager.current.lastHoldingBaller.theOtherTeam.lastDefinder, PRIVORACoreGameManager.current.lastHoldingBaller, true, false);
        yield return new WaitForEndOfFrame();
    }
}
