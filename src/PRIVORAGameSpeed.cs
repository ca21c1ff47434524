/*
 * Successive clicks cycle the speed factor through 1, 2, 4 and back to 1. Each new value is passed
 * to the core game manager's time-scale setter.
 */
using System.Collections;
using UnityEngine;
public class PRIVORAGameSpeed : PRIVORAClickAndKeyshotBehaviour
{
    private float currentSpeedFactor_ = 1f;
    protected override IEnumerator SyncClick()
    {
        // Once the factor reaches 4, the next click wraps it to 1 instead of doubling it to 8.
        if (currentSpeedFactor_ >= (float)4){
            currentSpeedFactor_ = 1f;
        }
        else {
            currentSpeedFactor_ = currentSpeedFactor_ * (float)2;
        }

        PRIVORACoreGameManager.current
            .setTimeScale(currentSpeedFactor_);

        yield return new WaitForEndOfFrame();
    }
}
