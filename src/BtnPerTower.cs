/*
 * Clicking only waits for the end of a frame; no action follows.
 */
using System.Collections;
using UnityEngine;

public class BtnPerTower : CCButtonClickBehaviour
{
    protected override IEnumerator SyncClick()
    {
        yield return new WaitForEndOfFrame();
    }
}
