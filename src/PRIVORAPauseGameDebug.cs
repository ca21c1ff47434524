/*
 * Toggles between paused and a slow speed. A nonzero time scale is saved and replaced by 0; a time
 * scale of 0 is replaced by 0.1.
 */
using System.Collections;

using UnityEngine;

public class PRIVORAPauseGameDebug : PRIVORAClickAndKeyshotBehaviour
{
    private float originTimeScale_;

    protected override IEnumerator SyncClick()
    {
        if (Time.timeScale != 0f){
            originTimeScale_ = Time.timeScale;

            PRIVORACoreGameManager.current.setTimeScale(0f);
        }
        else {
            // On unpause the stored value is overwritten with 0.1, so the speed saved when pausing
            // is not restored.
            originTimeScale_ = 0.1f;

            PRIVORACoreGameManager.current.setTimeScale(originTimeScale_);
        }

        yield return new WaitForEndOfFrame();
    }
}
