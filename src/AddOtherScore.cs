/*
 * Each synced click or keyshot adds one point to teamB's score, then waits for frame end.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class AddOtherScore : CCClickAndKeyshotBehaviour
{

    protected override IEnumerator SyncClick()
    {
        CoreGameManager.current.teamB.score += 1;
        yield return new WaitForEndOfFrame();
    }
}
