/*
 * Triggers a goal the same way as the immediate-goal action. The one difference is that the
 * celebration index is set to 38 before the last holder is credited as the shooter and goal is
 * called.
 */
using System.Collections;
using UnityEngine;
public class PRIVORAGoalkeeperKickNow : PRIVORAClickAndKeyshotBehaviour
{
    protected override IEnumerator SyncClick()
    {
        PRIVORACoreGameManager.current
            .celbrateIndex = 38;
        PRIVORACoreGameManager.current
            .lastShootBaller = 
                PRIVORACoreGameManager
                    .current
                        .lastHoldingBaller;

        PRIVORACoreGameManager.current
            .goal(PRIVORACoreGameManager.current.defaultVec3);

        yield return new WaitForEndOfFrame();
    }
}
