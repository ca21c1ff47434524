/*
 * Destroys its game object once the elapsed game time passes exeTime, or earlier when the match
 * manager is gone or the match enters Celebrate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DFCFXAutoDestroy : DFCFXAutoTime
{
    protected override IEnumerator closeEffect()
    {
        while (currentElapsedTime <= exeTime
                && PRIVORACoreGameManager.current != null
                && PRIVORACoreGameManager.current.matchState != PRIVORAMatchState.Celebrate)
        {
            yield return new WaitForEndOfFrame();
            currentElapsedTime += CMM.current.deltaTime;
        }

        // Reset before destroying so the value is zero if the component is inspected or reused.
        currentElapsedTime = 0;
        DestroyImmediate(gameObject);
    }
}
