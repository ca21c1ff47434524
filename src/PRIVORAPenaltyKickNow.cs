/*
 * Switches the match to the penalty-kick state and makes the penalty baller of the last holder's
 * team the new holder.
 */
using System.Collections;
using UnityEngine;
public class PRIVORAPenaltyKickNow : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.PenaltyKick;

        // The team is read from the current holder before that holder is overwritten.
        PRIVORACoreGameManager.current.lastHoldingBaller = PRIVORACoreGameManager
                                                               .current
                                                               .lastHoldingBaller
                                                               .team
                                                               .penaltyBaller;

        yield return new WaitForEndOfFrame();
    }
}
