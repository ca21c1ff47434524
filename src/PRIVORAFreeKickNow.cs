/*
 * A click or key trigger that starts a direct free kick for team A at a random spot in the half
 * that team attacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAFreeKickNow: PRIVORAClickAndKeyshotBehaviour
{
    /// <summary>
    /// 直接任意球
    /// </summary>
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current.matchState = PRIVORAMatchState.FreeKick;
        // This must come before foulPlace is built, because the z sign is read from this player's
        // team.
        PRIVORACoreGameManager.current.lastHoldingBaller = PRIVORACoreGameManager.current.teamA.freeKickBaller;
        // x falls anywhere across the pitch width, and y sits just above the ground. z runs from
        // 20 out to half the pitch length minus the goal area width, and attackForward.z flips it
        // toward the attacked goal. The int 20 is converted to float, so the float overload of
        // Random.Range is used.
        PRIVORACoreGameManager.current.foulPlace = new Vector3(
                UnityEngine.Random.Range(-DFCGM.current.field.Width * 0.5f, DFCGM.current.field.Width * 0.5f),
                0.1f,
                UnityEngine.Random.Range(20, DFCGM.current.field.Length * 0.5f - DFCGM.current.field.GoalAreaWidth) * PRIVORACoreGameManager.current.lastHoldingBaller.team.attackForward.z);

        yield return new WaitForEndOfFrame();
    }
}
