/*
 * Debug button that switches the match to a free kick for team A's free-kick taker, at a random
 * spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreeKickNow : CCClickAndKeyshotBehaviour
{
	protected override IEnumerator SyncClick() {
        CoreGameManager.current.matchState = MatchState.FreeKick;
        CoreGameManager.current.lastHoldingBaller = CoreGameManager.current.teamA.freeKickBaller;
        // x spans the full field width; z is drawn from 20 up to half the length minus the goal
        // area width (length 100 and goal area width 5 give 20 to 45), then multiplied by the
        // attack direction's z.
        CoreGameManager.current.foulPlace = new Vector3 (
            Random.Range (-GM.current.field.Width * 0.5f, GM.current.field.Width * 0.5f),
            0.1f,
            Random.Range (20f, GM.current.field.Length * 0.5f - GM.current.field.GoalAreaWidth)
            * CoreGameManager.current.lastHoldingBaller.team.attackForward.z);
		yield return new WaitForEndOfFrame ();
	}
}
