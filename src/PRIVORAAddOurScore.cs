/*
 * A click or key trigger that adds one goal to team A's score, then waits for the end of the
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 增加我方比分
/// </summary>
public class PRIVORAAddOurScore : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current.teamA.score++;
        yield return new WaitForEndOfFrame();
    }
}
