/*
 * Debug button that switches the match to a penalty kick, taken by the penalty taker of the last
 * holder's team.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PenaltyKickNow : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.matchState = MatchState.PenaltyKick;
        // Needs lastHoldingBaller already set, since the taker is found through that player's
        // team.
        CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.lastHoldingBaller.team.penaltyBaller;
		yield return new WaitForEndOfFrame ();
	}
}
