/*
 * A click or key trigger that adds one goal to team B's score, then waits for the end of the
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 增加对方比分
/// </summary>
public class PRIVORAAddOtherScore : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current.teamB.score++;
        yield return new WaitForEndOfFrame();
    }
}
