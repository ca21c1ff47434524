/*
 * Toggles slow motion through the core game manager. Any time scale other than 1, including 0, is
 * reset to 1, and a scale of exactly 1 drops to 0.25.
 */
using System.Collections;
using UnityEngine;
public class PRIVORAToggleSlowMotion : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        changeRealSpeed();

        yield return new WaitForEndOfFrame();
    }
    void changeRealSpeed()
    {
        if (Time.timeScale != 1f){
            PRIVORACoreGameManager
                .current
                .setTimeScale(1f);
        }
        else {
            PRIVORACoreGameManager
                .current
                .setTimeScale(0.25f);
        }
    }
}
