/*
 * Each synced click or keyshot adds one point to teamA's score, then waits for frame end.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class AddOurScore : CCClickAndKeyshotBehaviour
{

    protected override IEnumerator SyncClick()
    {
        CoreGameManager.current.teamA.score += 1;
        yield return new WaitForEndOfFrame();
    }
}
